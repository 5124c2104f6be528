/*
 * Spins its object about Z at 360 degrees per second of scaled time. Each time the object is
 * enabled, it first restores the local position and angles captured in Awake.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    private Vector3 defaultPosition;
    private Vector3 defaultRotation;

	void Awake () 
    {
	    defaultPosition = transform.localPosition;
        defaultRotation = transform.eulerAngles;
	}
	
	void OnEnable () 
    {
	    transform.localPosition = defaultPosition;
        transform.eulerAngles = defaultRotation ;
	}
	
	void Update () 
    {
        // Adding to the current angle each frame keeps the spin steady; for example, at 60 fps
        // each frame turns 6 degrees.
        float angle = transform.eulerAngles.z + 360f * Time.deltaTime;
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
	}
}
