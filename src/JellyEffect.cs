/*
 * Pulses the object's scale: x and y each swing between 1 and 1.1, a quarter cycle apart because
 * one follows sine and the other cosine.
 */
using UnityEngine;
public class JellyEffect : MonoBehaviour
{
    float yvalue;
    float xvalue = 13f;
    float counterforAnimation = 0;
    public float speed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        counterforAnimation = counterforAnimation + Time.deltaTime / 1.5f;

        xvalue = ((( Mathf.Sin(counterforAnimation*speed) + 1) / 2) * 0.1f ) + 1;
        yvalue = ((( Mathf.Cos(counterforAnimation*speed) + 1) / 2)*0.1f)+1;


        transform.localScale = new Vector3(xvalue, yvalue, 1);
    }
}
