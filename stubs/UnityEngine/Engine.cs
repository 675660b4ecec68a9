// Stand-in for the game engine's player loop: the host (the example or a test) runs frames
// through it; it calls the life-cycle messages, resumes coroutines and delivers what plug-ins send.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> Roots = new List<GameObject>();
		private static List<Coroutine> _coroutines = new List<Coroutine>();
		private static Queue<string[]> _messages = new Queue<string[]>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Set by Application.Quit; the host ends when it sees it.
		/// </summary>
		public static bool QuitRequested;

		internal static int FrameCount;

		/// <summary>
		/// Starts anew, as the engine does when it reloads the scripts: the scene is dropped and
		/// every static field of the given assemblies' types goes back to its initial value.
		/// </summary>
		public static void Reset(params Assembly[] assemblies) {
			var types = new List<Type>();
			foreach (var assembly in assemblies) {
				foreach (var type in assembly.GetTypes()) {
					if (!type.IsGenericTypeDefinition && !type.Name.Contains("<")) types.Add(type);
				}
			}
			// All fields are cleared before any initializer runs, so an initializer that reads
			// another type's static finds it fresh.
			foreach (var type in types) {
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (field.IsLiteral || field.IsInitOnly) continue;
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			// The runtime runs a type initializer once; a call of its own runs it again.
			foreach (var type in types) {
				if (type.TypeInitializer == null) continue;
				var rerun = new DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type.Module, true);
				var il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}

		/// <summary>
		/// Runs one frame of the given length: queued plug-in messages, Start, Update, coroutines
		/// waiting for a frame or for time, LateUpdate, then coroutines waiting for its end.
		/// </summary>
		public static void RunFrame(float deltaTime) {
			FrameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			while (_messages.Count > 0) {
				var message = _messages.Dequeue();
				var target = GameObject.Find(message[0]);
				if (target == null) Debug.LogError(string.Format("UnitySendMessage: no object named {0}", message[0]));
				else target.SendMessage(message[1], message[2]);
			}
			var behaviours = ActiveBehaviours();
			foreach (var behaviour in behaviours) {
				if (IsRunning(behaviour) && !behaviour.IsStarted) {
					behaviour.IsStarted = true;
					Call(behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours) {
				if (IsRunning(behaviour)) Call(behaviour, "Update");
			}
			foreach (var coroutine in _coroutines.ToArray()) {
				if (!coroutine.AtEndOfFrame && coroutine.ResumeFrame < FrameCount && coroutine.ResumeTime <= Time.time) Resume(coroutine);
			}
			foreach (var behaviour in behaviours) {
				if (IsRunning(behaviour)) Call(behaviour, "LateUpdate");
			}
			foreach (var coroutine in _coroutines.ToArray()) {
				if (coroutine.AtEndOfFrame) Resume(coroutine);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// The application goes to the background or comes back: OnApplicationPause to every active
		/// script.
		/// </summary>
		public static void ApplicationPause(bool isPaused) {
			foreach (var behaviour in ActiveBehaviours()) {
				var method = FindMethod(behaviour.GetType(), "OnApplicationPause", true);
				if (method != null && method.GetParameters().Length == 1) Invoke(method, behaviour, new object[] {isPaused});
			}
		}

		/// <summary>
		/// What a plug-in sends to a scene object arrives at the next frame, as on a device.
		/// </summary>
		internal static void QueueMessage(string objectName, string methodName, string message) {
			_messages.Enqueue(new[] {objectName, methodName, message});
		}

		internal static List<GameObject> ActiveObjects() {
			var result = new List<GameObject>();
			foreach (var root in Roots.ToArray()) {
				if (root.activeSelf) CollectActive(root, result);
			}
			return result;
		}

		internal static void CollectActive(GameObject gameObject, List<GameObject> result) {
			result.Add(gameObject);
			foreach (var child in gameObject.transform.Children) {
				if (child.gameObject.activeSelf) CollectActive(child.gameObject, result);
			}
		}

		private static List<MonoBehaviour> ActiveBehaviours() {
			var result = new List<MonoBehaviour>();
			foreach (var gameObject in ActiveObjects()) {
				foreach (var component in gameObject.Components) {
					var behaviour = component as MonoBehaviour;
					if (behaviour != null) result.Add(behaviour);
				}
			}
			return result;
		}

		private static bool IsRunning(MonoBehaviour behaviour) {
			return behaviour.enabled && behaviour.IsAwake && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The object has just become active in the hierarchy: Awake (the first time) and OnEnable
		/// for its scripts and those of its active children.
		/// </summary>
		internal static void Activate(GameObject gameObject) {
			foreach (var component in gameObject.Components.ToArray()) {
				if (!gameObject.activeInHierarchy) return;
				var behaviour = component as MonoBehaviour;
				if (behaviour != null) Awaken(behaviour);
			}
			foreach (var child in gameObject.transform.Children.ToArray()) {
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
			}
		}

		internal static void Awaken(Component component) {
			var behaviour = component as MonoBehaviour;
			if (behaviour == null || !behaviour.gameObject.activeInHierarchy) return;
			if (!behaviour.IsAwake) {
				behaviour.IsAwake = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Enable(behaviour);
		}

		internal static void Enable(MonoBehaviour behaviour) {
			if (behaviour.IsEnableCalled || !behaviour.IsAwake) return;
			behaviour.IsEnableCalled = true;
			Call(behaviour, "OnEnable");
		}

		internal static void Disable(MonoBehaviour behaviour) {
			if (!behaviour.IsEnableCalled) return;
			behaviour.IsEnableCalled = false;
			Call(behaviour, "OnDisable");
		}

		internal static void Deactivate(GameObject gameObject) {
			foreach (var component in gameObject.Components.ToArray()) {
				var behaviour = component as MonoBehaviour;
				if (behaviour == null) continue;
				StopCoroutines(behaviour);
				Disable(behaviour);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withValue) {
			var key = string.Format("{0}.{1}.{2}", type.FullName, name, withValue);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (var current = type; current != null && found == null; current = current.BaseType) {
				foreach (var method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (method.Name != name) continue;
					var count = method.GetParameters().Length;
					if (count == 1 && withValue) {
						found = method;
						break;
					}
					if (count == 0 && found == null) found = method;
				}
			}
			_methods[key] = found;
			return found;
		}

		private static void Call(MonoBehaviour behaviour, string name) {
			var method = FindMethod(behaviour.GetType(), name, false);
			if (method != null && method.GetParameters().Length == 0) Invoke(method, behaviour, null);
		}

		/// <summary>
		/// A script's exception is logged and the frame goes on, as in the engine.
		/// </summary>
		internal static void Invoke(MethodInfo method, object target, object[] arguments) {
			try {
				method.Invoke(target, arguments);
			}
			catch (TargetInvocationException exception) {
				Debug.LogError(exception.InnerException);
			}
		}

		/// <summary>
		/// Runs the routine to its first yield at once; it stops when its object is deactivated or
		/// destroyed.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var coroutine = new Coroutine {Owner = owner, Routine = routine};
			_coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			_coroutines.RemoveAll(coroutine => coroutine.Owner == owner);
		}

		private static void Resume(Coroutine coroutine) {
			if (!_coroutines.Contains(coroutine)) return;
			if (coroutine.Owner == null || !coroutine.Owner.gameObject.activeInHierarchy) {
				_coroutines.Remove(coroutine);
				return;
			}
			Step(coroutine);
		}

		private static void Step(Coroutine coroutine) {
			bool running;
			try {
				running = coroutine.Routine.MoveNext();
			}
			catch (Exception exception) {
				Debug.LogError(exception);
				running = false;
			}
			if (!running) {
				_coroutines.Remove(coroutine);
				return;
			}
			var wait = coroutine.Routine.Current;
			coroutine.AtEndOfFrame = wait is WaitForEndOfFrame;
			coroutine.ResumeFrame = FrameCount;
			var seconds = wait as WaitForSeconds;
			coroutine.ResumeTime = seconds == null ? 0 : Time.time + seconds.Seconds;
		}
	}
}
