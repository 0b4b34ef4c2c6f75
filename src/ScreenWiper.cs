/*
 * Expanding wipe: WipeScreen enables the collider at the origin and triggers the expand animation.
 * FinishWipeScreen, invoked by name after WipeAnimationDuration seconds, disables the collider
 * again.
 */
using UnityEngine;

public class ScreenWiper : MonoBehaviour {
	public float WipeAnimationDuration;
	
	private Animator _anim;
	private Collider2D _collider;
	
	private static int _EXPAND = Animator.StringToHash("expand");
	
	void Start () {
		_anim = GetComponent<Animator>();
		_collider = GetComponent<Collider2D>();
		_collider.enabled = false;
	}
	
	void FinishWipeScreen () {
		_collider.enabled = false;
	}
	
	public void WipeScreen(Vector3 origin) {
		_collider.enabled = true;
		transform.position = origin;
		_anim.SetTrigger(_EXPAND);
		Invoke("FinishWipeScreen", WipeAnimationDuration);
	}
}
