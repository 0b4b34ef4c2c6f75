/*
 * A drone gun turns to face the player every frame. It fires one pooled bullet along its forward
 * axis with DroneBulletShootingForce and plays the drone firing sound.
 */
using UnityEngine;

public class DroneGun : Gun 
{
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
		return InGameValues.Instance.DroneGunTotalBullets;
	}

	public override void FireBullet()
	{
		Bullet bullet = _bulletsPool.ActivateObject() as Bullet;
		bullet.transform.position = BulletsOrigin.position;
		bullet.transform.rotation = Quaternion.identity;
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.DroneBulletFire, 1.02f);
		// Only the x and y of forward are kept, to give a 2D direction.
		bullet.Fire(new Vector2(transform.forward.x, transform.forward.y), InGameValues.Instance.DroneBulletShootingForce);
	}
}
