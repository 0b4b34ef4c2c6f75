// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only null is false here; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>The active scene objects' components of type T, in creation order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.Components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> Components = new List<Component>();
		internal bool IsPrefab;
		internal bool Seen;
		internal bool ActiveSelf = true;

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool withTransform) {
			this.name = name;
			if (withTransform) Attach(new Transform());
			Engine.Objects.Add(this);
		}

		public Transform transform { get { return (Transform)Components[0]; } }
		public bool activeSelf { get { return ActiveSelf; } }

		public bool activeInHierarchy {
			get { return ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (ActiveSelf == value) return;
			bool was = activeInHierarchy;
			ActiveSelf = value;
			if (IsPrefab || Engine.Building) return;
			if (!was && activeInHierarchy) Engine.Enable(this);
			else if (was && !activeInHierarchy) Engine.Disable(this);
		}

		public T GetComponent<T>() {
			foreach (Component c in Components)
				if (c is T t) return t;
			return default(T);
		}

		/// <summary>Host side: adds a component; a behaviour added to a live, active object wakes at once.</summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = Attach(new T());
			if (!IsPrefab && !Engine.Building && activeInHierarchy) Engine.Wake(component as MonoBehaviour);
			return component;
		}

		internal T Attach<T>(T component) where T : Component {
			component.gameObject = this;
			Components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal bool Awoken;
		internal bool Started;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: switching it calls no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.AddInvoke(this, methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvokes(this, methodName);
		}
	}

	/// <summary>
	/// Position and rotation, kept relative to the parent. No scale.
	/// </summary>
	public class Transform : Component {
		internal Vector3 LocalPosition;
		internal Quaternion LocalRotation = Quaternion.identity;
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;

		public Vector3 position {
			get { return _parent == null ? LocalPosition : _parent.position + _parent.rotation * LocalPosition; }
			set { LocalPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? LocalRotation : _parent.rotation * LocalRotation; }
			set { LocalRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (_parent != null) _parent.Children.Remove(this);
				_parent = value;
				if (_parent != null) _parent.Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target, Vector3 worldUp) {
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}
}
