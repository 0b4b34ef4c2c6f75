/*
 * Plays the CatBulletHit clip through AudioManager when the hit effect runs.
 */
using UnityEngine;

public class CatBulletExplosion : BulletExplosion
{
	protected override void PlayExplosionSound()
	{
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatBulletHit, 1.02f);
	}
}
