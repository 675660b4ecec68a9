// Stand-in for the game engine's object model (UnityEngine): objects, components, transforms and
// the life-cycle messages the engine sends them. Only what the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private string _name;
		internal bool IsDestroyed;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Neither path calls OnDestroy here, which Unity sends to the scripts it destroys.
		/// </summary>
		public static void DestroyImmediate(Object obj) {
			if (obj == null) return;
			var gameObject = obj as GameObject;
			if (gameObject != null) {
				gameObject.Destroy();
				return;
			}
			var component = obj as Component;
			if (component != null) component.gameObject.RemoveComponent(component);
		}

		/// <summary>
		/// A destroyed object compares equal to null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			var aNull = (object) a == null || a.IsDestroyed;
			var bNull = (object) b == null || b.IsDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Gives the bare name, whereas Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() {
			return name;
		}
	}

	public sealed class GameObject : Object {
		private readonly List<Component> _components = new List<Component>();
		private bool _activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Roots.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get { return _activeSelf && !IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal List<Component> Components {
			get { return _components; }
		}

		public void SetActive(bool value) {
			if (_activeSelf == value || IsDestroyed) return;
			if (value) {
				_activeSelf = true;
				if (activeInHierarchy) Engine.Activate(this);
				return;
			}
			var wasActive = new List<GameObject>();
			if (activeInHierarchy) Engine.CollectActive(this, wasActive);
			_activeSelf = false;
			foreach (var gameObject in wasActive) Engine.Deactivate(gameObject);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			Attach(component);
			foreach (RequireComponent require in typeof(T).GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(require.Type) == null) {
					var required = (Component) Activator.CreateInstance(require.Type);
					Attach(required);
					Engine.Awaken(required);
				}
			}
			Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : class {
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type) {
			foreach (var component in _components) {
				if (type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, of any access, on each component; with a value, a method
		/// taking one parameter is preferred and a method without parameters is called otherwise.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			var received = false;
			foreach (var component in _components.ToArray()) {
				var method = Engine.FindMethod(component.GetType(), methodName, value != null);
				if (method == null) continue;
				received = true;
				Engine.Invoke(method, component, method.GetParameters().Length == 1 ? new[] {value} : null);
			}
			if (!received) Debug.LogError(string.Format("SendMessage {0} has no receiver on {1}!", methodName, name));
		}

		/// <summary>
		/// Finds an active object by name, searching the whole scene.
		/// </summary>
		public static GameObject Find(string name) {
			// Only the whole name matches here, whereas Unity also reads a name containing slashes
			// as a path through the hierarchy.
			foreach (var gameObject in Engine.ActiveObjects()) {
				if (gameObject.name == name) return gameObject;
			}
			return null;
		}

		private void Attach(Component component) {
			component.gameObject = this;
			_components.Add(component);
		}

		internal void RemoveComponent(Component component) {
			var behaviour = component as MonoBehaviour;
			if (behaviour != null) Engine.Disable(behaviour);
			_components.Remove(component);
			component.IsDestroyed = true;
		}

		internal void Destroy() {
			if (IsDestroyed) return;
			SetActive(false);
			foreach (var child in transform.Children.ToArray()) child.gameObject.Destroy();
			transform.parent = null;
			Engine.Roots.Remove(this);
			IsDestroyed = true;
			foreach (var component in _components) component.IsDestroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Position and scale only: the world position is the parent's position plus the parent's
	/// world scale times the local position.
	/// </summary>
	public class Transform : Component, IEnumerable {
		private Transform _parent;
		internal readonly List<Transform> Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			// The local position and scale stay as they are, so the world position moves, whereas
			// Unity's parent setter keeps the world position.
			set {
				if (_parent != null) _parent.Children.Remove(this);
				else Engine.Roots.Remove(gameObject);
				_parent = value;
				if (_parent != null) _parent.Children.Add(this);
				else if (!gameObject.IsDestroyed) Engine.Roots.Add(gameObject);
			}
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
		}

		public IEnumerator GetEnumerator() {
			return Children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component {
		private bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				var behaviour = this as MonoBehaviour;
				if (behaviour == null || !gameObject.activeInHierarchy) return;
				if (value) Engine.Enable(behaviour);
				else Engine.Disable(behaviour);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool IsAwake;
		internal bool IsStarted;
		internal bool IsEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	/// <summary>
	/// An orthographic camera looking along z; it renders nothing.
	/// </summary>
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main {
			get {
				// Takes the first enabled camera found, whereas Unity's Camera.main only returns a
				// camera tagged MainCamera.
				foreach (var gameObject in Engine.ActiveObjects()) {
					var camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			var pixelWidth = rect.width * Screen.width;
			var pixelHeight = rect.height * Screen.height;
			var halfHeight = orthographicSize;
			var halfWidth = orthographicSize * pixelWidth / pixelHeight;
			var offset = position - transform.position;
			return new Vector3(rect.x * Screen.width + (0.5f + offset.x / (2 * halfWidth)) * pixelWidth,
				rect.y * Screen.height + (0.5f + offset.y / (2 * halfHeight)) * pixelHeight, offset.z);
		}
	}

	public class Coroutine {
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal float ResumeTime;
		internal int ResumeFrame;
		internal bool AtEndOfFrame;
	}

	public class YieldInstruction {
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float Seconds;

		public WaitForSeconds(float seconds) {
			Seconds = seconds;
		}
	}
}
