/*
 * Replays typed script lines as simulated play. Run splits a line into words and sends it to Wait,
 * Tap, Drag, Button, Key, Joystick or Show. Each action except Show steps the engine through
 * Frame, and every Frame calls ReportPages, so page changes are printed as they happen.
 * activePages is the state that ReportPages keeps and Show lists. Tap and drag positions are world
 * units, turned into screen pixels through the main camera.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns the typed commands into frames, taps, drags, button clicks and key presses, and prints
/// each page change. Positions are in world units.
/// </summary>
public class Commands
{
	private readonly GameScene scene;
	/// <summary>
	/// Names of canvas children listed in GameScene.Pages that are currently switched on, in the
	/// order they appeared; a name is printed once when it is added.
	/// </summary>
	private readonly List<string> activePages = new List<string>();

	public Commands(GameScene scene)
	{
		this.scene = scene;
		// Records and prints the pages already shown after the scene has loaded, before any
		// command runs.
		ReportPages();
	}

	public void Run(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs of
		// spaces, so a blank line gives zero words.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		switch (words[0])
		{
		case "wait":
			Wait(Number(words, 1));
			break;
		case "tap":
			Tap(new Vector3(Number(words, 1), Number(words, 2)));
			break;
		case "drag":
			// The drag lasts 0.5 seconds when no fifth number is given.
			Drag(new Vector3(Number(words, 1), Number(words, 2)), new Vector3(Number(words, 3), Number(words, 4)), words.Length > 5 ? Number(words, 5) : 0.5f);
			break;
		case "button":
			// The argument is parsed as a float and truncated toward zero by the int conversion,
			// so "button X 2.7" passes 2.
			Button(Word(words, 1), words.Length > 2 ? (int?)Number(words, 2) : null);
			break;
		case "key":
			// Enum.Parse is case sensitive and throws on a name that is not a KeyCode member.
			Key((KeyCode)Enum.Parse(typeof(KeyCode), Word(words, 1)));
			break;
		case "joystick":
			Joystick(Number(words, 1), Number(words, 2), Number(words, 3));
			break;
		case "show":
			// Takes the rest of the line after the command word, so names with spaces such as
			// "Done Button Panel" stay whole; with no name, Show prints the summary.
			Console.WriteLine(Show(words.Length > 1 ? line.Substring(line.IndexOf("show") + 4).Trim() : null));
			break;
		default:
			throw new ArgumentException("unknown command: " + words[0]);
		}
	}

	public void Frame()
	{
		// Once the game asks to quit, frames stop and pages are no longer reported, so later
		// commands have no effect.
		if (!EngineLoop.quitRequested)
		{
			EngineLoop.Frame();
			ReportPages();
		}
	}

	public void Wait(float seconds)
	{
		// Rounds to the nearest frame count: with a FrameTime of 0.02, wait 0.5 runs 25 frames,
		// and 0.005 runs none.
		for (int i = (int)Math.Round(seconds / EngineLoop.FrameTime); i > 0; i--)
		{
			Frame();
		}
	}

	public void Tap(Vector3 world)
	{
		// Press and release fall on separate frames, so scripts see one frame with the pointer
		// down and then one with it up.
		Input.Press(Screen(world));
		Frame();
		Input.Release(Screen(world));
		Frame();
	}

	/// <summary>Presses at from, moves to to over the given seconds, then releases there.</summary>
	public void Drag(Vector3 from, Vector3 to, float seconds)
	{
		Input.Press(Screen(from));
		Frame();
		// At least one step, so a zero duration still moves to the end point; with 0.5 seconds and
		// a FrameTime of 0.1, the five moves go to 20%, 40% … 100% of the way.
		int steps = Math.Max(1, (int)Math.Round(seconds / EngineLoop.FrameTime));
		for (int i = 1; i <= steps; i++)
		{
			Input.Move(Screen(Vector3.Lerp(from, to, (float)i / steps)));
			Frame();
		}
		Input.Release(Screen(to));
		Frame();
	}

	/// <summary>Calls the public handler that a UI button would call, on the first active script that has it.</summary>
	public void Button(string handler, int? argument)
	{
		// Scripts are searched in creation order of the scene's objects, then in component order,
		// and the first active match wins; a match on an inactive object is passed over.
		foreach (GameObject go in scene.objects)
		{
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
				if (method != null && go.activeInHierarchy)
				{
					try
					{
						// A parameterless handler gets null; an argument and parameter list that
						// do not match makes Invoke throw, which the catch below does not take.
						method.Invoke(script, argument.HasValue ? new object[] { argument.Value } : null);
					}
					catch (TargetInvocationException e)
					{
						// An exception thrown inside the handler is logged, not rethrown, so the
						// script keeps running and a frame still follows.
						Debug.LogException(e.InnerException);
					}
					Frame();
					return;
				}
			}
		}
		throw new ArgumentException("no active button calls " + handler);
	}

	public void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frame();
	}

	/// <summary>Holds the virtual joystick dx, dy pixels from its centre for the given seconds.</summary>
	public void Joystick(float dx, float dy, float seconds)
	{
		VirtualJoystick joystick = scene.Find("Joystick").GetComponent<VirtualJoystick>();
		if (!joystick.gameObject.activeInHierarchy)
		{
			throw new ArgumentException("the joystick is not shown");
		}
		Vector3 centre = joystick.transform.position;
		// Turns the canvas position, which is measured from the middle of the 1080 by 1920 screen,
		// into pixels from the bottom-left corner: a joystick at (0, -650) with dx 50 presses at
		// (590, 310).
		PointerEventData press = new PointerEventData { position = new Vector2(centre.x + 540f + dx, centre.y + 960f + dy) };
		joystick.OnPointerDown(press);
		// The same event is used for down and up, and the frames run by Wait are the time the
		// stick is held.
		Wait(seconds);
		joystick.OnPointerUp(press);
		Frame();
	}

	public string Show(string name)
	{
		StringBuilder text = new StringBuilder();
		if (name == null)
		{
			UIController ui = UIController.instance;
			text.Append("pages: " + string.Join(", ", activePages));
			text.Append("; level " + ui.levelNumber + "; last unlocked " + ui.lastUnlockedLevelNumber + "; patient " + UIController.characterId);
			string step = CurrentStep();
			if (step != null)
			{
				text.Append("; step " + step);
			}
			return text.ToString();
		}
		GameObject go = scene.Find(name);
		if (go == null)
		{
			throw new ArgumentException("no object " + name);
		}
		Vector3 position = go.transform.position;
		// Tells three states apart: on, on itself but under a switched-off parent, or switched off
		// itself.
		text.Append(go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "hidden by a parent" : "inactive"));
		text.Append("; position " + position + "; rotation " + go.transform.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture) + "; scale " + go.transform.localScale);
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Image image = go.GetComponent<Image>();
		Text label = go.GetComponent<Text>();
		if (sprite != null)
		{
			text.Append("; sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name) + (sprite.enabled ? "" : " (hidden)"));
		}
		if (image != null)
		{
			text.Append("; image " + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : " (hidden)"));
		}
		if (label != null)
		{
			text.Append("; text \"" + label.text + "\"");
		}
		AudioSource sound = go.GetComponent<AudioSource>();
		if (sound != null)
		{
			text.Append(sound.isPlaying ? "; playing" : "; not playing");
		}
		List<string> parts = new List<string>();
		// Lists every Behaviour on the object and marks the disabled ones "(off)".
		foreach (Behaviour part in go.GetComponents<Behaviour>())
		{
			parts.Add(part.GetType().Name + (part.enabled ? "" : " (off)"));
		}
		text.Append("; parts " + string.Join(", ", parts));
		return text.ToString();
	}

	private string CurrentStep()
	{
		// Unity's implicit bool treats an unset or destroyed instance as false; the levels are
		// checked in order and the first active one supplies the step.
		if (MoveToolForLevel1.instance && MoveToolForLevel1.instance.isActiveAndEnabled)
		{
			return MoveToolForLevel1.instance.currentSelectedTool.ToString();
		}
		if (MoveToolForLevel2.instance && MoveToolForLevel2.instance.isActiveAndEnabled)
		{
			return MoveToolForLevel2.instance.currentSelectedTool.ToString();
		}
		if (MoveToolForLevel3.instance && MoveToolForLevel3.instance.isActiveAndEnabled)
		{
			return MoveToolForLevel3.instance.currentSelectedTool.ToString();
		}
		if (MoveToolForLevel4.instance && MoveToolForLevel4.instance.isActiveAndEnabled)
		{
			return MoveToolForLevel4.instance.currentSelectedTool.ToString();
		}
		return null;
	}

	private void ReportPages()
	{
		// Only direct children of the canvas that are listed in Pages count, and only their own
		// active flag is read; a page that is hidden is removed, so it is printed again when it
		// comes back.
		foreach (Transform page in scene.canvas)
		{
			bool shown = page.gameObject.activeSelf && Array.IndexOf(GameScene.Pages, page.name) >= 0;
			if (shown && !activePages.Contains(page.name))
			{
				activePages.Add(page.name);
				Console.WriteLine("page: " + page.name);
			}
			else if (!shown)
			{
				activePages.Remove(page.name);
			}
		}
	}

	private static Vector2 Screen(Vector3 world)
	{
		// Camera.main is the camera tagged MainCamera that GameScene creates.
		return Camera.main.WorldToScreenPoint(world);
	}

	private static float Number(string[] words, int index)
	{
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(Word(words, index), CultureInfo.InvariantCulture);
	}

	private static string Word(string[] words, int index)
	{
		if (index >= words.Length)
		{
			throw new ArgumentException("missing value in: " + string.Join(" ", words));
		}
		return words[index];
	}
}
