// Stand-in for the Unity engine (not the real engine): time, input, screen, preferences, GUI and logging.
// The host (player/ or a test) sets the input and the screen; nothing is drawn, labels and textures are kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Always the fixed step in this stub, so every frame lasts 0.02 s; in Unity, deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// A pointer pressed by the host is seen both as touch 0 and as the left mouse button, as on a phone.
	public static class Input
	{
		internal static bool sHeld, sDown, sUp, sMoved;
		internal static Vector2 sDelta;
		internal static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
		public static float GetAxis(string axis)
		{
			// A fixed tenth of the host's pointer move in this stub; Unity scales mouse movement
			// by the axis settings of its input manager.
			if (axis == "Mouse X") return sDelta.x * 0.1f;
			if (axis == "Mouse Y") return sDelta.y * 0.1f;
			return 0f;
		}
		/// <summary>
		/// Follows the settable platform field rather than a device: one touch on IPhonePlayer
		/// while the pointer is held or just released, otherwise none.
		/// </summary>
		public static int touchCount { get { return (sHeld || sUp) && Application.platform == RuntimePlatform.IPhonePlayer ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			// An index past the touches gives an empty Touch in this stub, where Unity throws.
			if (index >= touchCount)
				return new Touch();
			TouchPhase phase = sDown ? TouchPhase.Began : sUp ? TouchPhase.Ended : sMoved ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mousePosition, deltaPosition = sDelta, phase = phase };
		}
	}

	public struct Resolution
	{
		public int width, height;
	}
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Host.sPendingLevel = index; }
	}

	// Kept in a file: the path is the POOL_PREFS setting, or prefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static string sPath;

		static Dictionary<string, object> Values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("POOL_PREFS") ?? "prefs.txt";
				if (sValues != null && path == sPath)
					return sValues;
				sPath = path;
				sValues = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] f = line.Split('\t');
						if (f.Length < 3)
							continue;
						string v = string.Join("\t", f, 2, f.Length - 2);
						sValues[f[1]] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: f[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return sValues;
			}
		}
		/// <summary>
		/// Each set rewrites the whole file at once; Unity writes preferences to disk only on
		/// PlayerPrefs.Save or on quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in sValues)
				lines.Add((p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(sPath, lines);
		}
		static T Get<T>(string key, T fallback)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int fallback) { return Get(key, fallback); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float fallback) { return Get(key, fallback); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); File.Delete(sPath); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Output("log: " + message); }
		/// <summary>
		/// Draws nothing in this stub; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}


	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	// One thing drawn by OnGUI in the current frame, in GUI coordinates (y down).
	public struct DrawnItem
	{
		public string text;
		public Texture texture;
		public Rect rect;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		static Vector2 Mouse()
		{
			Vector3 m = Input.mousePosition;
			return matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0));
		}
		static void Keep(Rect r, string text, Texture texture) { Host.Drawn.Add(new DrawnItem { rect = r, text = text, texture = texture }); }

		public static void DrawTexture(Rect r, Texture t) { Keep(r, null, t); }
		public static void DrawTexture(Rect r, Texture t, ScaleMode mode, bool alphaBlend, float aspect) { Keep(r, null, t); }
		public static void Label(Rect r, string text, GUIStyle style) { Keep(r, text, null); }
		public static bool Button(Rect r, string text) { Keep(r, text, null); return Input.sUp && r.Contains(Mouse()); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
		{
			Keep(r, null, null);
			Vector2 m = Mouse();
			if (Input.sHeld && r.Contains(m))
				value = left + Mathf.Clamp01((m.x - r.x) / r.width) * (right - left);
			return value;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Matrix4x4 pivotAt = Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one);
			Matrix4x4 back = Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one);
			GUI.matrix = pivotAt * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one) * back * GUI.matrix;
		}
	}
}
