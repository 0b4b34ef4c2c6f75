/*
 * A boss gun turns to face the player every frame and fires one pooled bullet along its forward
 * axis, with the big-bullet sound.
 */
using UnityEngine;

//Grande parte da classe é análogo ao original do player
public class BossBigGun : Gun
{
	private void LateUpdate()
	{
		// LookAt turns local +z toward the player, and FireBullet uses that axis as its direction.
		transform.LookAt(InGameManager.Instance.Player.transform, Vector3.up);
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override int GetTotalBullets()
	{
		return InGameValues.Instance.BossBigGunTotalBullets;
	}

	public override void FireBullet()
	{
		Bullet bullet = _bulletsPool.ActivateObject() as Bullet;
		bullet.transform.position = BulletsOrigin.position;
		bullet.transform.rotation = Quaternion.identity;
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.BossBigBulletFire, 1.02f);
		// Only the x and y of forward are kept, to give a 2D direction.
		bullet.Fire(new Vector2(transform.forward.x, transform.forward.y), InGameValues.Instance.BossBulletShootingForce);
	}
}
