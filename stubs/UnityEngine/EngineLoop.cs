// Stand-in of the Unity player loop. The program that plays the scene builds its objects, calls
// Load once, then Frame for each frame of 1/60 s: Start, FixedUpdate, the trigger step, Update, the
// coroutines and the animations, as Unity runs them. Reset clears the engine's static state between
// scenes.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<long> touching = new HashSet<long>();

		public static bool loaded { get; private set; }
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }

		/// <summary>Wakes every active object, in the order the objects were made, as loading a scene does.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					Refresh(go);
				}
			}
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += FrameTime;
			RunStarts();
			Send("FixedUpdate");
			TriggerStep();
			RunStarts();
			Send("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.Due)
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			foreach (Behaviour behaviour in behaviours.ToArray())
			{
				Animation animation = behaviour as Animation;
				if (animation != null && animation.isOn)
				{
					animation.Sample();
				}
			}
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			touching.Clear();
			loaded = false;
			quitRequested = false;
			frameCount = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.Reset();
			Application.isMobilePlatform = false;
			Advertisements.Advertisement.Reset();
		}

		internal static void Register(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
			{
				behaviours.Add(behaviour);
				behaviour.Refresh();
			}
		}

		/// <summary>Brings every behaviour in the object's subtree in line with its active state, parents first.</summary>
		internal static void Refresh(GameObject go)
		{
			if (!loaded)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null)
				{
					behaviour.Refresh();
				}
			}
			foreach (Transform child in go.transform)
			{
				Refresh(child.gameObject);
			}
		}

		static void RunStarts()
		{
			foreach (Behaviour behaviour in behaviours.ToArray())
			{
				MonoBehaviour script = behaviour as MonoBehaviour;
				if (script != null && script.isOn && !script.started && !script.destroyed)
				{
					script.started = true;
					script.SendMessage("Start");
				}
			}
		}

		static void Send(string message)
		{
			foreach (Behaviour behaviour in behaviours.ToArray())
			{
				MonoBehaviour script = behaviour as MonoBehaviour;
				if (script != null && script.isOn && script.started && !script.destroyed)
				{
					script.SendMessage(message);
				}
			}
		}

		/// <summary>
		/// OnTriggerEnter2D goes to both sides of every pair of enabled colliders that overlap now and
		/// did not at the step before; an object and its own children are one body.
		/// </summary>
		static void TriggerStep()
		{
			List<Collider2D> colliders = Physics2D.LiveColliders();
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> entered = new List<Collider2D[]>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (IsAncestor(a.transform, b.transform) || IsAncestor(b.transform, a.transform) || !a.bounds.Intersects(b.bounds))
					{
						continue;
					}
					long key = (long)a.id << 32 | (uint)b.id;
					now.Add(key);
					if (!touching.Contains(key))
					{
						entered.Add(new[] { a, b });
					}
				}
			}
			touching = now;
			foreach (Collider2D[] pair in entered)
			{
				SendTrigger(pair[0], pair[1]);
				SendTrigger(pair[1], pair[0]);
			}
		}

		static void SendTrigger(Collider2D self, Collider2D other)
		{
			if (!self.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in self.gameObject.components.ToArray())
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null)
				{
					script.SendMessage("OnTriggerEnter2D", other);
				}
			}
		}

		static bool IsAncestor(Transform ancestor, Transform t)
		{
			for (Transform p = t.parent; p != null; p = p.parent)
			{
				if (p == ancestor)
				{
					return true;
				}
			}
			return false;
		}
	}
}
