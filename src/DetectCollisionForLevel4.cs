/*
 * Accepts trigger contacts for level 4 tools while MoveToolForLevel4.instance.toolSelected is set,
 * using two counters read once at the start. Apart from the microscope-to-mouth branch,
 * counterForMouth decides which target is accepted: 0 for Base Collider and virus, 1 Tonsil, 2
 * Germ, 3 Red Mark, 4 Uvula. counterForEachTool limits how often a branch can fire. The first
 * matching branch in the else-if chain starts the matching MoveToolForLevel4 routine.
 */
using UnityEngine;

public class DetectCollisionForLevel4 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		int counterForMouth = MoveToolForLevel4.instance.counterForMouth;
		int counterForEachTool = MoveToolForLevel4.instance.counterForEachTool;
		bool toolSelected = MoveToolForLevel4.instance.toolSelected;

		// Example: with counterForMouth 0, the first Base Collider contact (counterForEachTool 0)
		// stores the injection and raises the count to 1. The next contact takes the ampule branch
		// and raises it to 2, after which neither branch matches.
		if (other.gameObject.name == "Base Collider" && toolSelected && counterForMouth == 0 && counterForEachTool < 1) {
			MoveToolForLevel4.instance.toolSelected = false;
			transform.parent.GetComponent<BoxCollider2D> ().enabled = false;
			transform.GetComponent<BoxCollider2D> ().enabled = false;
			MoveToolForLevel4.instance.injection = MoveToolForLevel4.instance.selectedObject;
			// This moves the tool's grandparent, not its parent, to a fixed position.
			transform.parent.parent.position = new Vector3 (-0.6f, -1.3f, 0f);
			MoveToolForLevel4.instance.counterForEachTool++;
			MoveToolForLevel4.instance.ChangeTool ();
		} else if (other.gameObject.name == "Base Collider" && toolSelected && counterForMouth == 0 && counterForEachTool < 2) {
			MoveToolForLevel4.instance.toolSelected = false;
			MoveToolForLevel4.instance.ampule = transform.parent.gameObject;
			MoveToolForLevel4.instance.ampule.GetComponent<BoxCollider2D> ().enabled = false;
			MoveToolForLevel4.instance.counterForEachTool++;
			MoveToolForLevel4.instance.hand.SetActive (false);
			StartCoroutine (MoveToolForLevel4.instance.LerpAmpule ());
		} else if (other.gameObject.name.Contains ("Mouth Collider") && toolSelected && name == "microscope collider") {
			transform.parent.GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (MoveToolForLevel4.instance.EnableMouth ());
			MoveToolForLevel4.instance.ChangeTool ();
		} else if (other.gameObject.name.Contains ("virus") && toolSelected && counterForMouth == 0) {
			MoveToolForLevel4.instance.isCollisionDetected = true;
			StartCoroutine (MoveToolForLevel4.instance.LerpWashObject (0.7f, other.gameObject));
		} else if (other.gameObject.name.Contains ("Tonsil") && toolSelected && counterForMouth == 1 && counterForEachTool < 2) {
			MoveToolForLevel4.instance.isCollisionDetected = true;
			MoveToolForLevel4.instance.collideObject = other.gameObject;
			// The Germ branch below does the same thing: it enables the piston child's collider on
			// the selected tool and calls SetArrowPosition.
			MoveToolForLevel4.instance.selectedObject.transform.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = true;
			MoveToolForLevel4.instance.SetArrowPosition ();
		} else if (other.gameObject.name.Contains ("Germ") && toolSelected && counterForMouth == 2 && counterForEachTool < 3) {
			MoveToolForLevel4.instance.isCollisionDetected = true;
			MoveToolForLevel4.instance.collideObject = other.gameObject;
			MoveToolForLevel4.instance.selectedObject.transform.FindChild ("piston").GetComponent<BoxCollider2D> ().enabled = true;
			MoveToolForLevel4.instance.SetArrowPosition ();
		} else if (other.gameObject.name.Contains ("Red Mark") && toolSelected && counterForMouth == 3 && counterForEachTool < 3) {
			StartCoroutine (MoveToolForLevel4.instance.ChangeOintmentSprite (other.gameObject));
			MoveToolForLevel4.instance.isCollisionDetected = true;
			// Hiding the red mark and disabling its collider stops it from triggering the ointment
			// again.
			other.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			other.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		} else if (other.gameObject.name == "Uvula" && toolSelected && counterForMouth == 4 && counterForEachTool < 1) {
			StartCoroutine (MoveToolForLevel4.instance.ChangeUvulaSprite (other.gameObject));
		}
	}
}
