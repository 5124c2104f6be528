/*
 * Walks a UI character in from its starting x to x = 0 while bobbing it up and down. On arrival it
 * shows the reception controls through UIController, or a smile after a finished task.
 * HideCharacter makes it walk on to minus its starting x and then opens the level start page. One
 * click speeds up each walk.
 */
using UnityEngine;
using System.Collections;

public class WalkAnimation : MonoBehaviour 
{
	private RectTransform thisTransform;
	private Vector2 defaultPosition;

	public bool showThis;
	public bool hideThis;

	private float tempPos;

	private float extraSpeed;
	private float speed;
	private float speedForUp;
	/// <summary>
	/// In anchored units per second. The click boost is 1.5 times this, so speed goes from 110 to
	/// 275.
	/// </summary>
	private float defaultSpeed = 110.0f;

	private void Awake()
	{
		thisTransform = GetComponent <RectTransform> ();
		defaultPosition = thisTransform.anchoredPosition;

		extraSpeed = defaultSpeed * 1.5f;
		speedForUp = 4.0f;
	}

	// Use this for initialization
	private void Start () 
	{
		
	}
	
	private void OnEnable()
	{
		// Overrides the Awake value on every enable.
		speedForUp = 6.0f;
		speed = defaultSpeed;
		thisTransform.anchoredPosition = defaultPosition;

		showThis = true;
		// Bobs between the default y and 35 above it.
		StartCoroutine (UpDown(defaultPosition.y, defaultPosition.y + 35));
	}

	// Update is called once per frame
	void Update () 
	{
		// The limit allows one boost: after it, speed is 275 and no longer below the limit.
		if (Input.GetMouseButtonDown (0) && speed < defaultSpeed + extraSpeed) 
		{
			speed = speed + extraSpeed;
			speedForUp = speedForUp + 6.0f;
		}
	}

	void FixedUpdate()
	{
		if (showThis) 
		{
			if (thisTransform.anchoredPosition.x <= 0) 
			{
				showThis = false;
				// Snaps to exactly 0, which ReceptionNextButtonClicked tests for.
				thisTransform.anchoredPosition = new Vector2 (0.0f, thisTransform.anchoredPosition.y);

				// Stops the bob, so the character stands still.
				StopAllCoroutines();

				if(!UIController.instance.isTaskCompleted)
				{
					UIController.instance.navigationButton.SetActive (true);
					UIController.instance.arrow.SetActive (true);
					UIController.instance.levelpopup.SetActive (true);
				}
				else
				{
					GetComponent<CharacterAnimation> ().SmilyFace ();
				}
			} 
			else 
			{		
				// Inside FixedUpdate, Time.deltaTime returns the fixed step.
				float xValue = thisTransform.anchoredPosition.x - speed * Time.deltaTime;

				thisTransform.anchoredPosition = new Vector2(xValue, thisTransform.anchoredPosition.y);
			}
		}

		if (hideThis) 
		{
			// The exit mirrors the start: starting at x 600, the character leaves at -600.
			if (thisTransform.anchoredPosition.x <= -defaultPosition.x) 
			{
				hideThis = false;

				UIController.instance.ActivatePage("LevelStartPage");

				StopAllCoroutines ();
			} 
			else
			{		
				float xValue = thisTransform.anchoredPosition.x - speed * Time.deltaTime;

				thisTransform.anchoredPosition = new Vector2(xValue, thisTransform.anchoredPosition.y);				
			}
		}
	}

	public IEnumerator UpDown(float start, float end)
	{
		float t = 0.0f;

		thisTransform.anchoredPosition = new Vector2 (thisTransform.anchoredPosition.x, start);

		while(t < 0.5f)
		{
			// At 60 fps with speedForUp 6, the first step adds 0.05 × 6 / 60 = 0.005. Lerping from
			// the current y covers most of the gap before t reaches 0.5.
			t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * speedForUp;

			float yValue = Mathf.Lerp (thisTransform.anchoredPosition.y, end, t);

			thisTransform.anchoredPosition = new Vector2(thisTransform.anchoredPosition.x, yValue);
			
			yield return 0;
		}

		// Swaps the ends and recurses, so the bob continues until StopAllCoroutines.
		tempPos = start;
		start = end;
		end = tempPos;

		StartCoroutine (UpDown(start, end));
	}

	public bool V3Equal(Vector3 a, Vector3 b)
	{
		return Vector3.SqrMagnitude(a - b) < 0.001f;
	}


	public void HideCharacter()
	{
		showThis = false;

		StopAllCoroutines ();
		StartCoroutine (UpDown(defaultPosition.y, defaultPosition.y + 35));

		// Set after showThis is cleared, so only the walk-off branch runs in FixedUpdate.
		hideThis = true;

		speed = defaultSpeed;
		speedForUp = 6.0f;
	}
}
