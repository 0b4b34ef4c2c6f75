// Stand-in for Unity's Animator, AudioSource, CanvasGroup and UI Text and Image: they hold state, nothing plays.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
		private readonly Dictionary<int, float> _values = new Dictionary<int, float>();

		/// <summary>Host side: the name of the last trigger set.</summary>
		public string lastTrigger { get; private set; }

		public static int StringToHash(string name) {
			int hash = 17;
			// Unity hashes names another way, so these ids differ from Unity's.
			foreach (char c in name) hash = hash * 31 + c;
			_names[hash] = name;
			return hash;
		}

		public void SetTrigger(int id) { lastTrigger = _names[id]; }
		public void SetBool(int id, bool value) { _values[id] = value ? 1 : 0; }
		public void SetFloat(int id, float value) { _values[id] = value; }
		/// <summary>
		/// Does nothing here; Unity's CrossFade blends the animator into the given state.
		/// </summary>
		public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) {}

		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public float GetFloat(string name) { return _values.TryGetValue(StringToHash(name), out float value) ? value : 0; }
	}

	public class AudioSource : Behaviour {
		public float time;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
	}
}
