// A stand-in for the Unity engine: time, input, platform, storage, logging, rendering and physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using BigGustave;

namespace UnityEngine {
	public enum KeyCode { None, Backspace, Return, Escape, Space, A, D, S, W, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum TextureFormat { RGBA32 }

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is fed here; any other button reads false, where Unity reports the real
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && (Host.MouseHeld || Host.MouseDown); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static Touch[] touches { get { return (Touch[])Host.Touches.Clone(); } }
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
	}

	public static class Application {
		/// <summary>
		/// Fixed at LinuxPlayer unless assigned, whereas Unity's platform is read-only and reports
		/// the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "persistent" : path);
				Directory.CreateDirectory(path);
				return path;
			}
		}
		/// <summary>
		/// Only prints the URL; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320;
		public static int sleepTimeout;
	}

	/// <summary>
	/// Kept in one file under Application.persistentDataPath, read on first use and written on each
	/// change: every value as its type and its text.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> prefs;
		private static string file;
		private static Dictionary<string, object> Prefs {
			get {
				if (prefs is null) {
					file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
					prefs = new Dictionary<string, object>();
					if (File.Exists(file))
						foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
							prefs[p.Key] = p.Value[0] == "int" ? int.Parse(p.Value[1], CultureInfo.InvariantCulture)
								: p.Value[0] == "float" ? float.Parse(p.Value[1], CultureInfo.InvariantCulture) : p.Value[1];
				}
				return prefs;
			}
		}
		private static void Save() {
			File.WriteAllText(file, JsonSerializer.Serialize(prefs.ToDictionary(p => p.Key, p => new[] {
				p.Value is int ? "int" : p.Value is float ? "float" : "string", Convert.ToString(p.Value, CultureInfo.InvariantCulture) })));
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		/// <summary>Empties the file; the next use reads the file of the data folder then set.</summary>
		public static void DeleteAll() { Prefs.Clear(); Save(); prefs = null; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenuAttribute : Attribute {
		public readonly string menuItem;
		public ContextMenuAttribute(string itemName) { menuItem = itemName; }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Gizmos {
		public static Color color;
		/// <summary>Draws nothing: there is no renderer here.</summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>
	/// Only stores parameter values; no states play, unlike Unity's Animator.
	/// </summary>
	public class Animator : Behaviour {
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect = (float)Screen.width / Screen.height;
		/// <summary>For an orthographic camera: the screen's centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(
				p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
				position.z);
		}
	}

	/// <summary>A box collider: size and offset around its transform's position.</summary>
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		/// <summary>
		/// Ignores the transform's rotation and scale, which Unity applies to the box.
		/// </summary>
		internal bool Holds(Vector2 point) {
			Vector2 c = (Vector2)transform.position + offset;
			return Mathf.Abs(point.x - c.x) <= size.x / 2 && Mathf.Abs(point.y - c.y) <= size.y / 2;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>With a zero direction: every live collider on the masked layers that holds the origin.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var hits = new List<RaycastHit2D>();
			foreach (GameObject go in Host.Objects) {
				Collider2D c = go.GetComponent<Collider2D>();
				if (c is not null && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0 && c.enabled && c.Holds(origin))
					hits.Add(new RaycastHit2D { collider = c });
			}
			return hits.ToArray();
		}
	}

	/// <summary>Pixels with y = 0 the bottom row.</summary>
	public class Texture2D : Object {
		public readonly int width, height;
		private Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }

		public Color GetPixel(int x, int y) {
			return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}
		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }

		/// <summary>PNG rows run from the top, so the top row is written first.</summary>
		public byte[] EncodeToPNG() {
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[y * width + x];
					png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
				}
			return png.Save();
		}
		internal static Texture2D DecodePNG(byte[] bytes) {
			Png png = Png.Open(bytes);
			var texture = new Texture2D(png.Width, png.Height);
			for (int y = 0; y < png.Height; y++)
				for (int x = 0; x < png.Width; x++) {
					Pixel p = png.GetPixel(x, png.Height - 1 - y);
					texture.pixels[y * png.Width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return texture;
		}
		private static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Rect and pivot are ignored and the sprite covers the whole texture; Unity crops to the
		/// rect and places the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	/// <summary>Reads a file:// URL at once; texture decodes it as a PNG.</summary>
	public class WWW {
		private readonly byte[] bytes;
		public readonly string error;
		public WWW(string url) {
			try {
				bytes = File.ReadAllBytes(new Uri(url).LocalPath);
			}
			catch (Exception e) {
				error = e.Message;
			}
		}
		public Texture2D texture { get { return Texture2D.DecodePNG(bytes); } }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		/// <summary>Takes effect at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
	}
}
