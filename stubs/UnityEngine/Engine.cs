// Stands in for Unity (UnityEngine): the player's services (log, prefs, resources, application,
// screen, device, input, time, layers, immediate GUI, the Java bridge). What a host decides
// (platform, device, screen, tilt, touches, frame time, data path, the GUI button pressed) is set
// by the host's part: the example or a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Unity's preferences store, in memory.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A text asset from any folder named Resources under Application.dataPath, whatever its extension.</summary>
		public static Object Load(string path)
		{
			if (!Directory.Exists(Application.dataPath)) return null;
			foreach (var folder in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
			{
				var full = Path.Combine(folder, path);
				var dir = Path.GetDirectoryName(full);
				if (!Directory.Exists(dir)) continue;
				var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Concat(Directory.GetFiles(dir, Path.GetFileName(full))).FirstOrDefault();
				if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>An asset by its "Assets/..." path, read under Application.dataPath.</summary>
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			var relative = assetPath.StartsWith("Assets/") ? assetPath.Substring("Assets/".Length) : assetPath;
			var file = Path.Combine(Application.dataPath, relative);
			return File.Exists(file) ? new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) } : null;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string dataPath = Directory.GetCurrentDirectory();
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		/// <summary>The app's version and bundle identifier, as the player reports them.</summary>
		public static string version = "1.0";
		public static string identifier = "com.example.game";

		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }

		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 acceleration;
		/// <summary>Set by the host: the fingers on the screen this frame, each with its screen position.</summary>
		public static Touch[] touches = new Touch[0];
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class LayerMask
	{
		/// <summary>Unity's built-in layers, then the project's own, numbered from 8 as they are first named.</summary>
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}

	/// <summary>Scene-view drawing in the editor: nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Immediate-mode GUI: what is drawn is kept for the frame, and the host says which button is pressed.</summary>
	public static class GUI
	{
		/// <summary>Set by the host: the text of the button the player presses during the next OnGUI.</summary>
		public static string pressedButton;
		/// <summary>Set by the host: what the player has typed into each text field, in order drawn.</summary>
		public static readonly Queue<string> typedText = new Queue<string>();
		/// <summary>What the last OnGUI pass drew.</summary>
		public static readonly List<string> drawn = new List<string>();

		public static void Box(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text) { drawn.Add(text); }

		public static bool Button(Rect position, string text)
		{
			drawn.Add(text);
			if (pressedButton != text) return false;
			pressedButton = null;
			return true;
		}

		public static string TextField(Rect position, string text)
		{
			drawn.Add(text);
			return typedText.Count > 0 ? typedText.Dequeue() : text;
		}
	}

	/// <summary>The bridge to Java classes on Android: each call is logged and answers the type's default, or, for a static
	/// call that returns a Java object, an object of the class.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Log(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Answer<T>(); }

		T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T); }

		void Log(string methodName, object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
