// Stand-in of the Unity engine's built-in components: Camera (orthographic, 1080 x 1920 portrait),
// Renderer and SpriteRenderer, Sprite (a blank placeholder with a size), Animation with clips that
// last their length and, where the scene says so, turn their object off at the end (a hiding clip),
// AudioSource without sound, and ParticleSystem. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 9.6f;
		public int pixelWidth = 1080;
		public int pixelHeight = 1920;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && go.tag == "MainCamera" && camera.isActiveAndEnabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		float halfHeight { get { return orthographicSize; } }
		float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (viewport.x * 2f - 1f) * halfWidth, eye.y + (viewport.y * 2f - 1f) * halfHeight, eye.z + viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return ViewportToWorldPoint(new Vector3(screen.x / pixelWidth, screen.y / pixelHeight, screen.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 eye = transform.position;
			return new Vector3(((world.x - eye.x) / halfWidth + 1f) / 2f * pixelWidth, ((world.y - eye.y) / halfHeight + 1f) / 2f * pixelHeight, world.z - eye.z);
		}

		/// <summary>An orthographic ray starts on the screen point and looks straight ahead.</summary>
		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)), Vector3.forward);
		}
	}

	public class Sprite : Object
	{
		public Vector2 size;

		public Sprite(string name, Vector2 size)
		{
			this.name = name;
			this.size = size;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size around the object's position.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(transform.position, sprite == null ? Vector3.zero : (Vector3)sprite.size); }
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		/// <summary>The clip hides its object: at its end the object is turned off, out of view and out of reach.</summary>
		public bool turnsObjectOff;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>Plays a clip by name for its length; the first clip plays by itself when the object becomes active.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		float endTime;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(new AnimationClip(newName, clip.length) { turnsObjectOff = clip.turnsObjectOff });
		}

		public bool Play(string animation)
		{
			AnimationClip clip = clips.Find(c => c.name == animation);
			if (clip == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = clip;
			endTime = Time.time + clip.length;
			return true;
		}

		public bool isPlaying { get { return playing != null && Time.time < endTime - 1e-4f; } }

		public bool IsPlaying(string name) { return playing != null && playing.name == name && isPlaying; }

		/// <summary>Called each frame after the scripts: a hiding clip that has ended turns its object off.</summary>
		internal void Sample()
		{
			if (playing != null && playing.turnsObjectOff && !isPlaying)
			{
				playing = null;
				gameObject.SetActive(false);
			}
		}

		internal override void OnBecameEnabled()
		{
			if (clips.Count > 0)
			{
				Play(clips[0].name);
			}
		}
	}

	/// <summary>Keeps playing until paused or stopped; a disabled source does not play.</summary>
	public class AudioSource : Behaviour
	{
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = enabled; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		internal override void OnBecameEnabled()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		internal override void OnBecameDisabled()
		{
			isPlaying = false;
		}
	}

	/// <summary>No particles are drawn; the scripts reach its renderer only.</summary>
	public class ParticleSystem : Component
	{
	}
}
