using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the player's scene and feeds it the player's commands, keeping what the game printed;
/// each test gets a prefs file of its own.
/// </summary>
public class TestGame : IDisposable
{
	public readonly GameScene scene;
	public readonly Commands commands;
	public readonly string prefs;
	private readonly bool ownsPrefs;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	public TestGame(int lastUnlockedLevel = 0, bool mobile = false, string prefsFile = null)
	{
		ownsPrefs = prefsFile == null;
		prefs = prefsFile ?? Path.GetTempFileName();
		if (lastUnlockedLevel > 0)
		{
			File.WriteAllText(prefs, "ISN_Last_Level=" + lastUnlockedLevel);
		}
		Console.SetOut(output);
		scene = new GameScene(prefs, 1, mobile);
		commands = new Commands(scene);
	}

	public string Output { get { return output.ToString(); } }

	public GameObject this[string path] { get { return scene.Find(path); } }

	public UIController UI { get { return scene.ui; } }

	public void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			commands.Run(line);
		}
	}

	/// <summary>Drags between two world points, as the drag command does.</summary>
	public void Drag(Vector3 from, Vector3 to, float seconds = 0.5f)
	{
		commands.Drag(from, to, seconds);
	}

	/// <summary>Plays from the start up to the reception, with the patient standing at the desk.</summary>
	public void ToReception()
	{
		Run("wait 2.6", "button PlayButtonClicked", "tap 0 0", "wait 3");
	}

	/// <summary>Goes through the reception and the store of the given level (at most the last unlocked one) to its treatment.</summary>
	public void ToTreatment(int level)
	{
		ToReception();
		while (UI.levelNumber != level)
		{
			Run("button ReceptionBackButtonClicked", "button PlayButtonClicked", "tap 0 0", "wait 3");
		}
		Run("button ReceptionNextButtonClicked", "wait 6", "button LevelStartNextButtonClicked", "wait 1.2");
		foreach (string id in scene.game.assetValue)
		{
			Run("button AssetButtonClicked " + id, "wait 3");
		}
		Run("button DoneButtonClicked", "wait 1");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (ownsPrefs)
		{
			File.Delete(prefs);
		}
	}
}
