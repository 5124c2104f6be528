using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 4: the injection filled on the tray and the microscope on the mouth, then the close-up of
/// the mouth: the spray on the viruses, the push syringe on the tonsils, the pull syringe on the
/// germs, ointment on the red marks and the uvula tool on the uvula.
/// </summary>
public partial class GameScene
{
	private void BuildLevel4(GameObject level)
	{
		MoveToolForLevel4 script = Add<MoveToolForLevel4>(level);
		script.mouthPosition = new List<Vector3>();
		for (int i = 0; i < 4; i++)
		{
			script.mouthPosition.Add(new Vector3(2.5f, 3f, 0f));
		}
		script.mouthCollider = Obj("Mouth Collider", level.transform, 2.5f, 3f);
		Box(script.mouthCollider, 1.2f, 1.2f);
		script.hand = Hint<LerpHand>("Hand", level.transform);
		script.arrow = Hint<Arrow>("Arrow", level.transform);
		script.tutorialImage = Arts("Level 4 Tutorial", 8, 600f, 300f);
		script.spraySprite = Arts("Spray", 2, 0.8f, 1.2f);
		script.ointMentSprite = Arts("Ointment", 3, 0.8f, 1.2f);
		script.uvulaSprite = Arts("Uvula tool", 2, 0.4f, 1.6f);

		script.firstPartTool = Obj("1st Part", level.transform, 0f, 0f).transform;
		script.injection = MouthSyringe("Injection", script.firstPartTool, -3f, -5f, -0.15f, -1.5f);
		script.ampule = Tool("Ampule", script.firstPartTool, -1f, -5f, true);
		Draw(script.ampule, 0.5f, 1.2f);
		Detector<DetectCollisionForLevel4>("Ampule Collider", script.ampule, 0f, -0.6f);
		GameObject microscope = Tool("microscope", script.firstPartTool, 3f, -5f, true);
		Draw(microscope, 1.2f, 1.6f);
		Detector<DetectCollisionForLevel4>("microscope collider", microscope, 0f, 0.8f);

		Transform second = Obj("2nd Part", level.transform, 0f, 0f, false).transform;
		script.wash = Obj("Wash", second, 0f, -3f);
		Draw(script.wash, 10.8f, 2f);
		script.tool = Obj("Tools", second, 0f, 0f).transform;
		GameObject spray = Tool("Spray", script.tool, -4f, -7f, true);
		Draw(spray, 0.8f, 1.2f);
		GameObject particles = Obj("Spray Particles", spray.transform, 0f, 1f, false);
		Draw(particles, 1f, 1f);
		Add<ParticleSystem>(particles);
		Detector<DetectCollisionForLevel4>("Spray Collider", spray, 0f, 0.6f);
		MouthSyringe("Injection 1", script.tool, -2f, -7f, -1.3f, 1.5f);
		MouthSyringe("Injection 2", script.tool, 0f, -7f, -0.15f, 1.5f);
		foreach (string name in new[] { "Ointment", "Uvula tool" })
		{
			GameObject tool = Tool(name, script.tool, name == "Ointment" ? 2f : 4f, -7f, true);
			Draw(tool, 0.8f, 1.2f);
			Detector<DetectCollisionForLevel4>(name + " Collider", tool, 0f, 0.8f);
		}

		// The targets, a group for each stage; each germ leaves a red mark that takes the ointment.
		script.element = Obj("Elements", second, 0f, 0f).transform;
		Transform viruses = Obj("Viruses", script.element, 0f, 0f).transform;
		Target("virus 1", viruses, -2f, 4f);
		Target("virus 2", viruses, 0f, 5.2f);
		Target("virus 3", viruses, 2f, 4f);
		Transform tonsils = Obj("Tonsils", script.element, 0f, 0f).transform;
		Target("Tonsil 1", tonsils, -1.5f, 1.5f);
		Target("Tonsil 2", tonsils, 1.5f, 1.5f);
		Transform germs = Obj("Germs", script.element, 0f, 0f).transform;
		float[] germX = { -2.5f, 0f, 2.5f }, germY = { 6.8f, 7.3f, 6.8f };
		for (int i = 0; i < 3; i++)
		{
			GameObject germ = Target("Germ " + (i + 1), germs, germX[i], germY[i]);
			GameObject redMark = Target("Red Mark " + (i + 1), germ.transform, 0f, 0f);
			Draw(Obj("Ointment Mark " + (i + 1), redMark.transform, 0f, 0f, false), 0.8f, 0.8f);
		}
		Target("Uvula", script.element, 0f, 3f);
	}

	/// <summary>A mouth target: a sprite with a collider.</summary>
	private GameObject Target(string name, Transform parent, float x, float y)
	{
		GameObject target = Obj(name, parent, x, y);
		Draw(target, 0.8f, 0.8f);
		Box(target, 0.8f, 0.8f);
		return target;
	}

	/// <summary>
	/// A level 4 syringe: back, liquid, the front that is grabbed (tag "tool", its child the collider
	/// that meets the target), piston (child 3) and needle (child 4).
	/// </summary>
	private GameObject MouthSyringe(string name, Transform parent, float x, float y, float pistonY, float needleY)
	{
		GameObject syringe = Obj(name, parent, x, y);
		Add<SetPosition>(syringe);
		MoveInjection parts = Add<MoveInjection>(syringe);
		parts.injectionBack = Obj("injection_back", syringe.transform, 0f, 0f).transform;
		parts.liquid = Obj("liquid", syringe.transform, 0f, -0.6f).transform;
		parts.injectionFront = Obj("injection_front", syringe.transform, 0f, 0f).transform;
		parts.injectionFront.gameObject.tag = "tool";
		Box(parts.injectionFront.gameObject, 1f, 2.4f);
		Detector<DetectCollisionForLevel4>("Injection Collider", parts.injectionFront.gameObject, 0f, needleY);
		parts.piston = Obj("piston", syringe.transform, 0f, pistonY).transform;
		Box(parts.piston.gameObject, 1.6f, 1.6f);
		parts.needle = Obj("injection1_needle", syringe.transform, 0f, -1.4f, false).transform;
		foreach (Transform part in new[] { parts.injectionBack, parts.liquid, parts.piston, parts.needle, parts.injectionFront })
		{
			Draw(part.gameObject, 0.8f, 2.4f);
		}
		parts.boundFirstPosition = new Vector2(0f, -0.15f);
		parts.boundlastPostion = new Vector2(0f, -1.3f);
		return syringe;
	}
}
