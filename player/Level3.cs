using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 3: the band, cotton, cannula and test tube on the hand, the blood sample under the
/// microscope, then the microscope view with the joystick.
/// </summary>
public partial class GameScene
{
	private void BuildLevel3(GameObject level)
	{
		MoveToolForLevel3 script = Add<MoveToolForLevel3>(level);
		Transform play = Obj("Play View", level.transform, 0f, 0f).transform;
		Transform view = Obj("Microscope View", level.transform, 0f, 0f, false).transform;

		// Every patient's arm lies at the same place in this scene.
		script.colliderPositionForBand = new List<Vector3>();
		script.colliderPositionForHand = new List<Vector3>();
		for (int i = 0; i < 4; i++)
		{
			script.colliderPositionForBand.Add(new Vector3(1.5f, 0f, 0f));
			script.colliderPositionForHand.Add(new Vector3(1.5f, -1.5f, 0f));
		}
		script.handCollider = Obj("Hand Collider", play, 1.5f, 0f).transform;
		Box(script.handCollider.gameObject, 1.2f, 1.2f);
		script.vein = Obj("Vein", play, 1.5f, -1.5f, false);
		Draw(script.vein, 0.5f, 0.5f);
		script.salineCanelCollider = Obj("Saline Canel Collider", play, 1.35f, -2.7f).transform;
		Draw(script.salineCanelCollider.gameObject, 0.5f, 0.5f);
		script.salineCanelSprite = Arts("Saline Canel", 2, 0.6f, 1.2f);
		script.microscope = Obj("Microscope", play, 3.5f, 5f).transform;
		Draw(script.microscope.gameObject, 2f, 3f);
		GameObject sample = Obj("blood_sample", script.microscope, 0f, 0f);
		Draw(sample, 1f, 1f);
		Box(sample, 1f, 1f);
		script.hand = Hint<LerpHand>("Hand", play);
		GameObject spirit = Obj("Spirit", play, 1.5f, -1.5f, false);
		Draw(spirit, 1f, 1f);
		Sprite[] spiritSprite = Arts("Level 3 Spirit", 3, 1f, 1f);
		script.tutorialImage = Arts("Level 3 Tutorial", 6, 600f, 300f);

		// The tools stand in the order of the steps: Band, Cotton, Saline Canel, TestTube, Ear Bud, Blood.
		script.tools = Obj("Tools", play, 0f, 0f).transform;
		GameObject band = Tool("Band", script.tools, -3.5f, -6f, true);
		Draw(band, 1.2f, 0.5f);
		script.bandSprite = Arts("Band", 3, 1.2f, 0.5f);
		Detector<DetectCollisionForLevel3>("Band Collider", band, 0f, 0.5f);

		GameObject cotton = Tool("Cotton", script.tools, -1.5f, -6f, true);
		Draw(cotton, 0.8f, 0.8f);
		Detector<DetectCollisionForLevel3>("Cotton Collider", cotton, 0f, 0.5f);
		Cotton rub = Add<Cotton>(cotton);
		rub.spirit = spirit;
		rub.spiritSprite = spiritSprite;

		// The cannula: its parts with the two needles, the port that takes the test tube, and its collider.
		GameObject canel = Tool("Saline Canel", script.tools, 0.5f, -6f, true);
		Draw(canel, 0.6f, 1.2f);
		GameObject parts = Obj("Canel Parts", canel.transform, 0f, 0f);
		Draw(parts, 0.6f, 1.2f);
		Draw(Obj("needle1", parts.transform, 0f, 0.8f), 0.1f, 0.6f);
		Draw(Obj("needle2", parts.transform, 0f, 0.8f), 0.1f, 0.6f);
		Box(Obj("TestTube", canel.transform, 0f, -0.8f), 0.6f, 0.6f);
		Detector<DetectCollisionForLevel3>("Canel Collider", canel, 0f, 0.6f);

		GameObject tube = Tool("TestTube", script.tools, 2.5f, -6f, false);
		Draw(tube, 0.4f, 1.2f);
		script.testTubeSprite = Arts("TestTube", 3, 0.4f, 1.2f);
		Add<TestTube>(tube);
		Detector<DetectCollisionForLevel3>("TestTubeCollider", tube, 0f, 0.6f);

		GameObject earBud = Tool("Ear Bud", script.tools, -3.5f, -8.5f, false);
		Draw(earBud, 0.3f, 1.6f);
		Detector<DetectCollisionForLevel3>("Bud Collider", earBud, 0f, 0.6f);
		EarBud bud = Add<EarBud>(earBud);
		bud.spirit = spirit;
		bud.spiritSprite = spiritSprite;

		GameObject blood = Tool("Blood", script.tools, -1.5f, -8.5f, false);
		Draw(blood, 0.4f, 1f);
		Detector<DetectCollisionForLevel3>("Blood Collider", blood, 0f, 0.6f);

		// The microscope view: the glass that the joystick moves, with blood cells drifting in it.
		GameObject glass = Obj("Glass", view, 0f, 0f);
		Draw(glass, 3f, 3f);
		for (int i = 0; i < 3; i++)
		{
			GameObject cell = Obj("Blood Cell " + (i + 1), glass.transform, -0.8f + 0.8f * i, 0.3f * (i - 1));
			Draw(cell, 0.4f, 0.4f);
			Add<MoveBloodCell>(cell);
		}
		VirtualJoystick joystick = game.joystick.GetComponent<VirtualJoystick>();
		joystick.glass = glass;
	}
}
