// Stand-in of the Unity engine's object model: Object, GameObject, Component, Transform and
// RectTransform. The hierarchy keeps local values; world position and rotation are worked out from
// the parents, turning about z only, as a 2D scene needs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Equality and the bool test treat a destroyed Object as null, as in Unity.
	/// </summary>
	public class Object
	{
		static int lastId;
		private string objectName;
		internal bool destroyed;
		internal readonly int id = ++lastId;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object obj) { return Alive(obj); }

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			return aliveA == aliveB && (!aliveA || ReferenceEquals(a, b));
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>A component dies with its object.</summary>
		static bool Alive(Object obj)
		{
			Component component = obj as Component;
			return !ReferenceEquals(obj, null) && !obj.destroyed && (ReferenceEquals(component, null) || !component.gameObject.destroyed);
		}

		/// <summary>A destroyed GameObject leaves the scene at once, with OnDisable for its scripts.</summary>
		public static void Destroy(Object obj)
		{
			// This stub destroys at once, during the call. Unity waits until the current Update
			// loop has finished.
			if (!Alive(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.SetActive(false);
				foreach (Transform child in new List<Transform>(go.transform.children))
				{
					Destroy(child.gameObject);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				EngineLoop.objects.Remove(go);
			}
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>typeof(RectTransform) among the components makes a UI object.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Every type other than RectTransform is ignored here. Unity adds each listed
			// component to the new object.
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}
			active = value;
			EngineLoop.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			EngineLoop.Register(component);
			return component;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>Keeps the local values, so the child moves with its new parent.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				// This setter keeps the local values. Unity's parent setter keeps the world
				// position, rotation and scale and changes the local ones to match.
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				EngineLoop.Refresh(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform Find(string name)
		{
			// This stub matches a name only against direct children. Unity's Find also follows a
			// path such as a/b down the hierarchy.
			return children.Find(child => child.name == name);
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		float worldAngle { get { return parentTransform == null ? localEulerAngles.z : parentTransform.worldAngle + localEulerAngles.z; } }

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
				{
					return localPosition;
				}
				// The parent's localScale is left out here. In Unity a parent's scale also
				// stretches the child's offset.
				return parentTransform.position + Turn(localPosition, parentTransform.worldAngle);
			}
			set
			{
				localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.worldAngle);
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 world = parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles;
				return new Vector3(Mathf.Repeat360(world.x), Mathf.Repeat360(world.y), Mathf.Repeat360(world.z));
			}
			set
			{
				Vector3 local = parentTransform == null ? value : value - parentTransform.eulerAngles;
				localEulerAngles = new Vector3(Mathf.Repeat360(local.x), Mathf.Repeat360(local.y), Mathf.Repeat360(local.z));
			}
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position += Turn(translation, worldAngle);
		}

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double radians = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	/// <summary>A UI transform: anchoredPosition is its local x and y, in canvas pixels.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
