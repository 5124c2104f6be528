/*
 * Makes the object wander within ±0.5 local units of its Awake position. Each frame it moves by a
 * velocity of at most 0.01 per axis, which is re-rolled every second. When it crosses a boundary,
 * that axis is turned back inward with a new random size.
 */
using UnityEngine;

public class MoveBloodCell : MonoBehaviour
{
    Vector3 defaultPos;
    float velocidadMax = 0.01f;
    float x;
    float y;
    float tiempo;
    float angulo;
    int value;

    void Awake()
    {
        defaultPos = transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        x = Random.Range(-velocidadMax, velocidadMax);
        y = Random.Range(-velocidadMax, velocidadMax);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the x boundaries reset this timer; y boundary hits do not.
        tiempo += Time.deltaTime;

        if (transform.localPosition.x > (defaultPos.x + .5f))
        {
            x = Random.Range(-velocidadMax, 0f);
            tiempo = 0;
        }

        if (transform.localPosition.x < (defaultPos.x - .5f))
        {
            x = Random.Range(0f, velocidadMax);
            tiempo = 0;
        }

        if (transform.localPosition.y > (defaultPos.y + .5f))
        {
            y = Random.Range(-velocidadMax, 0f);
        }

        if (transform.localPosition.y < (defaultPos.y - .5f))
        {
            y = Random.Range(0f, velocidadMax);
        }

        if (tiempo > 1)
        {
            x = Random.Range(-velocidadMax, velocidadMax);
            y = Random.Range(-velocidadMax, velocidadMax);
            tiempo = 0;
        }



        // The step is per frame, not scaled by deltaTime, so at 60 fps the top speed is 0.6 units
        // per second per axis.
        transform.localPosition = new Vector3(this.transform.localPosition.x + x, this.transform.localPosition.y + y, this.transform.localPosition.z);
    }
}
