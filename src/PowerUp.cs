/*
 * Base pickup: touching an object tagged Player, by collision or trigger, calls OnConsumed, which
 * subclasses implement. Reset re-enables the collider, clears the consumed flag and cross-fades
 * back to Idle so the pickup can be used again.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {	
	protected Animator _anim;
	protected Collider2D _collider;
	protected bool _consumed;
	
	protected static int _IDLESTATE = Animator.StringToHash("Idle");
	protected static int _BASELAYER = 0;
	protected static int _CONSUMED = Animator.StringToHash("consumed");
	
	void Awake () {
		_anim = GetComponent<Animator>();
		_collider = GetComponent<Collider2D>();
		_consumed = false;
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag.Equals("Player"))
			OnConsumed();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals("Player"))
			OnConsumed();
	}
	
	protected virtual void OnConsumed () {}
	
	public void Reset () {
		_collider.enabled = true;
		_consumed = false;
		_anim.SetBool(_CONSUMED, _consumed);
		Animations.CrossFade(_anim, _IDLESTATE, _BASELAYER);
	}
}
