// Stand-in for the engine's device and application services (UnityEngine): input, time, screen,
// application, log, physics raycasts and the script attributes. The host sets the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode {
		None,
		Escape
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		private static List<Touch> _touches = new List<Touch>();
		private static Dictionary<int, Vector2> _held = new Dictionary<int, Vector2>();
		private static List<KeyCode> _pressed = new List<KeyCode>();
		private static List<KeyCode> _down = new List<KeyCode>();

		public static Vector3 acceleration;

		public static int touchCount {
			get { return _touches.Count; }
		}

		public static Touch GetTouch(int index) {
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key) {
			return _down.Contains(key);
		}

		/// <summary>
		/// For the host: the finger is on the screen at this point from the next frame on.
		/// </summary>
		public static void SetTouch(int fingerId, Vector2 position) {
			_held[fingerId] = position;
		}

		/// <summary>
		/// For the host: the finger leaves the screen; the next frame sees it Ended.
		/// </summary>
		public static void ReleaseTouch(int fingerId) {
			_held.Remove(fingerId);
		}

		/// <summary>
		/// For the host: the key is down during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key) {
			_pressed.Add(key);
		}

		internal static void BeginFrame() {
			_down = _pressed;
			_pressed = new List<KeyCode>();
			var touches = new List<Touch>();
			foreach (var touch in _touches) {
				var current = touch;
				Vector2 position;
				if (!_held.TryGetValue(touch.fingerId, out position)) current.phase = TouchPhase.Ended;
				else {
					current.phase = position == touch.position ? TouchPhase.Stationary : TouchPhase.Moved;
					current.position = position;
				}
				touches.Add(current);
			}
			foreach (var held in _held) {
				if (!touches.Exists(touch => touch.fingerId == held.Key)) {
					touches.Add(new Touch {fingerId = held.Key, position = held.Value, phase = TouchPhase.Began});
				}
			}
			_touches = touches;
		}

		internal static void EndFrame() {
			_down.Clear();
			_touches.RemoveAll(touch => touch.phase == TouchPhase.Ended);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application {
		/// <summary>
		/// The folder named by the GAME_DATA_PATH setting (the data folder under the working folder
		/// when it is not set); it is made when first asked for.
		/// </summary>
		public static string persistentDataPath {
			get {
				var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Files shipped with the game, beside its binaries.
		/// </summary>
		public static string streamingAssetsPath {
			get { return AppContext.BaseDirectory; }
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: {0}", message);
		}
	}

	public static class Physics {
		/// <summary>
		/// Casts a ray against the active, enabled box colliders, in world space; a ray that starts
		/// inside a box does not hit it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			direction = direction.normalized;
			foreach (var gameObject in Engine.ActiveObjects()) {
				var box = gameObject.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				var center = box.transform.position;
				var half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				float enter = 0, exit = distance;
				if (!Slab(origin.x, direction.x, center.x, half.x, ref enter, ref exit)) continue;
				if (!Slab(origin.y, direction.y, center.y, half.y, ref enter, ref exit)) continue;
				if (!Slab(origin.z, direction.z, center.z, half.z, ref enter, ref exit)) continue;
				var inside = Math.Abs(origin.x - center.x) < Math.Abs(half.x) && Math.Abs(origin.y - center.y) < Math.Abs(half.y) && Math.Abs(origin.z - center.z) < Math.Abs(half.z);
				if (!inside) return true;
			}
			return false;
		}

		private static bool Slab(float origin, float direction, float center, float half, ref float enter, ref float exit) {
			half = Math.Abs(half);
			if (Math.Abs(direction) < 1e-9f) return Math.Abs(origin - center) <= half;
			var t0 = (center - half - origin) / direction;
			var t1 = (center + half - origin) / direction;
			enter = Math.Max(enter, Math.Min(t0, t1));
			exit = Math.Min(exit, Math.Max(t0, t1));
			return enter <= exit;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type Type;

		public RequireComponent(Type type) {
			Type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
