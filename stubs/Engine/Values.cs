// Stand-in for the Unity engine's value types, clock, input, screen and small runtime services
// (PlayerPrefs, JsonUtility, Debug, Application, scenes). Only what the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ", " + z.ToString ("0.##") + ")"; }
	}

	/// <summary>Holds Euler angles in degrees; enough for the scripts' identity and Euler calls.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1f, 1f, 1f); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString () { return "RGBA(" + r.ToString ("0.##") + ", " + g.ToString ("0.##") + ", " + b.ToString ("0.##") + ", " + a.ToString ("0.##") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Clamp01 (float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			if (Math.Abs (target - current) <= maxDelta) return target;
			return current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Random
	{
		public static System.Random source = new System.Random ();
		public static int Range (int min, int max) { return max <= min ? min : source.Next (min, max); }
	}

	/// <summary>The clock: a fixed step set by the host, scaled by timeScale for game time.</summary>
	public static class Time
	{
		public static float unscaledDeltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time;
	}

	public enum KeyCode { D }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Touches and keys are set by the host before a frame.</summary>
	public static class Input
	{
		public static List<Touch> touches = new List<Touch> ();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>Records every message; a run reads them from messages.</summary>
	public static class Debug
	{
		public static List<string> messages = new List<string> ();
		public static void Log (object message) { messages.Add (message == null ? "Null" : message.ToString ()); }
	}

	public static class Application
	{
		public static List<string> openedUrls = new List<string> ();

		public static void OpenURL (string url)
		{
			openedUrls.Add (url);
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>
	/// A real key-value store. Kept in the JSON file that PLAYERPREFS_FILE names, or in memory when
	/// that setting is unset.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values {
			get {
				if (values == null) {
					string file = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
					values = !string.IsNullOrEmpty (file) && File.Exists (file)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file))
						: new Dictionary<string, JsonElement> ();
				}
				return values;
			}
		}

		static void Set (string key, object value)
		{
			Values [key] = JsonSerializer.SerializeToElement (value);
			Save ();
		}

		public static void Save ()
		{
			string file = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty (file)) File.WriteAllText (file, JsonSerializer.Serialize (Values));
		}

		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key) { return GetInt (key, 0); }

		public static int GetInt (string key, int defaultValue)
		{
			return Values.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32 () : defaultValue;
		}

		public static string GetString (string key)
		{
			return Values.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString () : "";
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }

		public static void DeleteKey (string key)
		{
			Values.Remove (key);
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}

	/// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
	public static class JsonUtility
	{
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString };
		static JsonSerializerOptions pretty = new JsonSerializerOptions (options) { WriteIndented = true };

		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
		public static string ToJson (object obj) { return ToJson (obj, false); }
		public static string ToJson (object obj, bool prettyPrint) { return JsonSerializer.Serialize (obj, obj.GetType (), prettyPrint ? pretty : options); }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>The host sets the build index of the scene it loads.</summary>
		public static int activeBuildIndex = 1;
		public static Scene GetActiveScene () { return new Scene { buildIndex = activeBuildIndex }; }
	}
}
