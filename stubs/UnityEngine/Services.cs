// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, Debug and
// PlayerPrefs. The host sets touches, tilt, screen size, platform and paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// The frame step is not measured from the clock as in Unity: it starts at Engine.FrameTime
		/// and changes only when host code sets it.
		/// </summary>
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static int nextFinger;

		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host: a finger goes down; it is Began for one frame, then Stationary.</summary>
		public static int TouchDown(Vector2 position)
		{
			touches.Add(new Touch { fingerId = nextFinger, position = position, phase = TouchPhase.Began });
			return nextFinger++;
		}

		/// <summary>Host: the finger lifts; it is Ended for one frame, then gone.</summary>
		public static void TouchUp(int fingerId)
		{
			int i = touches.FindIndex(t => t.fingerId == fingerId);
			if (i >= 0) { Touch t = touches[i]; t.phase = TouchPhase.Ended; touches[i] = t; }
		}

		internal static void EndFrame()
		{
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			// Touches in this stub never move: a finger goes straight from Began to Stationary and
			// keeps its first position, so no Moved phase is ever reported, unlike Unity.
			for (int i = 0; i < touches.Count; i++) { Touch t = touches[i]; t.phase = TouchPhase.Stationary; touches[i] = t; }
		}

		internal static void Reset() { touches.Clear(); acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;
		public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[Log] " + message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	/// <summary>Kept in a plain file, PlayerPrefs.txt under Application.persistentDataPath: one key, type and value a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get { if (values == null || loadedFrom != FilePath) Load(); return values; }
		}

		/// <summary>Host: reads the file again, as a program that starts anew does.</summary>
		public static void Load()
		{
			values = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length < 3) continue;
				string text = Uri.UnescapeDataString(parts[2]);
				if (parts[1] == "int") values[parts[0]] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[1] == "float") values[parts[0]] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[parts[0]] = text;
			}
		}

		/// <summary>
		/// The file is written only when Save is called, whereas Unity also saves PlayerPrefs on
		/// its own when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
	}
}
