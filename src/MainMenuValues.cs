/*
 * Menu timing settings, reachable through a static instance set in Awake.
 */
using UnityEngine;

public class MainMenuValues : MonoBehaviour {
	private static MainMenuValues _instance;
	
	public float FirstAd = 30f;
	public float FadeTime = 0.5f;
	
	public static MainMenuValues Instance {
		get { return _instance; }
	}
	
	void Awake() {
		_instance = this;
	}
}
