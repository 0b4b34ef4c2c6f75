/*
 * Pickup that calls EnterMecha at its own position once, then disables its collider.
 */
using UnityEngine;

public class MechaSuit : PowerUp {
	protected override void OnConsumed () {
		if (_consumed)
			return;
		
		InGameManager.Instance.EnterMecha(transform.position);
		_collider.enabled = false;
		_consumed = true;
		_anim.SetBool(_CONSUMED, _consumed);
	}
}
