using UnityEngine;

//Inimigo mais simples
public class Mine : ExplodingEnemy
{
	//Mesmo código que é encontrado em todos os inimigos spawnáveis que possuem animações
	private static int _IDLESTATE = Animator.StringToHash("Idle");
	private static int _BASELAYER = 0;//Controlador do topo da hierarquia

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag.Equals("Player"))
		{
			// Only an invulnerable Cat avoids losing a life; the mine explodes either way.
			bool invulnerableCat = (InGameManager.Instance.Player is Cat && ((Cat)InGameManager.Instance.Player).Invulnerable);
			if (!invulnerableCat) InGameManager.Instance.Player.LoseLife();
			OnDeath();
		}
	}

	//Som personalizado ao explodir (mind the gap!)
	protected override void Explode()
	{
		base.Explode();
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MineExplosion, 1.02f);
	}

	//Intensidade dos puxões da câmera
	protected override float GetShakeIntensity()
	{
		return InGameValues.Instance.MineShakeIntensity;
	}

	//Quão rápido a câmera voltará à posição original
	protected override float GetShakeDecay()
	{
		return InGameValues.Instance.MineShakeDecay;
	}

	//Vida máxima da mina
	protected override float GetMaxHealthPoints()
	{
		return InGameValues.Instance.MineMaxHealth;
	}

	//Pontos recebidos pelo player
	protected override int GetWorthInPoints()
	{
		return InGameValues.Instance.MinePoints;
	}

	//Reset desta mina, para evitar instanciar novas
	public void Reset()
	{
		_collider.enabled = true;
		_wasted = false;
		_currentHealthPoints = GetMaxHealthPoints();
		_anim.SetBool(_WASTED, _wasted);
		// Forces the idle state, otherwise a reused mine could keep showing its exploded frame.
		Animations.CrossFade(_anim, _IDLESTATE, _BASELAYER);//Garante que mina reapareça de forma integra (sem fraturas)
	}
}
