// Stand-in for Unity's player loop: scenes by level index, prefabs, Instantiate, messages, invokes and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	/// <summary>
	/// Host side. A frame is one fixed step of 0.02 s: Starts, FixedUpdate, physics, Update, due
	/// invokes, LateUpdate, visibility, then a pending level load.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Each Step runs FixedUpdate and Update exactly once over 0.02 s of game time, whereas
		/// Unity may run several FixedUpdates or none in a frame and ties Update to the real frame
		/// rate.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static bool Building;

		private class Call {
			public MonoBehaviour Target;
			public string Method;
			public float Due;
			public float Repeat;
			public long Order;
		}

		private static readonly Dictionary<int, Action> _levels = new Dictionary<int, Action>();
		private static readonly List<Call> _calls = new List<Call>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static long _callOrder;
		private static int _pendingLevel = -1;

		public static void RegisterLevel(int index, Action builder) {
			_levels[index] = builder;
		}

		/// <summary>Drops every scene object and invoke, runs the level's builder, then wakes what it built.</summary>
		public static void LoadLevel(int index) {
			Objects.Clear();
			_calls.Clear();
			Physics2D.Clear();
			_pendingLevel = -1;
			Building = true;
			try {
				_levels[index]();
			}
			finally {
				Building = false;
			}
			Application.loadedLevel = index;
			for (int i = 0; i < Objects.Count; i++) {
				GameObject go = Objects[i];
				if (!go.activeInHierarchy) continue;
				go.Seen = false;
				foreach (MonoBehaviour b in Behaviours(go)) Wake(b);
			}
		}

		internal static void RequestLevel(int index) {
			_pendingLevel = index;
		}

		/// <summary>Host side: the object and its children become assets that only Instantiate copies.</summary>
		public static void MarkPrefab(GameObject go) {
			go.IsPrefab = true;
			Objects.Remove(go);
			foreach (Transform child in go.transform.Children) MarkPrefab(child.gameObject);
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step() {
			Time.Advance();
			for (int i = 0; i < Objects.Count; i++) {
				GameObject go = Objects[i];
				foreach (MonoBehaviour b in Behaviours(go)) {
					if (go.activeInHierarchy && b.Awoken && b.enabled && !b.Started) {
						b.Started = true;
						Send(b, "Start");
					}
				}
			}
			SendToStarted("FixedUpdate");
			Physics2D.Step();
			SendToStarted("Update");
			RunDueCalls();
			SendToStarted("LateUpdate");
			Camera.UpdateVisibility();
			Input.EndFrame();
			if (_pendingLevel >= 0) LoadLevel(_pendingLevel);
		}

		private static void SendToStarted(string message) {
			for (int i = 0; i < Objects.Count; i++) {
				GameObject go = Objects[i];
				foreach (MonoBehaviour b in Behaviours(go))
					if (go.activeInHierarchy && b.Started && b.enabled) Send(b, message);
			}
		}

		internal static MonoBehaviour[] Behaviours(GameObject go) {
			return go.Components.OfType<MonoBehaviour>().ToArray();
		}

		internal static void SendToAll(GameObject go, string message, object argument) {
			foreach (MonoBehaviour b in Behaviours(go)) Send(b, message, argument);
		}

		internal static void Wake(MonoBehaviour b) {
			if (b == null) return;
			if (!b.Awoken) {
				b.Awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void Enable(GameObject go) {
			if (!go.activeInHierarchy) return;
			go.Seen = false;
			foreach (MonoBehaviour b in Behaviours(go)) Wake(b);
			foreach (Transform child in go.transform.Children.ToArray()) Enable(child.gameObject);
		}

		internal static void Disable(GameObject go) {
			foreach (MonoBehaviour b in Behaviours(go))
				if (b.Awoken && b.enabled) Send(b, "OnDisable");
			foreach (Transform child in go.transform.Children.ToArray())
				if (child.gameObject.activeSelf) Disable(child.gameObject);
		}

		/// <summary>Calls the named method, found on the runtime type or a base type whatever its access.</summary>
		internal static void Send(MonoBehaviour target, string name, object argument = null) {
			MethodInfo method = Find(target.GetType(), name, argument == null ? 0 : 1);
			if (method == null) return;
			try {
				method.Invoke(target, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e) {
				// An exception thrown by a message propagates up through Step to the caller,
				// whereas Unity logs it and carries on with the next behaviour.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static MethodInfo Find(Type type, string name, int parameters) {
			if (_methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			_methods[(type, name)] = found;
			return found;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) {
			_calls.Add(new Call { Target = target, Method = method, Due = Time.time + time, Repeat = repeat, Order = _callOrder++ });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method) {
			_calls.RemoveAll(c => c.Target == target && (method == null || c.Method == method));
		}

		private static void RunDueCalls() {
			while (true) {
				Call next = null;
				foreach (Call c in _calls)
					if (c.Due <= Time.time && (next == null || c.Due < next.Due || (c.Due == next.Due && c.Order < next.Order)))
						next = c;
				if (next == null) return;
				if (next.Repeat > 0) next.Due += next.Repeat;
				else _calls.Remove(next);
				Send(next.Target, next.Method);
			}
		}

		/// <summary>
		/// Copies the object and its children. Behaviours get the original's public fields, the
		/// engine's components their settings; references into the copy point at the copy.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Building) Enable(copy);
			return (Object)map[original];
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.ActiveSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.Components) {
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = copy.Attach(clone);
			}
			Transform t = copy.transform;
			t.parent = parent;
			t.LocalPosition = source.transform.LocalPosition;
			t.LocalRotation = source.transform.LocalRotation;
			foreach (Transform child in source.transform.Children) CopyHierarchy(child.gameObject, t, map);
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public fields of the game's components are copied, whereas Unity copies
					// the serialized ones, which include private fields marked SerializeField and
					// exclude those marked NonSerialized.
					bool setting = engineType ? (f.FieldType.IsValueType || f.FieldType == typeof(string)) : f.IsPublic;
					if (setting) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<object, object> map) {
			if (value is Array array) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
		}
	}
}
