/*
 * Mecha weapon: it reads pool size, fire rate and force from InGameValues. Each shot plays a
 * sound, triggers the shoot animation and shakes the camera.
 */
using UnityEngine;

public class MechaGun : PlayerGun {
	
	protected override void OnBulletFired() {
		// On the first shot, replaces the Animator taken in Start with the current player's and
		// keeps it from then on.
		if (!_animInitialized) {
			_anim = InGameManager.Instance.Player.GetComponent<Animator>();
			_animInitialized = true;
		}
		
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaBulletFire, 1.5f);
		_anim.SetTrigger(_SHOOT);
		
		InGameManager.Instance.Camera.StartShaking(InGameValues.Instance.MechaBulletShakeIntensity, InGameValues.Instance.MechaBulletShakeDecay);
	}
	
	private bool _animInitialized = false;
	private static int _SHOOT = Animator.StringToHash("shoot");
	
	protected override int GetTotalBullets() {
		return InGameValues.Instance.MechaGunTotalBullets;
	}
	
	protected override float GetFireFrequency() {
		return InGameValues.Instance.MechaGunFireFrequency;
	}
	
	protected override float GetBulletShootingForce() {
		return InGameValues.Instance.MechaBulletShootingForce;
	}
}
