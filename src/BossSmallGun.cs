/*
 * A boss gun fires a spread: one pooled bullet from BulletsOrigin and one from each additional
 * origin. Each bullet travels along its own origin's forward axis.
 */
using UnityEngine;

public class BossSmallGun : Gun
{
	public Transform[] AdditionalBulletOrigins;

	private void LateUpdate()
	{
		transform.LookAt(InGameManager.Instance.Player.transform, Vector3.up);
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override int GetTotalBullets()
	{
		return InGameValues.Instance.BossSmallGunTotalBullets;
	}

	private void FireIndividualBullet(Transform origin)
	{
		Bullet bullet = _bulletsPool.ActivateObject() as Bullet;
		bullet.transform.position = origin.position;
		bullet.transform.rotation = Quaternion.identity;
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.DroneBulletFire, 1.02f);
		// Uses the origin's own forward axis, so each bullet's direction comes from the rotation
		// of its origin transform.
		bullet.Fire(new Vector2(origin.forward.x, origin.forward.y), InGameValues.Instance.BossBulletShootingForce);
	}

	public override void FireBullet()
	{
		FireIndividualBullet(BulletsOrigin);
		// With two additional origins, one FireBullet takes three bullets from the pool.
		for (int i = 0; i<AdditionalBulletOrigins.Length; i++)
		{
			FireIndividualBullet(AdditionalBulletOrigins[i]);
		}
	}
}
