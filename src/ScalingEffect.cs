/*
 * Pops a UI Image in from zero scale after one second, growing it by 0.05 per step, with each step
 * started as a new coroutine. Once it reaches full size it waits half a second and hands control
 * back to UIController. If every asset was clicked it opens the done panel. Either way it plays
 * the tool bag hide animation and schedules the arrow hint.
 */
using UnityEngine;
using System.Collections;

public class ScalingEffect : MonoBehaviour 
{
	private UnityEngine.UI.Image thisRenderer;
	
	private void Awake()
	{
		thisRenderer = GetComponent<UnityEngine.UI.Image> ();
	}
	// Use this for initialization	

	private void OnEnable () 
	{
		transform.localScale = new Vector3 (0.0f, 0.0f, 1.0f);
		StartCoroutine (ScaleUp (1.0f));
	}

	// Update is called once per frame
	private void Update () 
	{
	
	}

	IEnumerator ScaleUp(float waitSec)
	{
		yield return new WaitForSeconds (waitSec);

		thisRenderer.enabled = true;

		if (transform.localScale.x < 1.0f) 
		{
			float scaleValue = transform.localScale.x;
			// From 0 it takes about twenty steps of 0.05 to pass 1.0; the else branch then snaps
			// the scale to exactly 1.
			scaleValue = scaleValue + 0.05f;

			transform.localScale = new Vector3 (scaleValue, scaleValue, 1.0f);

			StartCoroutine (ScaleUp (0.0f));
		} 
		else 
		{
			transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			// Clears this component's coroutines before scheduling HideToolBag, so only that step
			// is left running here.
			StopAllCoroutines ();

			StartCoroutine (HideToolBag ());
		}
	}



	public IEnumerator ScaleThisY(float waitSec)
	{
		yield return new WaitForSeconds (waitSec);

		if (transform.localScale.y < 1.0f) 
		{
			float scaleValue = transform.localScale.y;
			scaleValue = scaleValue + 0.02f;

			transform.localScale = new Vector3 (1.0f, scaleValue, 1.0f);

			StartCoroutine (ScaleThisY (0.0f));
		} 
		else 
		{
			StopAllCoroutines ();
		}
	}

	IEnumerator HideToolBag()
	{
		yield return new WaitForSeconds (0.5f);

		if (UIController.instance.allAssetClicked) 
		{
			UIController.instance.ActivateDonePanel ();
		}

		UIController.instance.toolBag.GetComponent<Animation> ().Play ("HideToolBag");

		StartCoroutine (UIController.instance.ShowArrow (1.5f));
	}
}
