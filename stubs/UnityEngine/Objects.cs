// Stand-in for the Unity engine: no engine can be had here. Its objects and components, each with
// only the members that the scripts call. Objects have no children: the InChildren calls look at
// the object itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;

		/// <summary>Copies a GameObject into the level with each of its components and their fields.</summary>
		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)(original as GameObject).Copy();
		}

		/// <summary>Takes a GameObject out of the level, or a component off its object, when the frame ends.</summary>
		public static void Destroy(Object obj) {
			Engine.Remove(obj);
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component>();
		internal bool active = true;
		bool asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			asset = !Engine.Join(this);
		}

		public bool activeInHierarchy => active && !asset;

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return components.OfType<T>().ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(obj => obj.active && obj.tag == tag);
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.components = components.Select(component => component.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		internal Component Copy(GameObject to) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = to;
			return copy;
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation.Rotate(direction);
		}

		/// <summary>Turns by Euler angles in degrees about its own axes.</summary>
		public void Rotate(Vector3 eulers) {
			rotation = rotation.Times(Quaternion.Euler(eulers.x, eulers.y, eulers.z));
		}
	}

	public class MonoBehaviour : Component {

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>A box at its object's position, sized by its localScale.</summary>
	public class Collider : Component {

		public bool isTrigger;

		internal bool Overlaps(Collider other) {
			Vector3 apart = transform.position - other.transform.position;
			Vector3 reach = (transform.localScale + other.transform.localScale) * 0.5f;
			return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
		}

		/// <summary>How far along the ray the box starts, or -1 where the ray misses it or starts inside it.</summary>
		internal float Distance(Vector3 origin, Vector3 direction) {
			float[] from = { origin.x, origin.y, origin.z };
			float[] along = { direction.x, direction.y, direction.z };
			float[] center = { transform.position.x, transform.position.y, transform.position.z };
			float[] half = { transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z / 2 };
			float near = 0, far = float.MaxValue;
			bool inside = true;
			for(int i = 0; i < 3; i++) {
				float low = center[i] - half[i] - from[i], high = center[i] + half[i] - from[i];
				inside &= low < 0 && high > 0;
				if(along[i] == 0) {
					if(low > 0 || high < 0) {
						return -1;
					}
					continue;
				}
				near = Math.Max(near, Math.Min(low / along[i], high / along[i]));
				far = Math.Min(far, Math.Max(low / along[i], high / along[i]));
			}
			return inside || near > far ? -1 : near;
		}
	}

	/// <summary>Mass 1: forces add to its velocity, which moves it in each physics step unless kinematic.</summary>
	public class Rigidbody : Component {

		public bool isKinematic;
		public bool useGravity = true;
		internal Vector3 velocity;

		public void AddForce(Vector3 force) {
			velocity += force * Time.deltaTime;
		}
	}

	public struct RaycastHit {

		public Transform transform;
	}

	/// <summary>Keeps bools by name; it has no clips and no events.</summary>
	public class Animator : Component {

		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) {
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>There is no speaker: it prints what it plays.</summary>
	public class AudioSource : Component {

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}
	}

	/// <summary>There is no screen: it prints that it plays.</summary>
	public class ParticleSystem : Component {

		public void Play() {
			Console.WriteLine(gameObject.name + " plays its particles");
		}
	}

	public class Renderer : Component {

		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}
}
