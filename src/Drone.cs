using UnityEngine;

//Inimigo
public class Drone : RelocatingEnemy
{
	public DroneGun Gun;
	public float DeathAnimationDuration;

	private static int _SHOOT = Animator.StringToHash("shoot");

	//Configura a morte do drone. Dessa vez, ele não é do tipo Explodable, por isso um método similar ao FinishExplosion é aplicado aqui
	protected override void Explode()
	{
		base.Explode();

		// Cancels the Shoot and Relocate loops so a dying drone neither fires nor moves.
		CancelInvoke();
		_isExploding = true;
		Invoke("FinishExploding", DeathAnimationDuration);
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.DroneExplosion, 1.01f);
	}

	private void FinishExploding()
	{
		_isExploding = false;
		_isMoving = false;
		// The spawner deactivates it and frees its slot.
		InGameManager.Instance.DroneSpawner.OnDroneKilled(this);
	}

	//Drone dispara inconstantemente..em um teimoso temporizador fora do Update, logo..chamados fora do tempo não causam tiros
	private void Shoot()
	{
		if (!_allowedToShoot || _isExploding || !InGameManager.Instance.Player.gameObject.activeSelf) return;

		Gun.FireBullet();
		_anim.SetTrigger(_SHOOT);
	}

	protected override float GetShakeIntensity()
	{
		return InGameValues.Instance.DroneShakeIntensity;
	}

	protected override float GetShakeDecay()
	{
		return InGameValues.Instance.DroneShakeDecay;
	}

	protected override float GetMaxHealthPoints()
	{
		return InGameValues.Instance.DroneMaxHealth;
	}

	protected override int GetWorthInPoints()
	{
		return InGameValues.Instance.DronePoints;
	}

	protected override Transform[] GetPositioningSpots()
	{
		return InGameManager.Instance.DroneSpawner.PositioningSpots;
	}

	//Reset do drone
	public void Spawn()
	{
		_wasted = false;
		_collider.enabled = true;
		_allowedToShoot = false;
		_anim.SetBool(_WASTED, _wasted);
		_currentHealthPoints = GetMaxHealthPoints();
		_isExploding = false;
		CurrentSpotId = -1;

		CancelInvoke();
		// Fire period is the inverse of frequency: 2 shots per second gives a 0.5 second interval.
		InvokeRepeating("Shoot", 0.01f, 1f / InGameValues.Instance.DroneGunFireFrequency);
		InvokeRepeating("Relocate", 0.01f, InGameValues.Instance.DroneRelocatePeriod);
	}
}
