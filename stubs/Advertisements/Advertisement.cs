// Stand-in for the Unity Ads SDK: initialising precaches one ad, showing it prints a line.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		private static bool _initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string gameId, bool testMode) {
			_initialized = true;
		}

		public static bool isReady() {
			return _initialized;
		}

		public static void Show() {
			Console.WriteLine("Advertisement: interstitial shown");
		}
	}
}
