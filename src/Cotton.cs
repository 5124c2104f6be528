using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rubs a spot with the tool in seven passes between two local positions, changing the spirit
/// sprite as it goes. It then hands control back to the current level's tool script.
/// </summary>
public class Cotton : MonoBehaviour {

	public GameObject spirit;
	public Sprite[] spiritSprite;

	public Vector3 startPos;
	public Vector3 nextPosition;
	Vector3 tempPos;
	int counter;

	public bool move;

	void OnEnable(){
		// -1 marks the first pass, during which the spirit stays hidden.
		counter = -1;
		move = false;
	}

	void Start(){
	}

	void Update(){
	}

	///<summary>
	///V3Equal: detect new value of current obj equal to the sorory value.
	///</summary>
	///<param name ="a">the position of this object</param>
	///<param name ="b">the position were object should end</param>
	public bool V3Equal(Vector3 a, Vector3 b){
		return Vector3.SqrMagnitude (a - b) < 0.001f;
	}

	///<summary>
	///UpDown: this do the spirit assets up down animation.
	///</summary>
	///<param name ="start">the position were object should start move</param>
	///<param name ="end">the position were object should end</param>
	public IEnumerator UpDown(Vector3 start, Vector3 end){
		spirit.SetActive (true);
		if (UIController.instance.levelNumber == 3) {
			// On level 3 the spirit is placed on the current character's hand collider on every
			// pass.
			spirit.transform.position = MoveToolForLevel3.instance.colliderPositionForHand [UIController.characterId];
		}
		if (counter == -1) {
			spirit.GetComponent<SpriteRenderer>().enabled = false;
		}
		float t = 0;
		transform.localPosition = start;
		while (!V3Equal (this.transform.localPosition, end)) {
			// This uses the same easing as Arrow, but six times unscaled delta makes each pass
			// faster.
			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 6;
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, end, t);
			yield return 0;
		}
		tempPos = start;
		start = end;
		end = tempPos;
		// counter goes 0 to 5 across the passes. counter/2 gives sprite indices 0,0,1,1,2,2, so
		// spiritSprite needs at least three entries. The pass that makes it 6 ends the rub, seven
		// passes in all.
		counter++;
		if (counter > 5) {
			StopAllCoroutines ();
			if (UIController.instance.levelNumber == 1) {
				MoveToolForLevel1.instance.ChangeTool ();
				MoveToolForLevel1.instance.toolSelected = false;
				MoveToolForLevel1.instance.circle.SetActive (true);
				gameObject.SetActive (false);
			} else if (UIController.instance.levelNumber == 3) {
				// Level 3 keeps this object active and hands it to MoveToolForLevel3 to lerp away.
				// A level number outside 1 to 3 ends the rub with no hand-off.
				MoveToolForLevel3.instance.selectedObject = gameObject;
				MoveToolForLevel3.instance.startLerp = true;
				MoveToolForLevel3.instance.ChangeTool ();
				MoveToolForLevel3.instance.toolSelected = false;
			
			} else if (UIController.instance.levelNumber == 2) {
				MoveToolForLevel2.instance.ChangeTool ();
				MoveToolForLevel2.instance.toolSelected = false;
				gameObject.SetActive (false);
			}
		} else {
 			spirit.GetComponent<SpriteRenderer>().enabled = true;
			spirit.GetComponent<SpriteRenderer>().sprite = spiritSprite [counter / 2];
			StartCoroutine (UpDown (start, end));
		}

	}

}
