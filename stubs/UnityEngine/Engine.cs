// Stand-in for the Unity engine's static services (not Unity): time, screen, GUI, preferences,
// scene loading and logging.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return PlayerLoop.frame * deltaTime; } }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("({0:F0}, {1:F0}, {2:F0}x{3:F0})", x, y, width, height); }
	}

	// What OnGUI draws goes to the stand-in screen, PlayerLoop.screen; a tap hits the first button
	// that holds it.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { PlayerLoop.screen.Add((image.name, position)); }

		public static void Label(Rect position, string text) { PlayerLoop.screen.Add((text, position)); }

		public static bool Button(Rect position, string text)
		{
			if (PlayerLoop.tap == null || !position.Contains(PlayerLoop.tap.Value)) return false;
			PlayerLoop.tap = null;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return HasKey(key) ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return HasKey(key) ? (string)values[key] : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel;

		// Scenes are not written: the host builds what the loaded scene holds.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Debug.Log("Load level " + index);
			foreach (GameObject g in GameObject.all.ToArray())
			{
				Transform root = g.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.kept) Object.Destroy(g);
			}
		}
	}

	public enum AndroidActivityIndicatorStyle { Small }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}
}
