// Stand-in for the Unity engine's player loop: the host registers a builder for each scene, loads
// one, presses keys and runs frames; this sends the scripts their messages, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The loaded scene's objects, in creation order.
		public static readonly List<GameObject> objects = new List<GameObject>();
		// The scenes' names and builders, in build order.
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static bool quit;
		internal static string level;
		static bool running; // a scene has loaded since the reset

		static double clock;
		static HashSet<string> pressed = new HashSet<string>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Starts the engine anew, with no scene.
		public static void Reset () {
			objects.Clear();
			scenes.Clear();
			PlayerPrefs.values.Clear();
			Physics.ignored.Clear();
			touching.Clear();
			pressed.Clear();
			Input.down.Clear();
			level = null;
			running = quit = false;
			clock = 0;
			Time.time = Time.deltaTime = 0;
		}

		// The key or button goes down in the next frame.
		public static void Press (string name) { pressed.Add(name); }

		public static void Frame (float seconds) {
			clock += seconds;
			Time.time = (float)clock;
			Time.deltaTime = seconds;
			Input.down = pressed;
			pressed = new HashSet<string>();

			foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()))
				body.transform.position = body.transform.position + seconds * body.velocity;
			Collider[] colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					(Collider, Collider) pair = (colliders[i], colliders[j]);
					if (!Overlap(pair.Item1, pair.Item2) || Physics.ignored.Contains(pair))
						continue;
					now.Add(pair);
					if (!touching.Contains(pair)) {
						Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
						Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
					}
				}
			touching = now;

			foreach (GameObject o in objects.ToList())
				foreach (Behaviour behaviour in o.GetComponents<Behaviour>()) {
					if (!o.activeInHierarchy || !behaviour.enabled)
						continue;
					if (!behaviour.awoken) {
						behaviour.awoken = true;
						Call(behaviour, "Awake");
					}
					if (!behaviour.started) {
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					Call(behaviour, "Update");
				}

			objects.RemoveAll(o => o.destroyed);
			if (level != null)
				Load(level);
		}

		// All objects but those kept by DontDestroyOnLoad go, and the named scene is built. The first
		// scene after the reset is the start-up one, which gets no OnLevelWasLoaded.
		public static void Load (string name) {
			level = null;
			int index = scenes.FindIndex(scene => scene.Key == name);
			if (index < 0) {
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			objects.RemoveAll(o => !o.transform.root.gameObject.kept);
			Application.loadedLevel = index;
			scenes[index].Value();
			if (running)
				foreach (GameObject o in objects.ToList())
					Send(o, "OnLevelWasLoaded", index);
			running = true;
		}

		internal static Collider[] Colliders () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 offset = a.transform.position - b.transform.position;
			Vector3 reach = 0.5f * (a.transform.localScale + b.transform.localScale);
			return Math.Abs(offset.x) < reach.x && Math.Abs(offset.y) < reach.y && Math.Abs(offset.z) < reach.z;
		}

		static void Send (GameObject target, string message, object argument) {
			foreach (Behaviour behaviour in target.GetComponents<Behaviour>())
				Call(behaviour, message, argument);
		}

		// A behaviour that throws is logged, and the frame goes on.
		static void Call (Behaviour behaviour, string message, params object[] arguments) {
			(Type, string) key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(behaviour, arguments);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
