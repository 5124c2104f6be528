/*
 * Animates an object back and forth between two local positions while showing a spirit sprite.
 * When done, it reports to MoveToolForLevel3 on level 3, or to MoveToolForLevel1 otherwise.
 * OnEnable resets counter to -1, so each activation starts a fresh run.
 */
using UnityEngine;
using System.Collections;

public class EarBud : MonoBehaviour
{
    public GameObject spirit;
    public Sprite[] spiritSprite;
    public Vector3 startPos;
    public Vector3 nextPosition;
    private Vector3 tempPos;
    private int counter;
    public bool move;

    void OnEnable()
    {
        counter = -1;
        move = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 0.001f;
    }

    public IEnumerator UpDown(Vector3 start, Vector3 end)
    {
        spirit.SetActive(true);

        if (UIController.instance.levelNumber == 3)
        {
            spirit.transform.position = MoveToolForLevel3.instance.colliderPositionForHand[UIController.characterId];
        }

        float t = 0; transform.localPosition = start;

        while (!V3Equal(transform.localPosition, end))
        {
            // This uses the same ease-in-out step as LerpSalineCanel, at twice the speed.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 6;
            transform.localPosition = Vector3.Lerp(transform.localPosition, end, t);
            yield return 0;
        }

        // Each pass swaps start and end and restarts UpDown, so the object sweeps back and forth.
        tempPos = start;
        start = end;
        end = tempPos;
        counter++;

        // Over the first six passes counter runs from 0 to 5 and shows sprites 0, 0, 1, 1, 2, 2
        // through counter / 2; the seventh pass raises it to 6 and ends the run.
        if (counter > 5)
        {
            StopAllCoroutines();

            if (UIController.instance.levelNumber == 3)
            {
                MoveToolForLevel3.instance.selectedObject = gameObject;
                MoveToolForLevel3.instance.startLerp = true;
                MoveToolForLevel3.instance.ChangeTool();
                MoveToolForLevel3.instance.toolSelected = false;
            }

            else
            {
                MoveToolForLevel1.instance.ChangeTool();
                MoveToolForLevel1.instance.toolSelected = false;
                MoveToolForLevel1.instance.redMark.SetActive(false);
                gameObject.SetActive(false);
            }

            spirit.SetActive(false);
        }

        else
        {
            spirit.GetComponent<SpriteRenderer>().enabled = true;
            spirit.GetComponent<SpriteRenderer>().sprite = spiritSprite[counter / 2];
            StartCoroutine(UpDown(start, end));
        }
    }
}
