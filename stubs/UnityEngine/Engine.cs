// Stand-in for the Unity engine: no engine can be had here. This is its loop: it builds a level
// and runs its frames, each one fixed step of scripts and physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Runs one level at a time. Objects made while the level builds or a frame runs belong to it;
	/// any other object is an asset, which only Instantiate copies into the level.
	/// </summary>
	public static class Engine {

		public static int frameCount;
		internal static bool tap;
		internal static bool reload;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<GameObject> joining = new List<GameObject>();
		static List<Object> destroyed = new List<Object>();
		static List<Action> later = new List<Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Action builder;
		static bool live;

		/// <summary>
		/// Starts a new run: time and PlayerPrefs begin anew, and build makes the level before the
		/// next frame. Application.LoadLevel runs build again, keeping them.
		/// </summary>
		public static void Load(Action build) {
			builder = build;
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear();
			later.Clear();
			reload = true;
		}

		/// <summary>Runs action at the start of the next frame.</summary>
		public static void Later(Action action) {
			later.Add(action);
		}

		/// <summary>
		/// One frame: new objects get Awake then Start; at a time scale above 0 every script gets
		/// FixedUpdate and physics takes a step; then every script gets Update.
		/// </summary>
		public static void Frame(bool tapped = false) {
			live = true;
			if(reload) {
				reload = false;
				objects.Clear();
				joining.Clear();
				touching.Clear();
				builder();
			}
			Action[] actions = later.ToArray();
			later.Clear();
			foreach(Action action in actions) {
				action();
			}
			GameObject[] starting = joining.ToArray();
			joining.Clear();
			objects.AddRange(starting);
			Call(starting, "Awake");
			Call(starting, "Start");

			tap = tapped;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			if(Time.deltaTime > 0) {
				Call(objects, "FixedUpdate");
				Step();
			}
			Call(objects, "Update");

			foreach(Object obj in destroyed) {
				if(obj is Component component) {
					component.gameObject.components.Remove(component);
				}
				else {
					objects.Remove((GameObject)obj);
					joining.Remove((GameObject)obj);
				}
			}
			destroyed.Clear();
			tap = live = false;
			frameCount++;
		}

		internal static bool Join(GameObject obj) {
			if(live) {
				joining.Add(obj);
			}
			return live;
		}

		internal static void Remove(Object obj) {
			destroyed.Add(obj);
		}

		internal static List<Collider> Colliders() {
			return objects.Where(obj => obj.active).SelectMany(obj => obj.components.OfType<Collider>()).ToList();
		}

		static void Call(IEnumerable<GameObject> targets, string method) {
			foreach(GameObject obj in targets.ToArray()) {
				Send(obj, method);
			}
		}

		// Calls the scripts' methods found by name, as Unity does, on an active object.
		static void Send(GameObject obj, string name, object argument = null) {
			if(!obj.active) {
				return;
			}
			foreach(MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToArray()) {
				(Type, string) key = (script.GetType(), name);
				if(!methods.TryGetValue(key, out MethodInfo method)) {
					method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					methods[key] = method;
				}
				method?.Invoke(script, argument == null ? null : new[] { argument });
			}
		}

		// Moves each body that isn't kinematic, then tells both sides of each trigger that a body's
		// box has just started to overlap.
		static void Step() {
			List<Collider> colliders = Colliders();
			foreach(GameObject obj in objects.Where(obj => obj.active)) {
				Rigidbody body = obj.GetComponent<Rigidbody>();
				if(body != null && !body.isKinematic) {
					if(body.useGravity) {
						body.velocity.y -= 9.81f * Time.deltaTime;
					}
					obj.transform.position += body.velocity * Time.deltaTime;
				}
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++) {
				Collider a = colliders[i];
				if(a.GetComponent<Rigidbody>() == null) {
					continue;
				}
				for(int j = 0; j < colliders.Count; j++) {
					Collider b = colliders[j];
					if(j == i || (j < i && b.GetComponent<Rigidbody>() != null) || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) {
						continue;
					}
					now.Add((a, b));
					if(!touching.Contains((a, b))) {
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			}
			touching = now;
		}
	}
}
