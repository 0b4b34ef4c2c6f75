/*
 * Base for enemies with health. Triggers tagged CatBullet or MechaBullet subtract damage, and
 * ScreenWiper kills outright. Subclasses extend OnDeath.
 */
using UnityEngine;

public class KillableEnemy : MonoBehaviour
{
	protected float _currentHealthPoints;
	protected bool _wasted;

	protected Animator _anim;
	protected Collider2D _collider;

	protected int _WASTED = Animator.StringToHash("wasted");

	protected virtual void Awake()
	{
		_anim = GetComponent<Animator>();
		_collider = GetComponent<Collider2D>();
		// Calls the virtual getter, so each subclass starts with its own maximum.
		_currentHealthPoints = GetMaxHealthPoints();
		_wasted = false;
	}

	protected virtual float GetMaxHealthPoints()
	{
		return 0f;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag.Equals("CatBullet"))
		{
			TakeDamage(InGameValues.Instance.CatBulletDamage);
		}
		else if (other.gameObject.tag.Equals("MechaBullet"))
		{
			TakeDamage(InGameValues.Instance.MechaBulletDamage);
		}
		else if (other.gameObject.tag.Equals("ScreenWiper"))
		{
			OnDeath();
		}
	}

	protected virtual void OnDeath()
	{
		_wasted = true;
	}

	public virtual void TakeDamage(float damage)
	{
		_currentHealthPoints -= damage;
		// The check uses <= 0, so 10 damage against 10 health lands on exactly 0 and still
		// triggers OnDeath.
		if (_currentHealthPoints <= 0) OnDeath();
	}
}
