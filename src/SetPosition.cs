/*
 * Copies the object's local position and world Euler angles into public fields at Awake, for other
 * code to read.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour 
{
	public Vector3 defaultPosition;
	public Vector3 defaultRotation;


	
	private void Awake()
	{
		defaultPosition = transform.localPosition;	
		defaultRotation = transform.eulerAngles;	
	}



	// Use this for initialization
	private void Start () 
	{
	
	}


	private void OnEnable()
	{
	}
}
