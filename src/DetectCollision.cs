/*
 * Drives the level 1 tool steps through trigger contacts: while a tool is held, OnTriggerEnter2D
 * matches this child collider's name against the touched collider's name, then places, locks or
 * animates the tool and updates the shared MoveToolForLevel1 state. LerpNeedle and LerpAmpule move
 * objects with an easing factor until V3Equal reports the target reached, and LerpAmpule ends by
 * enabling the next injection collider and arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detect collision: for level1
/// </summary>
public class DetectCollision : MonoBehaviour {


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Contacts count only while a tool is held; each branch clears toolSelected first, so
		// later contacts in the same drag are ignored.
		if (MoveToolForLevel1.instance.toolSelected) {
			//injection attach to the base
			if (other.gameObject.name == "Base Collider" && transform.gameObject.name == "injection Collider" && MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.Injection) {
				MoveToolForLevel1.instance.toolSelected = false;
				MoveToolForLevel1.instance.ChangeTool ();
                 
                //set collider box of the injection to be false
                transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                // Snaps the injection to a fixed world spot on the base once its parent collider
                // is off, so no further drag hits it.
                transform.parent.position = new Vector3(-0.2f, -0.6f , 0);

				//change the injection layer order to be up of base.
				MoveToolForLevel1.instance.injection.GetComponent<MoveInjection>().ChangeSpriteOrder("up");


			} else if (other.gameObject.name == "Base Collider" && transform.gameObject.name == "needle collider") {
				MoveToolForLevel1.instance.toolSelected = false;
				MoveToolForLevel1.instance.ChangeTool ();

				transform.parent.GetComponent<BoxCollider2D>().enabled = false;
				// Sorting order 5 raises the needle's parent sprite while LerpNeedle slides the
				// needle to (0.2, 0.4).
				transform.parent.GetComponent <SpriteRenderer>().sortingOrder = 5;
				StartCoroutine(LerpNeedle());
			} else if (other.gameObject.name == "Collider For Ampule" && transform.gameObject.name == "Ampule Collider") {
				MoveToolForLevel1.instance.toolSelected = false;
				transform.parent.GetComponent<BoxCollider2D>().enabled = false;
				// No ChangeTool call here; LerpAmpule carries the sequence on and calls
				// SetArrowPosition when it finishes.
				StartCoroutine(LerpAmpule());
			} else if (other.gameObject.name == "Collider" && transform.gameObject.name == "Cotton Collider") {
				MoveToolForLevel1.instance.toolSelected = false;
                transform.parent.GetComponent<BoxCollider2D>().enabled = false;
				MoveToolForLevel1.instance.circle.SetActive (false);
				Vector3 startPos = new Vector3 (1.6f, 1.6f, 0);
				Vector3 endPos = new Vector3 (1.4f, 2.2f, 0);
				GetComponent<BoxCollider2D> ().enabled = false;
				transform.parent.eulerAngles = new Vector3 (0, 0, 110);
				MoveToolForLevel1.instance.hand.SetActive (false);
				// The cotton is turned 110 degrees and the hand hidden before Cotton.UpDown bobs
				// it between these two points; UpDown itself hands control back to
				// MoveToolForLevel1 after its passes.
				StartCoroutine (transform.parent.GetComponent<Cotton>().UpDown (startPos, endPos));
			} else if (other.gameObject.name == "Collider" && transform.gameObject.name == "Needle") {
				MoveToolForLevel1.instance.toolSelected = false;
				transform.parent.GetComponent<BoxCollider2D>().enabled = false;
				// Places the held injection at a fixed offset from the red mark;
				// isInjectionDetected and the enabled piston collider open the next step.
				MoveToolForLevel1.instance.selectedObject.transform.position = new Vector3 (0.77f, 1.1f, 0) + MoveToolForLevel1.instance.redMark.transform.position;
				MoveToolForLevel1.instance.circle.SetActive (false);
				MoveToolForLevel1.instance.isInjectionDetected = true;
				transform.parent.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = true;
				MoveToolForLevel1.instance.SetArrowPosition ();
				MoveToolForLevel1.instance.selectedObject = null;
			} else if (other.gameObject.name == "Collider" && transform.gameObject.name == "Bud Collider") {
				MoveToolForLevel1.instance.toolSelected = false;
				transform.parent.GetComponent<BoxCollider2D>().enabled = false;
				MoveToolForLevel1.instance.circle.SetActive (false);
				Vector3 startPos = new Vector3 (1.6f, 1.6f, 0);
				Vector3 endPos = new Vector3 (1.4f, 2.2f, 0);
				GetComponent<BoxCollider2D> ().enabled = false;
				transform.parent.eulerAngles = new Vector3 (0, 0, 110);
				MoveToolForLevel1.instance.hand.SetActive (false);
				// Same setup as the cotton branch, but EarBud runs the bobbing.
				StartCoroutine (transform.parent.GetComponent<EarBud>().UpDown (startPos, endPos));
			} 
		}
	}

	IEnumerator LerpNeedle(){
		float t = 0;
		Vector3 end = new Vector3 (0.2f, 0.4f, 0);
		while (!V3Equal (MoveToolForLevel1.instance.needle.transform.localPosition, end)) {
			// The step grows as t nears 0.5 and shrinks after it: at t = 0 it is 0.05 × dt × 3
			// (0.003 at dt = 0.02), at t = 0.5 it is 0.55 × dt × 3, giving an ease in and out.
			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
			MoveToolForLevel1.instance.needle.transform.position = Vector3.Lerp (MoveToolForLevel1.instance.needle.transform.position, end, t);
			yield return 0;
		}
		// Sets the exact end, since the loop stops only within the V3Equal tolerance.
		MoveToolForLevel1.instance.needle.transform.position  = end;

	}

	IEnumerator LerpAmpule(){
		float t = 0;
		// The target is taken from the injection's position once, at start.
		Vector3 end = MoveToolForLevel1.instance.injection.transform.position + new Vector3(0.7f, 1.8f, 0);
		while (!V3Equal (MoveToolForLevel1.instance.ampule.transform.localPosition, end)) {
			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
			MoveToolForLevel1.instance.ampule.transform.position = Vector3.Lerp (MoveToolForLevel1.instance.ampule.transform.position, end, t);
			MoveToolForLevel1.instance.ampule.transform.eulerAngles = Vector3.Lerp (MoveToolForLevel1.instance.ampule.transform.eulerAngles, new Vector3(0,0,158), t);
			yield return 0;
		}
		MoveToolForLevel1.instance.ampule.transform.eulerAngles = new Vector3 (0, 0, 158);
		// t is not reset, so this second move begins at the factor the first one ended with.
		end = MoveToolForLevel1.instance.injection.transform.position + new Vector3(0.15f, 0.4f, 0);
        MoveToolForLevel1.instance.needle.SetActive(false);
		// Shows the injection's child at index 4 while the needle is hidden.
		MoveToolForLevel1.instance.injection.transform.GetChild (4).gameObject.SetActive (true);
		while (!V3Equal (MoveToolForLevel1.instance.injection.transform.localPosition, end)) {
			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
			MoveToolForLevel1.instance.injection.transform.position = Vector3.Lerp (MoveToolForLevel1.instance.injection.transform.position, end, t);
			yield return 0;
		}
		MoveToolForLevel1.instance.injection.transform.GetChild (3).GetComponent<BoxCollider2D> ().enabled = true;
		MoveToolForLevel1.instance.SetArrowPosition ();
	}
	/// <summary>
	/// V3Equal: returns true if a and b approximately the same position value
	/// </summary>
	public bool V3Equal(Vector3 a, Vector3 b){
		// A squared distance under 0.001 means the points lie within about 0.032 units of each
		// other.
		return Vector3.SqrMagnitude (a - b) < 0.001f;
	}
}
