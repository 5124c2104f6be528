/*
 * Reacts to trigger contacts of level 3 tool colliders and picks a branch by the other collider's
 * name and MoveToolForLevel3.instance.currentSelectedTool. Contacts with the hand place a band,
 * start a cotton or ear-bud stroke, or start LerpSalineCanel. Contacts with the test tube or blood
 * sample also need the matching tool and this collider's own name. LerpSalineCanel takes the
 * shared selectedObject, sets it near the vein and clears selectedObject. It then slides the
 * object to a target each frame and calls ChangeTool only at the end.
 */
using UnityEngine;
using System.Collections;

public class DetectCollisionForLevel3 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the hand branch requires toolSelected; the test tube and blood sample branches
        // require a non-null selectedObject instead.
        if (other.gameObject.name == "Hand Collider" && MoveToolForLevel3.instance.toolSelected)
        {
            if (MoveToolForLevel3.instance.currentSelectedTool == Tool.Band)
            {
                MoveToolForLevel3.instance.toolSelected = false;
                // Places the band slightly left of and below the hand, and sortingOrder 5 draws it
                // above the arm.
                MoveToolForLevel3.instance.selectedObject.transform.position = other.transform.position + new Vector3(-0.4f, -0.1f, 0f);
                MoveToolForLevel3.instance.selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                MoveToolForLevel3.instance.ChangeTool();
            }

            else if (MoveToolForLevel3.instance.currentSelectedTool == Tool.Cotton)
            {
                MoveToolForLevel3.instance.toolSelected = false;
                Vector3 handPosition = MoveToolForLevel3.instance.handCollider.transform.position;
                // Example: a hand at (1, 2, 0) gives start (0.8, 0.6, 0) and end (1.2, 1.4, 0);
                // the ear-bud branch below uses the same offsets.
                Vector3 start = handPosition + new Vector3(-0.2f, -1.4f, 0f);
                Vector3 end = handPosition + new Vector3(0.2f, -0.6f, 0f);
                // Disabling this collider and the parent's keeps the stroke animation from
                // retriggering this handler.
                GetComponent<BoxCollider2D>().enabled = false;
                MoveToolForLevel3.instance.hand.SetActive(false);
                transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                MoveToolForLevel3.instance.selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                StartCoroutine(transform.parent.GetComponent<Cotton>().UpDown(start, end));
            }

            else if (MoveToolForLevel3.instance.currentSelectedTool == Tool.SalineCanel)
            {
                MoveToolForLevel3.instance.toolSelected = false;
                MoveToolForLevel3.instance.selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                // LerpSalineCanel reads currentSelectedTool again, so it takes its needle path
                // only while the tool is still SalineCanel.
                StartCoroutine(LerpSalineCanel());
            }

            else if (MoveToolForLevel3.instance.currentSelectedTool == Tool.EarBud)
            {
                MoveToolForLevel3.instance.toolSelected = false;
                Vector3 handPosition = MoveToolForLevel3.instance.handCollider.transform.position;
                Vector3 start = handPosition + new Vector3(-0.2f, -1.4f, 0f);
                Vector3 end = handPosition + new Vector3(0.2f, -0.6f, 0f);
                GetComponent<BoxCollider2D>().enabled = false;
                MoveToolForLevel3.instance.hand.SetActive(false);
                transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                MoveToolForLevel3.instance.selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                StartCoroutine(transform.parent.GetComponent<EarBud>().UpDown(start, end));
            }
        }

        else if (other.gameObject.name == "TestTube" && MoveToolForLevel3.instance.selectedObject != null)
        {
            if (MoveToolForLevel3.instance.currentSelectedTool == Tool.AttachTestTube && name == "TestTubeCollider")
            {
                MoveToolForLevel3.instance.toolSelected = false;
                MoveToolForLevel3.instance.hand.SetActive(false);
                // With AttachTestTube selected, LerpSalineCanel takes its else path: it touches no
                // needle and uses lower offsets from the vein.
                StartCoroutine(LerpSalineCanel());
            }
        }

        else if (other.gameObject.name == "blood_sample" && MoveToolForLevel3.instance.selectedObject != null && MoveToolForLevel3.instance.currentSelectedTool == Tool.blood && name == "Blood Collider")
        {
            // This branch leaves toolSelected as it is; it shows the sample's sprite and starts
            // DisableAllTool.
            other.GetComponent<SpriteRenderer>().enabled = true;
            MoveToolForLevel3.instance.hand.SetActive(false);
            StartCoroutine(MoveToolForLevel3.instance.DisableAllTool());
            MoveToolForLevel3.instance.selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }
    }

    private IEnumerator LerpSalineCanel()
    {
        GameController.instance.character.GetComponent<CharacterAnimation>().SadyFace();
        float t = 0;
        GameObject salineCanel = MoveToolForLevel3.instance.selectedObject;
        // A z rotation of 333 degrees tilts the object 27 degrees clockwise before it moves.
        salineCanel.transform.eulerAngles = new Vector3(0, 0, 333);
        Vector3 end = new Vector3(-1.3f, -3.2f, 0f);
        Vector3 offset = MoveToolForLevel3.instance.vein.transform.position;
        Transform needle = null;
        Transform needle2 = null;

        if (MoveToolForLevel3.instance.currentSelectedTool == Tool.SalineCanel)
        {
            // Example: a vein at (0, 0, 0) puts the canel at (-0.3, -1.5, 0) and moves it to
            // (-0.15, -1.2, 0); the test-tube path runs from (-0.4, -2.5, 0) to (-0.3, -2.3, 0).
            salineCanel.transform.position = offset + new Vector3(-0.3f, -1.5f, 0f);
            end = offset + new Vector3(-0.15f, -1.2f, 0f);
            needle = salineCanel.transform.GetChild(0).FindChild("needle1");
            needle2 = salineCanel.transform.GetChild(0).FindChild("needle2");
        }

        else
        {
            salineCanel.transform.position = offset + new Vector3(-0.4f, -2.5f, 0f);
            end = offset + new Vector3(-0.3f, -2.3f, 0f);
        }

        salineCanel.GetComponent<BoxCollider2D>().enabled = false;
        // Clearing selectedObject before the loop makes the test tube and blood sample branches,
        // which need it non-null, ignore contacts while the object moves.
        MoveToolForLevel3.instance.selectedObject = null;
        while (!V3Equal(salineCanel.transform.localPosition, end))
        {
            // The step factor 0.55 - |0.5 - t| starts at 0.05, peaks at 0.55 at t = 0.5 and then
            // falls, so the motion eases in and out. At 60 fps the first step adds about 0.05 ×
            // 0.0167 × 3 ≈ 0.0025. Unscaled time keeps the motion running when Time.timeScale is
            // 0.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
            salineCanel.transform.position = Vector3.Lerp(salineCanel.transform.position, end, t);

            if (MoveToolForLevel3.instance.currentSelectedTool == Tool.SalineCanel)
            {
                // The needle's y scale shrinks toward 0 at the same rate as the move.
                needle.localScale = Vector3.Lerp(needle.localScale, new Vector3(1f, 0, 1f), t);
            }

            yield return 0;
        }

        if (MoveToolForLevel3.instance.currentSelectedTool == Tool.SalineCanel)
        {
            // The exact final values are set here because the loop stops once it is within the
            // V3Equal tolerance, before the lerp fully lands.
            needle.localScale = new Vector3(1f, 0, 1f);
            needle.GetComponent<SpriteRenderer>().sortingOrder = 2;
            needle2.GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        MoveToolForLevel3.instance.ChangeTool();
    }

    public bool V3Equal(Vector3 a, Vector3 b)
    {
        // Returns true when the distance is under about 0.032, the square root of 0.001.
        return Vector3.SqrMagnitude(a - b) < 0.001f;
    }
}
