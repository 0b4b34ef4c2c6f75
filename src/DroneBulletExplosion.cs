/*
 * Plays the DroneBulletHit clip through AudioManager when the hit effect runs.
 */
using UnityEngine;

public class DroneBulletExplosion : BulletExplosion
{
	protected override void PlayExplosionSound()
	{
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.DroneBulletHit, 1.02f);
	}
}
