// Engine stand-in: replaces Unity's assets (Sprite, TextAsset, Font, AudioClip, RuntimeAnimatorController) and the
// components that draw or sound (Renderer, SpriteRenderer, MeshRenderer, Canvas, Camera, Animator, AudioSource).
// Nothing is drawn or played; they keep the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		// stand-in constructor (Unity cuts sprites from textures): a blank sprite of width x height pixels,
		// pivot in the centre, 100 pixels per unit
		public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
		public Rect rect { get; }
		public Vector2 pivot => new Vector2(rect.width / 2, rect.height / 2);
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0));
	}

	public sealed class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public sealed class Font : Object { }

	public sealed class RuntimeAnimatorController : Object { }

	public sealed class AudioClip : Object
	{
		AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		// the sprite's box scaled by the object, around the object's position
		public override Bounds bounds
		{
			get
			{
				Vector3 s = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
	}

	// orthographic: world = camera position + (screen - screen centre) * (2 * orthographicSize / Screen.height)
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// the first active enabled camera tagged "MainCamera", else the first active enabled camera
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Host.AllObjects)
				{
					if (!g.activeInHierarchy || !(g.GetComponent(typeof(Camera)) is Camera c) || !c.enabled) continue;
					if (g.tag == "MainCamera") return c;
					first ??= c;
				}
				return first;
			}
		}

		float UnitsPerPixel => 2f * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	// no animation runs; the controller and the trigger parameters are kept
	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly HashSet<string> triggers = new HashSet<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	// plays silently: isPlaying holds for the clip's length (unscaled time, pitch applied) or forever when looping
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public int timeSamples;
		float playing = -1f, oneShots = -1f;   // end times on Time.realtimeSinceStartup

		public bool isPlaying => playing >= 0 && (loop || Time.realtimeSinceStartup < playing) || Time.realtimeSinceStartup < oneShots;
		public void Play()
		{
			if (clip == null) return;
			float left = clip.frequency > 0 ? (clip.samples - timeSamples) / (float)clip.frequency : 0f;
			playing = Time.realtimeSinceStartup + left / Math.Max(Math.Abs(pitch), 0.01f);
		}
		public void Stop() { playing = oneShots = -1f; timeSamples = 0; }
		public void Pause() => playing = -1f;
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) oneShots = Math.Max(oneShots, Time.realtimeSinceStartup + clip.length / Math.Max(Math.Abs(pitch), 0.01f));
		}
	}
}
