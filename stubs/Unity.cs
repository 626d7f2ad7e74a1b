// Stand-in for the Unity 4.6 engine (UnityEngine, UnityEngine.UI): a plain replacement, written
// from the calls in src/ and host/, with only those members. The player loop is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal Object Copy () { return (Object)MemberwiseClone(); }

		// Clones a GameObject or a prefab into the scene as "Name(Clone)", copying its components.
		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned in this stub, and only its own components, each by a
			// shallow copy; Unity also accepts a component, cloning its GameObject, and clones the
			// children, which this stub leaves out.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component component in source.components) {
				Component clone = (Component)component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			// The rotation is ignored here, while Unity applies it to the clone.
			copy.transform.position = position;
			return copy;
		}

		// The object and its children go at the end of the frame.
		public static void Destroy (Object obj) {
			// A Component passed here throws InvalidCastException, whereas Unity destroys just
			// that component.
			foreach (GameObject o in Engine.objects)
				if (o.transform.IsChildOf(((GameObject)obj).transform))
					o.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed, kept;

		// A new GameObject joins the loaded scene.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// The names from a root object down, as GameObject.Find takes them.
		public string path {
			get { return transform.parent == null ? name : transform.parent.gameObject.path + "/" + name; }
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive (bool value) { active = value; }

		// A Transform added (such as a RectTransform) takes the place of the one there.
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			if (component is Transform added) {
				components.Remove(transform);
				transform = added;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T> () {
			return Engine.objects.Where(o => o.activeInHierarchy && o.transform.IsChildOf(transform))
				.SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		// Only objects active in the hierarchy are found, by name or by a path from a root object.
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && (name.Contains('/') ? o.path == name : o.name == name));
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity, where
		/// position is in world space and children follow their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Transform root { get { return parent == null ? this : parent.root; } }

		public bool IsChildOf (Transform parent) {
			return this == parent || this.parent != null && this.parent.IsChildOf(parent);
		}
	}

	// A rect in screen pixels from the bottom-left: position is its centre, rect its size.
	public class RectTransform : Transform {
		public enum Edge { Left, Right, Top, Bottom }
		public Rect rect;

		public void SetInsetAndSizeFromParentEdge (Edge edge, float inset, float size) {
			if (edge == Edge.Left || edge == Edge.Right) {
				rect = new Rect(-size / 2, rect.y, size, rect.height);
				position.x = edge == Edge.Left ? inset + size / 2 : Screen.width - inset - size / 2;
			} else {
				rect = new Rect(rect.x, -size / 2, rect.width, size);
				position.y = edge == Edge.Bottom ? inset + size / 2 : Screen.height - inset - size / 2;
			}
		}

		// Bottom-left, top-left, top-right, bottom-right.
		public void GetWorldCorners (Vector3[] corners) {
			float left = position.x + rect.x, bottom = position.y + rect.y;
			corners[0] = new Vector3(left, bottom);
			corners[1] = new Vector3(left, bottom + rect.height);
			corners[2] = new Vector3(left + rect.width, bottom + rect.height);
			corners[3] = new Vector3(left + rect.width, bottom);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
		// Equal when nearer than 1e-5, as Unity has it.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return (x, y, z).GetHashCode(); }
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public static Color Lerp (Color a, Color b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// Equal when nearer than 1e-5, as Unity has it.
		public static bool operator == (Color x, Color y) {
			float r = x.r - y.r, g = x.g - y.g, b = x.b - y.b, a = x.a - y.a;
			return r * r + g * g + b * b + a * a < 1e-10f;
		}
		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object other) { return other is Color c && this == c; }
		public override int GetHashCode () { return (r, g, b, a).GetHashCode(); }
		public override string ToString () { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString () { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Pow (float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round (float f) { return (float)Math.Round(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		public static float Range (float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	// The keys and buttons that went down in this frame, as the host pressed them.
	public static class Input {
		internal static HashSet<string> down = new HashSet<string>();

		public static bool GetKeyDown (string name) { return down.Contains(name); }
		/// <summary>
		/// True only in the frame the button went down, the same as GetButtonDown; Unity's
		/// GetButton stays true for as long as the button is held.
		/// </summary>
		public static bool GetButton (string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains(buttonName); }
	}

	public static class Screen {
		public static int width, height;
		public static bool showCursor = true;
	}

	// Kept for the run; a missing key reads 0.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

		/// <summary>
		/// Ints and floats share one store here, so GetInt truncates a value set by SetFloat; Unity
		/// keeps the two types apart and gives the default of 0 for a key of the other type.
		/// </summary>
		public static int GetInt (string key) { return (int)GetFloat(key); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static float GetFloat (string key) { return values.GetValueOrDefault(key); }
		public static void SetFloat (string key, float value) { values[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// The level loads at the end of the frame.
		public static void LoadLevel (string name) { Engine.level = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	// Orthographic, looking along z.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x * pixels + Screen.width / 2f, offset.y * pixels + Screen.height / 2f, offset.z);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		// Plays on awake.
		void Awake () { Play(); }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class GUITexture : Behaviour {
		public Color color;
		public Rect pixelInset;
	}

	// A box of the object's position ± localScale / 2.
	public class Collider : Behaviour { }

	// Mass 1, no gravity.
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce (Vector3 force) { velocity = velocity + Time.deltaTime * force; }
	}

	public static class Physics {
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		// The enabled colliders whose box comes within radius of position.
		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Engine.Colliders().Where(c => {
				Vector3 offset = position - c.transform.position, half = 0.5f * c.transform.localScale;
				return new Vector3(Math.Max(Math.Abs(offset.x) - half.x, 0), Math.Max(Math.Abs(offset.y) - half.y, 0),
					Math.Max(Math.Abs(offset.z) - half.z, 0)).magnitude <= radius;
			}).ToArray();
		}

		public static void IgnoreCollision (Collider collider1, Collider collider2, bool ignore = true) {
			if (ignore) {
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			} else {
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1);
	}

	public class Text : Behaviour {
		public string text = string.Empty;
		public Color color = new Color(0.2f, 0.2f, 0.2f);
	}
}
