/*
 * Player gun whose pool size, fire frequency and shooting force come from the Cat entries of
 * InGameValues. Each shot plays CatBulletFire.
 */
using UnityEngine;

public class CatGun : PlayerGun
{
	protected override int GetTotalBullets()
	{
		return InGameValues.Instance.CatGunTotalBullets;
	}

	protected override void OnBulletFired()
	{
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatBulletFire, 1.02f);
	}

	protected override float GetFireFrequency()
	{
		return InGameValues.Instance.CatGunFireFrequency;
	}

	protected override float GetBulletShootingForce()
	{
		return InGameValues.Instance.CatBulletShootingForce;
	}
}
