using UnityEngine;

/// <summary>Level 1: the injection, its needle and the ampule on the tray, then cotton, the push syringe and the ear bud on the arm.</summary>
public partial class GameScene
{
	private void BuildLevel1(GameObject level)
	{
		MoveToolForLevel1 script = Add<MoveToolForLevel1>(level);
		game.level1BG = Obj("Level1 BG", level.transform, 0f, 0f);
		Draw(game.level1BG, 10.8f, 19.2f);
		game.level1BGSprite = Arts("Level1 BG", 4, 10.8f, 19.2f);

		script.collider = Obj("Collider", level.transform, 1.5f, 1.8f).transform;
		Box(script.collider.gameObject, 1.2f, 1.2f);
		script.redMark = Obj("Red Mark", level.transform, 1.2f, 1.4f);
		Draw(script.redMark, 0.3f, 0.3f);
		script.circle = Obj("Circle", level.transform, 1.5f, 1.8f);
		Draw(script.circle, 1.2f, 1.2f);
		GameObject spirit = Obj("Spirit", level.transform, 1.5f, 1.8f, false);
		Draw(spirit, 1f, 1f);
		Sprite[] spiritSprite = Arts("Spirit", 3, 1f, 1f);
		script.errorText = Obj("Error Text", level.transform, 0f, 5f, false);
		Draw(script.errorText, 4f, 1f);
		Add<ShowText>(script.errorText).textSprite = Arts("Error Text", 3, 4f, 1f);
		script.arrow = Hint<Arrow>("Arrow", level.transform);
		script.hand = Hint<LerpHand>("Hand", level.transform);
		script.tutorialImage = Arts("Level 1 Tutorial", 5, 600f, 300f);

		// The order of the tools is the order of the steps; the first three are reset at each start.
		script.tools = Obj("Tools", level.transform, 0f, 0f).transform;
		script.injection = Tool("Injection", script.tools, -3f, -5f, true);
		Detector<DetectCollision>("injection Collider", script.injection, 0f, -1.5f);
		Syringe(script.injection, "injection1_needle");

		script.needle = Tool("Injection needle", script.tools, -1f, -5f, true);
		Draw(script.needle, 0.3f, 1.6f);
		Detector<DetectCollision>("needle collider", script.needle, 0f, -0.8f);
		Box(Obj("Collider For Ampule", script.needle.transform, 0f, 0.8f), 0.6f, 0.6f);

		script.ampule = Tool("Ampule", script.tools, 1.5f, -5f, true);
		Draw(script.ampule, 0.5f, 1.2f);
		Detector<DetectCollision>("Ampule Collider", script.ampule, 0f, -0.6f);

		GameObject cotton = Tool("Cotton", script.tools, -3f, -8f, false);
		Draw(cotton, 0.8f, 0.8f);
		Cotton rub = Add<Cotton>(cotton);
		rub.spirit = spirit;
		rub.spiritSprite = spiritSprite;
		Detector<DetectCollision>("Cotton Collider", cotton, 0f, 0.5f);

		GameObject injection1 = Tool("Injection 1", script.tools, -1f, -8f, false);
		script.injection1 = injection1.transform;
		Detector<DetectCollision>("Needle", injection1, 0f, -1.5f);
		Syringe(injection1, "injection_needle");

		GameObject earBud = Tool("Ear Bud", script.tools, 1.5f, -8f, false);
		Draw(earBud, 0.3f, 1.6f);
		EarBud bud = Add<EarBud>(earBud);
		bud.spirit = spirit;
		bud.spiritSprite = spiritSprite;
		Detector<DetectCollision>("Bud Collider", earBud, 0f, 0.8f);
	}

	/// <summary>A hint that shows the player what to do next: the pointing hand or the arrow.</summary>
	private GameObject Hint<T>(string name, Transform parent) where T : Component, new()
	{
		GameObject hint = Obj(name, parent, 0f, 0f, false);
		Draw(hint, 0.8f, 0.8f);
		Add<T>(hint);
		return hint;
	}

	/// <summary>A tool that can be picked and dragged: tag "tool", a collider and its resting pose.</summary>
	private GameObject Tool(string name, Transform parent, float x, float y, bool active)
	{
		GameObject tool = Obj(name, parent, x, y, active);
		tool.tag = "tool";
		Box(tool, 1.2f, 1.2f);
		Add<SetPosition>(tool);
		return tool;
	}

	/// <summary>A child collider whose script reacts to what it touches.</summary>
	private GameObject Detector<T>(string name, GameObject parent, float x, float y) where T : Component, new()
	{
		GameObject detector = Obj(name, parent.transform, x, y);
		Box(detector, 0.4f, 0.4f);
		Add<T>(detector);
		return detector;
	}

	/// <summary>
	/// A syringe that MoveInjection drives: back, liquid, piston (child 3, between -1.3 full and -0.15
	/// empty, resting empty), needle (child 4) and front.
	/// </summary>
	private MoveInjection Syringe(GameObject syringe, string needleName)
	{
		syringe.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2.6f);
		MoveInjection parts = Add<MoveInjection>(syringe);
		parts.injectionBack = Obj("injection_back", syringe.transform, 0f, 0f).transform;
		parts.liquid = Obj("liquid", syringe.transform, 0f, -0.6f).transform;
		parts.piston = Obj("piston", syringe.transform, 0f, -0.15f).transform;
		Box(parts.piston.gameObject, 1.6f, 1.6f);
		parts.needle = Obj(needleName, syringe.transform, 0f, -1.4f, needleName == "injection_needle").transform;
		parts.injectionFront = Obj("injection_front", syringe.transform, 0f, 0f).transform;
		foreach (Transform part in new[] { parts.injectionBack, parts.liquid, parts.piston, parts.needle, parts.injectionFront })
		{
			Draw(part.gameObject, 0.8f, 2.4f);
		}
		parts.boundFirstPosition = new Vector2(0f, -0.15f);
		parts.boundlastPostion = new Vector2(0f, -1.3f);
		return parts;
	}
}
