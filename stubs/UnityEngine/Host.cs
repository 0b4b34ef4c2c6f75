// Stand-in for Unity's camera, screen, application, input, time, log and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		private float HalfHeight(float depth) {
			return depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
		}

		/// <summary>For a camera looking down +z; its rotation is ignored.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen) {
			float halfHeight = HalfHeight(screen.z);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x / Screen.width * 2 - 1) * halfWidth, p.y + (screen.y / Screen.height * 2 - 1) * halfHeight, p.z + screen.z);
		}

		/// <summary>Objects with a renderer hear when their position enters or leaves the first camera's view at z = 0.</summary>
		internal static void UpdateVisibility() {
			Camera camera = Object.FindObjectsOfType<Camera>().FirstOrDefault();
			if (camera == null) return;
			Vector3 p = camera.transform.position;
			float halfHeight = camera.HalfHeight(Math.Abs(p.z));
			float halfWidth = halfHeight * Screen.width / Screen.height;
			foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>()) {
				GameObject go = renderer.gameObject;
				Vector3 o = go.transform.position;
				bool inside = Math.Abs(o.x - p.x) <= halfWidth && Math.Abs(o.y - p.y) <= halfHeight;
				if (inside == go.Seen) continue;
				go.Seen = inside;
				Engine.SendToAll(go, inside ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}

	public class Renderer : Component {}

	public class SpriteRenderer : Renderer {}

	public static class Screen {
		/// <summary>
		/// Screen size is a pair of writable fields fixed at 1280 by 720 here; in Unity width and
		/// height are read-only properties giving the real display size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform {
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
	}

	public static class Application {
		/// <summary>
		/// The platform is a writable field that starts as WindowsPlayer whatever machine runs it;
		/// Unity's Application.platform is read-only and reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(int index) {
			Engine.RequestLevel(index);
		}

		public static void OpenURL(string url) {
			// Only prints the address; Unity's OpenURL hands it to the system to open.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public enum KeyCode {
		Space,
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
		private static bool _mouse;
		private static readonly List<Touch> _touches = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return _touches.Count; } }

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && _mouse; }
		public static Touch GetTouch(int index) { return _touches[index]; }

		/// <summary>Host side: a key's down or up edge lasts until the end of the next frame.</summary>
		public static void PressKey(KeyCode key) { _down.Add(key); }
		public static void ReleaseKey(KeyCode key) { _up.Add(key); }

		public static void PressMouse(float x, float y) {
			_mouse = true;
			mousePosition = new Vector3(x, y, 0);
		}

		public static void ReleaseMouse() { _mouse = false; }

		public static void PressTouch(float x, float y) { _touches.Add(new Touch { position = new Vector2(x, y) }); }
		public static void ReleaseTouches() { _touches.Clear(); }

		internal static void EndFrame() {
			_down.Clear();
			_up.Clear();
		}
	}

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float timeScale = 1;

		internal static void Advance() {
			time += deltaTime;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		public static bool HasKey(string key) { return _floats.ContainsKey(key); }
		public static float GetFloat(string key) { return _floats.TryGetValue(key, out float value) ? value : 0; }
		public static void SetFloat(string key, float value) { _floats[key] = value; }
		public static void DeleteKey(string key) { _floats.Remove(key); }
	}
}
