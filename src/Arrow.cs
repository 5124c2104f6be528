using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///<summary>
///this class use to do the up down effect using time and delta pos
///</summary>
public class Arrow : MonoBehaviour{

	public Vector3 startPos;
	public Vector3 nextPosition;
	Vector3 tempPos;

	public bool isUI;

	void OnEnable(){
		if(isUI){
		transform.localPosition = startPos;
		// Only UI arrows get their path here: a rise of 100 local units above startPos. Other
		// arrows wait for StartMove.
		nextPosition = new Vector3(startPos.x, startPos.y + 100, startPos.z);
		StartCoroutine (UpDown (startPos, nextPosition));
		}

	}

	void Update(){
	}

	///<summary>
	///upDown:this method moves the object back and forth between two positions
	///</summary>
	///<param name ="start">the position were object should start move </param>
	///<param name ="end">the position were object should end</param>
	IEnumerator UpDown(Vector3 start, Vector3 end){
		float t = 0;
		transform.localPosition = start;
		while (!V3Equal (this.transform.localPosition, end)) {
			// The step grows as t nears 0.5 and shrinks after it, and the 0.05 keeps it above zero
			// at t=0. At 60 fps, t=0 adds about 0.0033 and t=0.5 about 0.037. Unscaled time keeps
			// it moving while the game is paused.
			t += (-Mathf.Abs (0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime*4;
			this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, end, t);
			yield return 0;
		}
		tempPos = start;
		start = end;
		end = tempPos;
		// Each leg starts the next with the ends swapped and t back at zero, so the bob repeats
		// until the object is disabled.
		StartCoroutine (UpDown(start, end));
			
	}

	public void StartMove(){
		
		StartCoroutine (UpDown (startPos, nextPosition));
	}
		

	///<summary>
	///V3Equal: detect new value of current obj equal to the sorory value.
	///</summary>
	///<param name ="a">the position of this object</param>
	///<param name ="b">the position were object should end</param>
	public bool V3Equal(Vector3 a, Vector3 b){
		// A squared distance under 0.001 means the two points are closer than about 0.032 units.
		return Vector3.SqrMagnitude (a - b) < 0.001f;
	}
}
