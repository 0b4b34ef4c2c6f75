/*
 * Plays the mecha bullet impact sound with pitch varied between 1 and 1.02.
 */
using UnityEngine;

public class MechaBulletExplosion : BulletExplosion {
	
	protected override void PlayExplosionSound() {
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaBulletHit, 1.02f);
	}	
}
