/*
 * The boss enemy moves between its floor spots, fires one of two guns that it alternates, groans
 * on a timer, and on death sinks before handing itself back to BossSpawner. Spawn resets its state
 * and starts four timers. Shoot reschedules itself with _currentFirePeriod. Relocate, Groan and
 * Switcheroo repeat at fixed periods from InGameValues. Explode cancels all of these timers and
 * schedules FinishExploding, which reports the kill so the spawner can hide the boss and schedule
 * the next one.
 */
using UnityEngine;

public class Boss : RelocatingEnemy
{
	public BossBigGun BigGun;
	public BossSmallGun SmallGun;
	public float DeathAnimationDuration;

	private static int _SHOOT = Animator.StringToHash("shoot");
	private static int _GROAN = Animator.StringToHash("groan");

	private Gun _currentGun;
	private float _currentFirePeriod;

	//Configura a morte do boss. Dessa vez, ele não é do tipo Explodable, por isso um método similar ao FinishExplosion é aplicado aqui
	protected override void Explode()
	{
		base.Explode();

		// Stops the Shoot, Relocate, Groan and Switcheroo timers and any pending FinishRelocating,
		// so the dying boss neither fires nor moves on its own.
		CancelInvoke();
		_isExploding = true;
		// Keeps the horizontal velocity and sets a downward vertical speed, so the boss sinks
		// during the BossDyingTime.
		_rigidBody2D.velocity = new Vector2 (_rigidBody2D.velocity.x, InGameValues.Instance.BossMovementSpeed*-1);
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.BossDeath, 1.01f);
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.BossExploding, 1.01f);
		// Scheduled after CancelInvoke so that this timer is the one left running.
		Invoke("FinishExploding", InGameValues.Instance.BossDyingTime);
	}

	private void FinishExploding()
	{
		_isExploding = false;
		_isMoving = false;
		CancelInvoke();
		InGameManager.Instance.BossSpawner.OnBossKilled(this);
	}

	//Boss dispara inconstantemente..em um teimoso temporizador fora do Update, logo..chamados fora do tempo não causam tiros
	private void Shoot()
	{
		// Rescheduling comes before the guard, so a skipped shot keeps the loop alive. The delay
		// is read on each call, so a gun switch changes the next interval: a frequency of 2 gives
		// 0.5s.
		Invoke("Shoot", _currentFirePeriod);

		if (!_allowedToShoot || _isExploding || !InGameManager.Instance.Player.gameObject.activeSelf) return;

		_currentGun.FireBullet();
		_anim.SetTrigger(_SHOOT);
	}

	protected override float GetShakeIntensity()
	{
		return InGameValues.Instance.BossShakeIntensity;
	}

	protected override float GetShakeDecay()
	{
		return InGameValues.Instance.BossShakeDecay;
	}

	protected override float GetMaxHealthPoints()
	{
		return InGameValues.Instance.BossMaxHealth;
	}

	protected override int GetWorthInPoints()
	{
		return InGameValues.Instance.BossPoints;
	}

	private void Groan()
	{
		if (_isExploding || !InGameManager.Instance.Player.gameObject.activeSelf) return;

		_anim.SetTrigger(_GROAN);
		AudioManager.Instance.PlayBossGroan();
	}

	private void Switcheroo()
	{
		if (_isExploding || !InGameManager.Instance.Player.gameObject.activeSelf) return;

		if (_currentGun is BossSmallGun) 
		{
			_currentGun = BigGun;
			// Period is the inverse of frequency: a frequency of 4 gives one shot every 0.25s.
			_currentFirePeriod = 1f / InGameValues.Instance.BossBigGunFireFrequency;
		}
		else 
		{
			_currentGun = SmallGun;
			_currentFirePeriod = 1f / InGameValues.Instance.BossSmallGunFireFrequency;
		}
	}

	//Qual é o chão do boss?
	protected override Transform[] GetPositioningSpots()
	{
		return InGameManager.Instance.BossSpawner.PositioningSpots;
	}

	//Reset do boss
	public void Spawn()
	{
		_wasted = false;
		_collider.enabled = true;
		// Stays false until RelocatingEnemy.OnBecameVisible turns it on, so the boss does not
		// shoot from off screen.
		_allowedToShoot = false;
		_anim.SetBool(_WASTED, _wasted);
		_currentHealthPoints = GetMaxHealthPoints();
		_isExploding = false;
		// With -1, the first Relocate computes (-1+1) % n = 0 and heads to spot 0.
		CurrentSpotId = -1;
		_currentGun = SmallGun;

		// Clears any old timers on a reused instance before the five new timers are started.
		CancelInvoke();
		Invoke("Shoot", 0.01f);
		InvokeRepeating("Relocate", 0.01f, InGameValues.Instance.BossRelocatePeriod);
		InvokeRepeating("Groan", 0.01f, InGameValues.Instance.BossGroanPeriod);
		InvokeRepeating("Switcheroo", 0.01f, InGameValues.Instance.BossSwitchWeaponPeriod);
	}

	//Receber dano e atualizar a "HUD" inimiga
	public override void TakeDamage(float damage)
	{
		base.TakeDamage(damage);
		// Runs after base.TakeDamage, which may already have started the death. A boss with 30 of
		// 120 health shows a bar at 0.25.
		InGameManager.Instance.BossSpawner.BossCurrentHealth.fillAmount = _currentHealthPoints / InGameValues.Instance.BossMaxHealth;
	}
}
