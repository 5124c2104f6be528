// Stand-in of the Unity engine's Time, Random, PlayerPrefs, Application and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>Every frame is 1/60 s of game time.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float deltaTime { get { return EngineLoop.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return EngineLoop.FrameTime; } }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>The top is left out.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>Both ends can come out.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)(generator.Next(0, 1000001) / 1000000.0) * (max - min);
		}
	}

	/// <summary>Kept in a file of key=value lines, written at each change, so that the next run reads them.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int split = line.IndexOf('=');
					if (split > 0)
					{
						values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
					}
				}
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, int> pair in values)
				{
					lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
				}
				File.WriteAllLines(file, lines);
			}
		}
	}

	public static class Application
	{
		public static bool isMobilePlatform;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		/// <summary>The program that plays the scene stops at the end of the frame.</summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
		}
	}
}
