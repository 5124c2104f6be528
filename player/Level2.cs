using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 2: the injection filled from the ampule on the tray, the saline bag on its stand, the
/// injection into the drip, then cotton, the syringe and the band-aid on the hand, and the clock.
/// </summary>
public partial class GameScene
{
	private void BuildLevel2(GameObject level)
	{
		MoveToolForLevel2 script = Add<MoveToolForLevel2>(level);
		script.handCollider = Obj("Hand Collider", level.transform, 1.8f, -3.6f).transform;
		Box(script.handCollider.gameObject, 1.2f, 1.2f);
		script.vein = Obj("Vein", level.transform, 1.8f, -3.4f, false);
		Draw(script.vein, 0.5f, 0.5f);
		script.spirit = Obj("Spirit", level.transform, 1.8f, -3.6f, false);
		Draw(script.spirit, 1f, 1f);
		script.hand = Hint<LerpHand>("Hand", level.transform);
		script.arrow = Hint<Arrow>("Arrow", level.transform);
		script.tutorialImageForMouth = Arts("Level 2 Tutorial", 6, 600f, 300f);

		// The stand: child 0 takes the bag, child 1 ("Collider") the injection once the bag hangs.
		script.salineStandSprite = Arts("Saline Stand", 2, 1.5f, 4f);
		script.salineStand = Obj("Saline Stand", level.transform, 3f, 0.5f).transform;
		Draw(script.salineStand.gameObject, 1.5f, 4f);
		Box(Obj("Saline Stand Collider", script.salineStand, 0f, 1f), 1f, 1f);
		Box(Obj("Collider", script.salineStand, 0f, -1f, false), 1f, 1f);

		script.clock = Obj("Clock", level.transform, -3f, 5f, false).transform;
		Draw(script.clock.gameObject, 2f, 2f);
		Add<Animation>(script.clock.gameObject).AddClip(new AnimationClip("Clock", 3f), "Clock");
		Add<AudioSource>(script.clock.gameObject).playOnAwake = true;

		// Child 0 of every tool is the collider that meets its target.
		script.tools = Obj("Tools", level.transform, 0f, 0f).transform;
		script.injection = Tool("Injection", script.tools, -3.5f, -6f, true);
		Draw(script.injection, 1f, 2.6f);
		Detector<DetectCollisionForLevel2>("injection Collider", script.injection, 0f, -1.5f);
		Syringe(script.injection, "injection1_needle");

		script.ampule = Tool("Ampule", script.tools, -1.5f, -6f, true);
		Draw(script.ampule, 0.5f, 1.2f);
		Detector<DetectCollisionForLevel2>("Ampule Collider", script.ampule, 0f, -0.6f);

		GameObject saline = Tool("Saline", script.tools, 0.4f, -4.5f, true);
		Draw(saline, 1f, 1.5f);
		Draw(Detector<DetectCollisionForLevel2>("Saline Bag", saline, 0f, 0.5f), 1f, 1.5f);

		GameObject cotton = Tool("Cotton", script.tools, -3f, -8.3f, false);
		Draw(cotton, 0.8f, 0.8f);
		Detector<DetectCollisionForLevel2>("Cotton Collider", cotton, 0f, 0.5f);
		Cotton rub = Add<Cotton>(cotton);
		rub.spirit = script.spirit;
		rub.spiritSprite = Arts("Level 2 Spirit", 3, 1f, 1f);

		// The syringe's plunger is the Injection script's: its piston is pushed down along the barrel.
		GameObject syringe = Tool("Syringe", script.tools, -1f, -6.8f, false);
		Draw(syringe, 0.6f, 2f);
		Detector<DetectCollisionForLevel2>("Syringe Collider", syringe, 0f, 0.8f);
		Draw(Obj("needle1", syringe.transform, 0f, 1.1f), 0.1f, 0.6f);
		Draw(Obj("needle2", syringe.transform, 0f, 1.1f), 0.1f, 0.6f);
		Injection plunger = Add<Injection>(syringe);
		plunger.piston = Obj("piston", syringe.transform, 0f, -1.4f);
		Draw(plunger.piston, 0.6f, 0.6f);
		Box(plunger.piston, 0.6f, 0.6f);
		plunger.liquid = Obj("liquid", syringe.transform, 0f, 0f);
		Draw(plunger.liquid, 0.4f, 1.5f);
		plunger.upPos = new Vector3(0f, -1.4f, 0f);
		plunger.downPos = new Vector3(0f, -2.4f, 0f);
		plunger.info = Add<Text>(UI("Swipe Info", canvas.Find("GamePlayPage"), 0f, -900f));

		GameObject bandAid = Tool("BandAid", script.tools, 1.5f, -8.3f, false);
		Draw(bandAid, 0.8f, 0.4f);
		Detector<DetectCollisionForLevel2>("BandAid Collider", bandAid, 0f, 0.5f);
		script.bandAidSprite = Arts("BandAid", 2, 0.8f, 0.4f);
	}
}
