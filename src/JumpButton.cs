using UnityEngine;

public class JumpButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The on-screen jump button exists only on touch platforms. Desktop jumps with the Space
		// key.
		if (!InputManager.OnMobile()) {
			gameObject.SetActive(false);
		}
	}
}
