// Stand-in of the Unity engine (not Unity's code): the frame loop, time, mouse input, PlayerPrefs, and
// the sound, animation, sprite and text components, which keep their fields and do nothing else.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The stand-in's own calls: Step runs one frame, Reset starts an empty scene.
	public static class Scene
	{
		internal static List<Component> components = new List<Component>();
		static List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		static double now;

		internal static void Add(Component k) { components.Add(k); }
		internal static void DestroyLater(GameObject g, float t) { destroys.Add(new KeyValuePair<GameObject, double>(g, now + t)); }

		public static void Reset()
		{
			components.Clear();
			destroys.Clear();
			now = 0;
			Input.ReleaseMouse(0, 0);
			Input.EndFrame();
			PlayerPrefs.Forget();
		}

		// Start of each behaviour before its first Update, Update of each, then the frame's end:
		// due destroys done, mouse down and up cleared.
		public static void Step()
		{
			now += Time.deltaTime;
			List<Behaviour> behaviours = Behaviours();
			foreach (Behaviour b in behaviours) {
				if (b.started || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (Behaviour b in behaviours) {
				if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			List<KeyValuePair<GameObject, double>> due = destroys.FindAll(d => d.Value <= now + 1e-6);
			destroys.RemoveAll(d => d.Value <= now + 1e-6);
			foreach (KeyValuePair<GameObject, double> d in due) {
				if (d.Key.destroyed) continue;
				d.Key.transform.Attach(null);
				d.Key.transform.DestroyTree();
			}
			Input.EndFrame();
		}
		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component k in components) {
				if (k is Behaviour && k) list.Add((Behaviour)k);
			}
			return list;
		}
		static void Call(Behaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
		public static float timeScale = 1;
	}

	public static class Input
	{
		static bool down, up, held;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		// The stand-in's own calls: button 0 pressed or released at a screen point.
		public static void PressMouse(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			down = held = true;
		}
		public static void ReleaseMouse(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			held = false;
			up = true;
		}
		internal static void EndFrame() { down = up = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// Save writes the values to playerprefs.txt in the working directory; a new run reads them back.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get {
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						string[] kv = line.Split('=');
						values[kv[0]] = int.Parse(kv[1]);
					}
				}
				return values;
			}
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
		internal static void Forget() { values = null; }
	}

	public class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Material : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Animator : Component
	{
		public void Play(int stateNameHash) { }
		public static int StringToHash(string name) { return name.GetHashCode(); }
	}

	public class Animation : Component
	{
		public void Play(string animation) { }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
