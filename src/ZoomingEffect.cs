/*
 * Pulses the object's scale while enabled, up from its Awake scale and back again. Each leg eases
 * with a growing Lerp factor and starts the next leg as a new coroutine. StopScaling halts the
 * loop and restores the starting scale.
 */
using UnityEngine;
using System.Collections;

public class ZoomingEffect : MonoBehaviour 
{
	SpriteRenderer thisRenderer;

	private Vector3 startScale;
	private Vector3 targetScale;

	// Use this for initialization
	private void Awake () 
	{
		startScale = transform.localScale;
		// z grows too: a scale of (1, 1, 1) targets (1.2, 1.2, 2).
		targetScale = startScale + new Vector3 (0.2f, 0.2f, 1.0f);
	}

	// Update is called once per frame
	private void Update () 
	{
	
	}

	private void OnEnable()
	{
		StartCoroutine (ScaleInOut ("plus"));
	}

	IEnumerator ScaleInOut(string scaleInOut)
	{
		float t = 0.0f;

		if (scaleInOut == "plus") 
		{
			transform.localScale = startScale;
			// t grows every frame, so Lerp lands on the target by t = 1 at the latest and the loop
			// ends.
			while(!V3Equal(transform.localScale, targetScale))
			{
				t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 6.0f;
				transform.localScale = Vector3.Lerp(transform.localScale, targetScale, t);
				yield return 0;
			}

			StartCoroutine(ScaleInOut("minus"));
		} 
		else if (scaleInOut == "minus") 
		{
			// Starts the shrink from the exact target so both legs cover the same range.
			transform.localScale = targetScale;
			while(!V3Equal(transform.localScale, startScale))
			{
				t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 6.0f;
				transform.localScale = Vector3.Lerp(transform.localScale, startScale, t);
				yield return 0;
			}

			StartCoroutine(ScaleInOut("plus"));
		}
	}

	public bool V3Equal(Vector3 a, Vector3 b)
	{
		return Vector3.SqrMagnitude(a - b) < 0.001f;
	}

	public void StopScaling()
	{
		StopAllCoroutines ();

		transform.localScale = startScale;
	}
}
