// Engine stand-in: replaces Unity's Application, Time, Debug, Screen and Input (values set by Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath => Host.DataPath;
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		/// <summary>
		/// Only logs the URL in this stub, while Unity opens it in the browser or in the app that
		/// handles it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static float realtimeSinceStartup;   // unscaled, for audio
		internal static int frameCount;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("WARNING: " + message);
		public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		/// <summary>
		/// Fixed size in this stub, while Unity reports the current screen or window size in
		/// pixels.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public enum KeyCode { Alpha1 = 49, Alpha2 = 50, Alpha3 = 51 }

	// button 0 / the finger only; edge flags hold for the frame after the Host call
	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		// the host is a phone held upright (Screen is 720x1280)
		public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
		internal static void EndFrame() { down = up = false; keysUp.Clear(); }
	}
}
