/*
 * Shows a sprite from textSprite growing from zero to double size by 0.05 per frame, then runs a
 * second pass with another sprite. After the second pass the object deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class ShowText : MonoBehaviour 
{
	public Sprite[] textSprite;

	private int counter;

	SpriteRenderer thisRenderer;

	private void Awake()
	{
		thisRenderer = GetComponent<SpriteRenderer> ();
	}


	private void OnEnable () 
	{
	
	}


	public void DefaultValue(int index)
	{
		thisRenderer.sprite = textSprite [index];

		counter = 0;

		transform.localScale = Vector3.zero;
		// Cancels any pass still running, so a repeat call starts over from scale zero.
		StopAllCoroutines ();

		StartCoroutine (Scale ());
	}
	// Update is called once per frame
	void Update () 
	{
	
	}

	IEnumerator Scale()
	{
		// A zero-second wait only defers the step to a later frame.
		yield return new WaitForSeconds (0.0f);

		thisRenderer.enabled = true;

		if (transform.localScale.x < 2.0f)
		{
			float scaleValue = transform.localScale.x;
			scaleValue = scaleValue + 0.05f;

			transform.localScale = new Vector3 (scaleValue, scaleValue, 1.0f);

			StartCoroutine (Scale ());
		} 
		else
		{
			counter++;
			if (counter > 1) 
			{
				StopAllCoroutines ();

				gameObject.SetActive (false);
			} 
			else 
			{
				// The second pass always uses textSprite[1], whatever index DefaultValue got, so
				// the array needs at least two entries.
				thisRenderer.sprite = textSprite [counter];

				transform.localScale = Vector3.zero;
				StartCoroutine (Scale ());
			}
		}
	}
}
