using System;
using UnityEngine;

/// <summary>
/// Starts the game as the Unity player would: options, the scene, then one typed command a line
/// until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs";
		int? seed = null;
		bool mobile = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--mobile":
				mobile = true;
				break;
			case "--seed":
				seed = int.Parse(args[++i]);
				break;
			case "--prefs":
				prefs = args[++i];
				break;
			default:
				Console.Error.WriteLine("usage: Player [--mobile] [--seed N] [--prefs FILE]");
				return 2;
			}
		}

		Commands commands = new Commands(new GameScene(prefs, seed, mobile));
		string line;
		while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				commands.Run(line);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
