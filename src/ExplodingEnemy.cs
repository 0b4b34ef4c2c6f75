using UnityEngine;

//Qualquer inimigo que exploda ao morrer pode herdar desta classe
public class ExplodingEnemy : KillableEnemy
{
	public Explosion Explosion;

	protected static int _EXPLODE = Animator.StringToHash("explode");

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnDeath()
	{
		base.OnDeath();

		// Points are added before Explode, which subclasses override with their own death
		// handling.
		InGameManager.Instance.ScoreManager.AddPoints(GetWorthInPoints());
		Explode();
	}

	//Quantos pontos vale este inimigo
	protected virtual int GetWorthInPoints()
	{
		return 0;
	}

	//Efeitos para a morte deste inimigo
	protected virtual void Explode()
	{
		// Disabling the collider stops further hits during the death animation.
		_collider.enabled = false;
		_anim.SetTrigger(_EXPLODE);
		_anim.SetBool(_WASTED, _wasted);
		if (Explosion != null)
		{
			Explosion.Explode(null);
		}
		InGameManager.Instance.Camera.StartShaking(GetShakeIntensity(), GetShakeDecay());
	}

	protected virtual float GetShakeIntensity()
	{
		return 0f;
	}

	protected virtual float GetShakeDecay()
	{
		return 0f;
	}
}
