/*
 * Lets the player remove the test tube while MoveToolForLevel3's current tool is
 * Tool.RemoveTestTube. Off mobile, a mouse click on this object triggers it. On mobile, a quick
 * swipe that starts on the object and moves down and left triggers it. Either way a coroutine
 * moves the tube to a fixed spot and then calls MoveToolForLevel3.instance.ChangeTool.
 */
using UnityEngine;
using System.Collections;

public class TestTube : MonoBehaviour 
{

	private float fingerStartTime;
	private Vector2 fingerStartPos = Vector2.zero;
	private bool isSwipe;
	/// <summary>
	/// The distance is in screen pixels and the time is in seconds.
	/// </summary>
	private float minSwipeDist = 7.0f;
	private float maxSwipeTime = 0.5f;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (MoveToolForLevel3.instance.currentSelectedTool == Tool.RemoveTestTube) 
		{
			if (Application.isMobilePlatform)
			{
				MobileUpdate ();
			} 
			else 
			{
				EditorUpdate ();			
			}
		}
	}

	void EditorUpdate()
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit.collider != null)
			{
				// Both the name and the identity must match, so another object named TestTube does
				// not trigger this one.
				if(hit.transform.name == "TestTube" && hit.transform == transform)
				{
					StartCoroutine (LerpTestTube ());
				}
			}
		}
	}

	private void MobileUpdate()
	{
		if(Input.touchCount>0 && Time.timeScale > 0)
		{  
			foreach (Touch touch in Input.touches)
			{
				switch(touch.phase)
				{
					case TouchPhase.Began:
						
						isSwipe = false;
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;

						// A zero-direction raycast only tests the collider under the point.
						RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
						if(hit.collider != null)
						{
							if(hit.transform.name == "TestTube" && hit.transform == transform)
							{
								isSwipe = true;
							}
						}

						break;
					
					case TouchPhase.Canceled:
						
						isSwipe = false;
						break;
					
					case TouchPhase.Moved:
						
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerStartPos).magnitude;
						
						// For example, a 10-pixel move within 0.3 s passes; a 5-pixel move or one
						// after 0.6 s does not.
						if (gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
						{
							Vector2 direction = touch.position - fingerStartPos;
							
							// Mathf.Sign returns 1 for zero, so both components must be strictly
							// negative. In screen space that means down and to the left.
							if(isSwipe && Mathf.Sign(direction.x) < 0 && Mathf.Sign(direction.y) < 0)
							{
								// Cleared so later Moved events of the same touch don't start a
								// second coroutine.
								isSwipe = false;
								StartCoroutine (LerpTestTube ());
							}
						}
						break;
				}  
			}
		}		
	}
	
	IEnumerator LerpTestTube()
	{
		float t = 0.0f;
		// The collider is off so the tube can't be hit again while it moves.
		GetComponent<BoxCollider2D> ().enabled = false;

		transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		transform.position = new Vector3(-1.5f, -4.300f, 0.0f);
		Vector3 end = new Vector3(-1.5f, -4.5f, 0.0f);


		while(!V3Equal(transform.localPosition, end))
		{
			// The factor is 0.05 at t = 0 and peaks at 0.55 at t = 0.5, so t rises slowly, then
			// faster. At 60 fps the first step adds 0.05 × 3 / 60 = 0.0025. Unscaled time keeps it
			// moving even when timeScale is 0.
			t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3.0f;
			transform.position = Vector3.Lerp(transform.position, end, t);
			yield return 0;
		}
		
		MoveToolForLevel3.instance.ChangeTool ();
	}
	
	public bool V3Equal(Vector3 a, Vector3 b)
	{
		// A squared distance under 0.001 means the points are within about 0.032 units.
		return Vector3.SqrMagnitude(a - b) < 0.001f;
	}
}
