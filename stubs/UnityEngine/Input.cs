// Stand-in of the Unity engine's Input. The program that plays the scene feeds it with Press, Move,
// Release and PressKey; a Down or Up flag holds for one frame. With Application.isMobilePlatform a
// finger makes touches, and the mouse calls are fed from the first touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static bool buttonDown, button, buttonUp;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touchList = new List<Touch>();

		/// <summary>
		/// Only button 0 is fed; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int index) { return index == 0 && buttonDown; }
		public static bool GetMouseButton(int index) { return index == 0 && button; }
		public static bool GetMouseButtonUp(int index) { return index == 0 && buttonUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>
		/// Unknown axes give 0; Unity throws for an axis not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static void Press(Vector2 screenPosition)
		{
			mousePosition = screenPosition;
			buttonDown = true;
			button = true;
			SetTouch(screenPosition, TouchPhase.Began);
		}

		public static void Move(Vector2 screenPosition)
		{
			mousePosition = screenPosition;
			SetTouch(screenPosition, TouchPhase.Moved);
		}

		public static void Release(Vector2 screenPosition)
		{
			mousePosition = screenPosition;
			button = false;
			buttonUp = true;
			SetTouch(screenPosition, TouchPhase.Ended);
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		static void SetTouch(Vector2 position, TouchPhase phase)
		{
			if (!Application.isMobilePlatform)
			{
				return;
			}
			touchList.Clear();
			touchList.Add(new Touch { position = position, phase = phase });
		}

		internal static void EndFrame()
		{
			buttonDown = false;
			buttonUp = false;
			keysDown.Clear();
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch touch = touchList[i];
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					touchList.RemoveAt(i);
				}
				else
				{
					touch.phase = TouchPhase.Stationary;
					touchList[i] = touch;
				}
			}
		}

		internal static void Reset()
		{
			EndFrame();
			button = false;
			touchList.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
