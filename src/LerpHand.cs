/*
 * Animates a hint hand. While startLerp is set and isUI is false, it moves toward targetPosition
 * at 2.4 units per second and jumps back to startPosition on arrival, looping. RotateHand
 * separately tilts it from 0 to 20 degrees again and again on unscaled time until StopRotation.
 */
using UnityEngine;
using System.Collections;

public class LerpHand : MonoBehaviour
{
    public bool startLerp;
    public bool isUI;
    public Vector3 startPosition;
    public Vector3 targetPosition;
    float speed = 2.4f;

    void Start()
    {

    }

    void OnEnable()
    {


    
    }




    // Update is called once per frame
    void Update()
    {

        if(startLerp)
        {
            if (!isUI)
                {

                transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

                if (V3Equal(transform.position, targetPosition))
                {
                    transform.position = startPosition;
                }
            }



        }

    }


    public bool V3Equal(Vector3 a, Vector3 b)
    {
        // Squared distance below 0.001, so points within about 0.032 units count as equal.
        return Vector3.SqrMagnitude(a - b) < 0.001f;
    }



    public IEnumerator  RotateHand()
    {
        yield return new WaitForSecondsRealtime(.1f);
        float t = 0;

        transform.eulerAngles = Vector3.zero;
        Vector3 end = transform.eulerAngles + new Vector3(0, 0, 20f);
        while (!V3Equal(transform.eulerAngles, end))
        {
            // The step factor peaks at 0.55 when t is 0.5 and is 0.05 at 0, easing the tilt; t
            // keeps growing, so the lerp closes in fast.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 5f;
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, end, t);


            yield return 0;
        }


        if(this.gameObject.activeInHierarchy)
        {
             StartCoroutine(RotateHand());
        }
    }

   public void StopRotation()
    {
        StopAllCoroutines();
    }
}
