// Stand-in for the Unity engine: no engine can be had here. Its static services, with only the
// members that the scripts call.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>deltaTime is the frame's fixed step of 0.02 s times timeScale; time adds it up.</summary>
	public static class Time {

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input {

		/// <summary>True during a frame that Engine.Frame runs with a tap.</summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.tap;
		}
	}

	public static class Random {

		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>From min up to max, leaving max out.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	/// <summary>Values last for the run, across level loads.</summary>
	public static class PlayerPrefs {

		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	public static class Application {

		public static int loadedLevel => 0;

		/// <summary>Builds the one level anew before the next frame.</summary>
		public static void LoadLevel(int index) {
			Engine.reload = true;
		}
	}

	public static class Debug {

		/// <summary>There is no screen: it draws nothing.</summary>
		public static void DrawRay(Vector3 start, Vector3 direction) {
		}
	}

	public static class Physics {

		/// <summary>The nearest active box that the ray enters within maxDistance; boxes that hold the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			direction = direction * (1 / (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
			foreach(Collider collider in Engine.Colliders()) {
				float distance = collider.Distance(origin, direction);
				if(distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.transform = collider.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}
}
