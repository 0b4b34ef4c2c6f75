/*
 * Pickup that grants one life once, disables its collider, marks the animator consumed and plays a
 * sound.
 */
using UnityEngine;

public class ExtraLife : PowerUp {
	protected override void OnConsumed () {
		if (_consumed)
			return;
		
		InGameManager.Instance.Player.GainLife();
		_collider.enabled = false;
		_consumed = true;
		_anim.SetBool(_CONSUMED, _consumed);
		
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.PickupLife, 1.1f);
	}
}
