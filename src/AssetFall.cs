using UnityEngine;

/// <summary>
/// asset fall： this script moves the object towards the target position.
/// </summary>
public class AssetFall : MonoBehaviour {
	public Vector3 target;
	public float MaximumLowerPosition = -5.5f;
	public float moveSpeed = 10;
	bool freefall;
	Vector3 NextPos;
	Quaternion NextAngle;
	RectTransform thisTransform;



	void Awake ()
	{
	}
	void OnEnable ()
	{
		freefall = false;
	    addAnimEffect();
	}
	void Update ()
	{
		if(freefall)
		{
			// This moves a fixed share of the remaining gap each frame, so it slows near the
			// target and only approaches it.
			transform.position = Vector3.Lerp(transform.position, target, moveSpeed * Time.deltaTime);
		}
	}

	void addAnimEffect ()
	{
		freefall = true;

	}

}
