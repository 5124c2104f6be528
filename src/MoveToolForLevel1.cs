/*
 * Runs a step-by-step tool sequence for a level. On enable it resets the first three children of
 * `tools` to their stored defaults and makes only the first one usable. Pressing on a collider
 * whose tag contains "tool" lets the player drag it, and releasing eases it back to its
 * SetPosition default. `currentSelectedTool` is the shared step counter: ChangeTool advances it,
 * enables the next tool and restarts the hand hint through SetHandPosition, and reaching None
 * starts the task-completed coroutine. The public Lerp coroutines move the injection, ampule and
 * second injection, and two of them advance the step themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveToolForLevel1 : MonoBehaviour
{
	public bool toolSelected;
	/// <summary>
	/// While true, the released tool eases back each frame and new presses are ignored.
	/// </summary>
	private bool startLerp;
	public GameObject selectedObject;
	private Vector3 touchPosition;
	private Vector3 defaultPosition;
	/// <summary>
	/// Pointer position minus the tool's default position, not its current one, so dragging moves
	/// the tool by the pointer's change from the press point.
	/// </summary>
	private Vector3 offset;

	public GameObject injection;
	public Transform injection1;
	public GameObject needle, ampule, redMark, circle;
	public Transform tools;
	public GameObject errorText, arrow;
	public GameObject hand;
	public Transform collider;
	public bool isInjectionDetected;
	/// <summary>
	/// Indexed 0 to 4 for the Injection, Ampule, Cotton, PushInjection and EarBud steps, so it
	/// needs at least five sprites.
	/// </summary>
	public Sprite[] tutorialImage;

	public ToolLevel1 currentSelectedTool;
	/// <summary>
	/// Set in Awake so other scripts can reach this component; a later instance would overwrite it.
	/// </summary>
	public static MoveToolForLevel1 instance;

	private void Awake ()
	{
		instance = this;
	}

	private void OnEnable ()
	{
		isInjectionDetected = false;

		currentSelectedTool = ToolLevel1.Injection;
		redMark.SetActive (false);
		circle.SetActive (false);

		GameController.instance.DisableEnableTool (tools, false);

		// Requires at least three children carrying SetPosition; a zero default position is
		// treated as unset, leaving that child's transform as it is.
		for (int i = 0; i < 3; i++) {
			tools.GetChild (i).gameObject.SetActive (true);

			if (tools.GetChild (i).GetComponent<SetPosition> ().defaultPosition != Vector3.zero) {
				tools.GetChild (i).position = tools.GetChild (i).GetComponent<SetPosition> ().defaultPosition;
				tools.GetChild (i).eulerAngles = tools.GetChild (i).GetComponent<SetPosition> ().defaultRotation;
			}
		}

		// After every tool was disabled above, only the first child gets its collider and enabled
		// state back.
		tools.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
		GameController.instance.DisableEnableTool (tools.GetChild (0), true);

		injection.transform.FindChild ("injection1_needle").gameObject.SetActive (false);
		injection.transform.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = false;
		injection.GetComponent<MoveInjection> ().DefaultPositionForPull ();

		StartCoroutine (SetHandPosition ());
	}

	void Update ()
	{
		// Presses are ignored while a released tool is still easing back.
		if (Input.GetMouseButtonDown (0) && !startLerp) {

			RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll (Camera.main.ScreenPointToRay (Input.mousePosition));

			if (hit != null) {
				for (int i = 0; i < hit.Length; i++) {

					// Every hit is checked, so when several tools overlap the last one in the
					// array becomes the selection; at the None step tool hits are ignored.
					if (hit [i].collider.tag.Contains ("tool")) {
						if (currentSelectedTool != ToolLevel1.None) {
							toolSelected = true;
							selectedObject = hit [i].collider.gameObject;

							defaultPosition = selectedObject.GetComponent<SetPosition> ().defaultPosition;

							touchPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
							touchPosition.z = 0;

							// Example: default (1,2,0) and touch (1.5,2.5,0) give offset
							// (0.5,0.5,0); moving the pointer to (2,3,0) puts the tool at
							// (1.5,2.5,0).
							offset = touchPosition - defaultPosition;
						}
					} else if (hit [i].collider.name == "Hand Collider" && currentSelectedTool == ToolLevel1.None) {
						selectedObject = hit [i].collider.gameObject;
					}
				}
			}

			if (toolSelected) {
				ChangeToolSpriteOnMouseDown ();
			}
		}

		if (Input.GetMouseButton (0) && toolSelected && selectedObject) {

			touchPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			touchPosition.z = 0;

			touchPosition -= offset;
			selectedObject.transform.position = touchPosition;
		}

		if (Input.GetMouseButtonUp (0) && selectedObject != null && toolSelected) {
			toolSelected = false;
			startLerp = true;
			ChangeToolSpriteOnMouseUp ();
		}

		if (Input.GetMouseButtonUp (0)) {
			UIController.instance.tutorial.gameObject.SetActive (false);
		}

		if (startLerp) {
			// Each frame covers a 5·deltaTime fraction of the remaining distance, about 8% at 60
			// fps, so the approach slows near the end and stops within V3Equal's tolerance without
			// snapping.
			selectedObject.transform.position = Vector3.Lerp (selectedObject.transform.position, defaultPosition, 5f * Time.deltaTime);

			if (V3Equal (selectedObject.transform.position, defaultPosition)) {
				startLerp = false;
			}
		}
	}

	/// <summary>
	/// Raises the held tool's sorting order and shows the step's tutorial image; the Needle and
	/// None steps have no case here.
	/// </summary>
	void ChangeToolSpriteOnMouseDown ()
	{
		if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer> ()) {
			selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = 7;
		}

		Image currentImage = UIController.instance.tutorial.GetComponent<Image> ();

		switch (currentSelectedTool) {
		case ToolLevel1.Injection:
			selectedObject.GetComponent<MoveInjection> ().ChangeSpriteOrder ("down");
			UIController.instance.tutorial.gameObject.SetActive (true);
			currentImage.sprite = tutorialImage [0];
			break;

		case ToolLevel1.Ampule:
			UIController.instance.tutorial.gameObject.SetActive (true);
			currentImage.sprite = tutorialImage [1];
			break;

		case ToolLevel1.Cotton:
			// Cotton is tilted to 30 degrees while held and reset to 0 on release, while the ear
			// bud is released at -20.
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, 30);
			UIController.instance.tutorial.gameObject.SetActive (true);
			currentImage.sprite = tutorialImage [2];
			break;

		case ToolLevel1.PushInjection:
			selectedObject.GetComponent<MoveInjection> ().ChangeSpriteOrder ("down");
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, 145);
			UIController.instance.tutorial.gameObject.SetActive (true);
			currentImage.sprite = tutorialImage [3];  
			break;

		case ToolLevel1.EarBud:
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, 30);
			UIController.instance.tutorial.gameObject.SetActive (true);
			currentImage.sprite = tutorialImage [4];
			break;
		}
	}

	void ChangeToolSpriteOnMouseUp ()
	{
		if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer> ()) {
			selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}

		switch (currentSelectedTool) {
		case ToolLevel1.Injection:
			selectedObject.GetComponent<MoveInjection> ().ChangeSpriteOrder ("up");
			break;

		case ToolLevel1.Ampule:
			break;

		case ToolLevel1.Cotton:
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			break;

		case ToolLevel1.PushInjection:
			selectedObject.GetComponent<MoveInjection> ().ChangeSpriteOrder ("up");
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			break;

		case ToolLevel1.EarBud:
			selectedObject.transform.eulerAngles = new Vector3 (0, 0, -20);
			break;
		}
	}

	/// <summary>
	/// The step in t is (0.55 − |0.5 − t|)·unscaledDeltaTime·10, smallest near t=0 and largest at
	/// t=0.5. For example, at t=0 with dt=0.02 it is 0.01. Unscaled time keeps it running when
	/// timeScale is zero.
	/// </summary>
	public IEnumerator LerpAmpuleToDefaultPosition ()
	{
		float t = 0;
		Vector3 end = ampule.GetComponent<SetPosition> ().defaultPosition;

		// The loop ends only when localPosition is within V3Equal's tolerance of the default.
		while (!V3Equal (ampule.transform.localPosition, end)) {

			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;

			ampule.transform.position = Vector3.Lerp (ampule.transform.position, end, t);
			ampule.transform.eulerAngles = Vector3.Lerp (ampule.transform.eulerAngles, new Vector3 (0, 0, 0f), t);
			yield return 0;
		}
	}

	public IEnumerator LerpInjectionToDefaultPosition ()
	{
		float t = 0;
		Vector3 end = injection.GetComponent<SetPosition> ().defaultPosition;

		while (!V3Equal (injection.transform.localPosition, end)) {

			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;
			injection.transform.position = Vector3.Lerp (injection.transform.position, end, t);
		
			yield return 0;
		}

		// After the injection returns, the tray base is hidden and the sequence moves to the next
		// step.
		GameController.instance.trayBase.GetComponent<Animation> ().Play ("HideTrayBase");
		ChangeTool ();
	}

	/// <summary>
	/// Advances the step before moving, then slides injection1 to local (2.5,−3,0) at a rate factor
	/// of 7 and deactivates it.
	/// </summary>
	public IEnumerator LerpInjection ()
	{
		ChangeTool ();

		redMark.SetActive (true);
		circle.SetActive (true);
		errorText.SetActive (false);
		arrow.SetActive (false);

		injection1.eulerAngles = Vector3.zero;

		float t = 0;
		Vector3 end = new Vector3 (2.5f, -3f, 0);
		while (t < 1) {

			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 7;
			injection1.transform.localPosition = Vector3.Lerp (injection1.transform.localPosition, end, t);

			// Forcing t to 1 ends the loop as soon as the target is close enough.
			if (V3Equal (injection1.transform.localPosition, end)) {
				t = 1;
			}

			yield return 0;
		}
		injection1.gameObject.SetActive (false);
	}

	public IEnumerator LerpInjection1DefaultPosition ()
	{
		injection1.eulerAngles = injection1.GetComponent<SetPosition> ().defaultRotation;

		float t = 0;
		Vector3 end = injection1.GetComponent<SetPosition> ().defaultPosition;

		while (!V3Equal (injection1.transform.localPosition, end)) {

			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;
			injection1.transform.position = Vector3.Lerp (injection1.transform.position, end, t);

			yield return 0;
		}

		// Once back, the piston collider is turned off and the body collider on, so the whole
		// syringe can be dragged again.
		injection1.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = false;
		injection1.GetComponent<BoxCollider2D> ().enabled = true;

		arrow.SetActive (false);
	}

	/// <summary>
	/// Squared distance under 0.001 means the points are less than about 0.032 units apart.
	/// </summary>
	bool V3Equal (Vector3 a, Vector3 b)
	{
		return Vector3.SqrMagnitude (a - b) < 0.001f;
	}

	public void ChangeTool ()
	{
		Debug.Log (currentSelectedTool + " : Tool Name");
		hand.SetActive (false);

		// Moves to the next ToolLevel1 value by its underlying number, so the enum's declaration
		// order is the step order; the log above prints the previous step.
		currentSelectedTool += 1;

		switch (currentSelectedTool) {

		case ToolLevel1.Needle:
			Transform needle2 = FindChild ("Injection needle");
			GameController.instance.DisableEnableTool (needle2, true);
			// The needle's second child stays hidden during the Needle step and is shown again at
			// the Ampule step.
			needle2.GetChild (1).gameObject.SetActive (false);
			break;

		case ToolLevel1.Ampule:
			needle2 = FindChild ("Injection needle");
			needle2.GetChild (1).gameObject.SetActive (true);
			GameController.instance.DisableEnableTool (FindChild ("Ampule"), true);
			break;

		case ToolLevel1.Cotton:
			EnableCotton ();
			circle.SetActive (true);
			GameController.instance.DisableEnableTool (FindChild ("Cotton"), true);
			break;

		case ToolLevel1.PushInjection:
			// This local is found by name under tools and is separate from the injection1 field.
			Transform injection1 = FindChild ("Injection 1");
			GameController.instance.DisableEnableTool (injection1, true);
			injection1.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = false;
			break;

		case ToolLevel1.EarBud:
			isInjectionDetected = false;
			GameController.instance.DisableEnableTool (FindChild ("Ear Bud"), true);
			break;

		case ToolLevel1.None:
			// SetHandPosition still runs below, but at None the hand stays inactive because it was
			// hidden at the top.
			StartCoroutine (UIController.instance.TaskCompleted ());
			break;
		}

		StartCoroutine (SetHandPosition ());
	}

	/// <summary>
	/// Searches only direct children of tools for an exact name and returns the first match or
	/// null; callers use the result without checking.
	/// </summary>
	Transform FindChild (string name)
	{
		foreach (Transform child in tools) {
			if (child.name == name) {
				return child;
			}
		}

		return null;
	}

	/// <summary>
	/// Activates and resets only Cotton, Injection 1 and Ear Bud, deactivates every other tool,
	/// then sets the injection1 field's syringe up for pushing.
	/// </summary>
	void EnableCotton ()
	{
		foreach (Transform child in tools) {

			if (child.name == "Cotton" || child.name == "Injection 1" || child.name == "Ear Bud") {

				child.gameObject.SetActive (true);

				child.position = child.GetComponent<SetPosition> ().defaultPosition;
				child.eulerAngles = child.GetComponent<SetPosition> ().defaultRotation;

			} else {
				child.gameObject.SetActive (false);
			}
		}

		injection1.GetComponent<MoveInjection> ().DefaultPositionForPush ();
	}

	public IEnumerator SetHandPosition ()
	{
		// This delay uses scaled time, unlike the Lerp coroutines.
		yield return new WaitForSeconds (0.5f);

		Vector3 startPos = Vector3.zero, targetPos = Vector3.zero;
		switch (currentSelectedTool) {
		case ToolLevel1.Injection:
			startPos = FindChild ("Injection").position;
			// The hand aims half a unit below the tray base's first child.
			targetPos = GameController.instance.trayBase.transform.GetChild (0).transform.position - new Vector3 (0, .5f, 0);
			break;

		case ToolLevel1.Needle:
			startPos = FindChild ("Injection needle").position;
			targetPos = GameController.instance.trayBase.transform.GetChild (0).transform.position - new Vector3 (0, .5f, 0);
			break;

		case ToolLevel1.Ampule:
			startPos = FindChild ("Ampule").position;
			targetPos = needle.transform.GetChild (1).transform.position - new Vector3 (0, .5f, 0);
			break;

		case ToolLevel1.Cotton:
			startPos = FindChild ("Cotton").position;
			targetPos = collider.transform.position - new Vector3 (0, .5f, 0);
			break;

		case ToolLevel1.PushInjection:
			startPos = FindChild ("Injection 1").position;
			targetPos = collider.transform.position - new Vector3 (0, .5f, 0);
			break;

		case ToolLevel1.EarBud:
			startPos = FindChild ("Ear Bud").position;
			targetPos = collider.transform.position - new Vector3 (0, .5f, 0);
			break;
		}


		// Turning the hand off and then on again reactivates it, so its components' OnEnable runs
		// again before the new path is set.
		if (currentSelectedTool != ToolLevel1.None) {
			hand.SetActive (false);

			hand.SetActive (true);
		}

		LerpHand lerp = hand.GetComponent<LerpHand> ();
		hand.transform.position = startPos;
		lerp.startPosition = startPos;
		hand.GetComponent<LerpHand> ().targetPosition = targetPos;
		hand.GetComponent<LerpHand> ().startLerp = true;
	}

	/// <summary>
	/// Only the Ampule and PushInjection steps set positions; for any other step both stay at zero,
	/// but the arrow is still shown and started.
	/// </summary>
	public void SetArrowPosition ()
	{
		Vector3 startPosition = Vector3.zero, targetPos = Vector3.zero;
		switch (currentSelectedTool) {
		case ToolLevel1.Ampule:
			hand.SetActive (false);
			// Example: with the tool at (0,0,0) the arrow starts at (1,0.5,0), moves toward
			// (0.6,−0.1,0) and is rotated to 160 degrees.
			startPosition = FindChild ("Injection").position + new Vector3 (1, .5f, 0);
			targetPos = startPosition + new Vector3 (-0.4f, -0.6f, 0);
			arrow.transform.eulerAngles = new Vector3 (0, 0, 160);
			break;

		case ToolLevel1.PushInjection:
			hand.SetActive (false);
			startPosition = FindChild ("Injection 1").position + new Vector3 (1, .5f, 0);
			targetPos = startPosition + new Vector3 (-0.4f, -0.6f, 0);
			arrow.transform.eulerAngles = new Vector3 (0, 0, 160);
			break;
		}

		arrow.SetActive (true);
		arrow.GetComponent<Arrow> ().startPos = startPosition;
		arrow.GetComponent<Arrow> ().nextPosition = targetPos;
		arrow.GetComponent<Arrow> ().StartMove ();
	}
}
