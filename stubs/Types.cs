// Stand-in for the Unity engine (not the engine): values, assets, renderers, input, GUI, settings and
// the player's folders. Nothing is drawn; textures are pixel arrays that StbImageSharp decodes and
// StbImageWriteSharp encodes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) {}
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		/// <summary>
		/// Compares the fields exactly; Unity's Color equality allows a tiny tolerance.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.Equals(y); }
		public static bool operator !=(Color x, Color y) { return !x.Equals(y); }
		public override bool Equals(object o) { return o is Color c && c.r == r && c.g == g && c.b == b && c.a == a; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		/// <summary>
		/// Prints comma-joined numbers such as 1,0,0,1, where Unity prints RGBA with three
		/// decimals.
		/// </summary>
		public override string ToString() { return r + "," + g + "," + b + "," + a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>Hits the nearest active, enabled collider whose box holds the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			// Uses each collider's size as a flat box around its position and takes the lowest z,
			// ignoring the ray's direction and length; Unity tests real 3D shapes along the ray
			// and returns the closest hit.
			hit = new RaycastHit { collider = Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>())
				.Where(c => c.enabled && Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2)
				.OrderBy(c => c.transform.position.z).FirstOrDefault() };
			return hit.collider;
		}
	}

	public class Collider : Behaviour {
		/// <summary>
		/// Unity's Collider is abstract and has no size; BoxCollider carries one.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); } }
		/// <summary>
		/// Uses the screen point itself as the origin, where Unity projects the point through the
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public class Shader : Object {
		/// <summary>
		/// Never returns null here; Unity's Shader.Find gives null for a shader name it does not
		/// know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Texture mainTexture;
		public Shader shader = Shader.Find("Standard");
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer {
		public Color startColor, endColor;
		public int positionCount;
		public void SetPosition(int index, Vector3 position) {}
	}

	public class Animator : Behaviour {}
	public class Animation : Behaviour {}
	public class AnimationClip : Object {}
	public class MeshFilter : Component {}
	public class Mesh : Object {}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		internal byte[] pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 4]; }

		internal static Texture2D Decode(byte[] bytes, string name) {
			try {
				ImageResult image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				return new Texture2D(image.Width, image.Height) { pixels = image.Data, name = name };
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>Nothing is rendered here, so the screen reads as opaque black.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255; }
		public void Apply() {}

		public byte[] EncodeToPNG() {
			MemoryStream s = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s);
			return s.ToArray();
		}

		public byte[] EncodeToJPG() {
			MemoryStream s = new MemoryStream();
			new ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s, 75);
			return s.ToArray();
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return rect.x + rect.width > texture.width || rect.y + rect.height > texture.height ? null : new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public void PlayOneShot(AudioClip clip) { isPlaying = true; Debug.Log("PlayOneShot " + (clip ? clip.name : "nothing")); }
		public void Stop() { isPlaying = false; }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 s per frame, so time is frame / 60, for example 1.5 at frame 90; Unity
		/// measures real elapsed time.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time { get { return Host.frame / 60f; } }
	}

	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { None, Escape }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		internal static KeyCode key;
		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && GUI.click.HasValue; }
	}

	public enum ScreenOrientation { Portrait }

	public static class Screen {
		/// <summary>
		/// A fixed 768 by 1024 screen, where Unity reports the device's real size.
		/// </summary>
		public static int width { get { return 768; } }
		public static int height { get { return 1024; } }
		public static ScreenOrientation orientation;
	}

	public class GUIStyle {}

	public static class GUI {
		public static Color color = Color.white;
		internal static Vector2? click;
		/// <summary>What DrawTexture drew this frame.</summary>
		public static List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
		public static bool Button(Rect position, Texture image, GUIStyle style) { return click.HasValue && position.Contains(click.Value); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { LinuxPlayer, OSXEditor, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform;

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA") ?? Path.Combine(Path.GetTempPath(), "ar-persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The project's src/ folder, found upwards from the running program.</summary>
		public static string dataPath {
			get {
				DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
				while (!File.Exists(Path.Combine(d.FullName, "src", "App.csproj"))) d = d.Parent;
				return Path.Combine(d.FullName, "src");
			}
		}

		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static AsyncOperation LoadLevelAsync(string name) {
			Host.pendingScene = name;
			return Host.pendingOperation = new AsyncOperation();
		}

		public static void Quit() { Host.quit = true; Debug.Log("Quit"); }
	}

	/// <summary>Kept as lines of key, tab, value in persistentDataPath/prefs.txt, so they last between runs.</summary>
	public static class PlayerPrefs {
		internal static string file;
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				string f = Path.Combine(Application.persistentDataPath, "prefs.txt");
				if (f != file) {
					file = f;
					prefs = File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out string v) ? v : ""; }
		public static int GetInt(string key) { int.TryParse(GetString(key), out int v); return v; }
		public static void SetInt(string key, int value) { SetString(key, "" + value); }
		public static void SetString(string key, string value) {
			Prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources {
		/// <summary>The file src/Resources/PATH.*: a .wav gives an AudioClip, an image a Texture2D.</summary>
		public static Object Load(string path) {
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string f = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			if (f == null) return null;
			if (f.EndsWith(".wav")) return new AudioClip { name = name };
			return Texture2D.Decode(File.ReadAllBytes(f), name);
		}
	}
}
