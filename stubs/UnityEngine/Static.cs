// A plain stand-in for the Unity engine, not Unity itself: time, input, saved settings, the
// application and the log, kept in memory for the process.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		/// <summary>The host presses the key for the next frame.</summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	/// <summary>Scene loads, Quit and OpenURL are recorded for the host, which acts on them.</summary>
	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		public static string levelRequested;
		public static bool quitRequested;
		public static string openedURL;

		public static void LoadLevel(string name)
		{
			levelRequested = name;
		}

		public static void LoadLevel(int index)
		{
			levelRequested = index.ToString();
		}

		public static void LoadLevelAsync(int index)
		{
			LoadLevel(index);
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
