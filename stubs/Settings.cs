// Stand-in for the Unity engine (UnityEngine): time, saved prefs, physics, screen and application
// settings, kept as plain values for the process.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return values.TryGetValue (key, out object value) && value is float f ? f : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static bool fullScreen = true;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		internal static int level = 2;

		/// <summary>
		/// The argument is ignored here; in Unity it chooses whether costly changes such as
		/// anti-aliasing apply at once.
		/// </summary>
		public static void IncreaseLevel (bool applyExpensiveChanges)
		{
			level = Math.Min (level + 1, 5);
		}

		public static void DecreaseLevel (bool applyExpensiveChanges)
		{
			level = Math.Max (level - 1, 0);
		}
	}

	public static class Application
	{
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}

		/// <summary>
		/// This only prints; unlike Unity in a built player, the process keeps running.
		/// </summary>
		public static void Quit ()
		{
			Console.WriteLine ("Quit");
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
