using UnityEngine;

//Tiro atingindo inimigo / obstáculo
public class BulletExplosion : MonoBehaviour
{
	//Tempo da animação de ser atingido (para tiros importantes, não podemos deixar de ter esse tipo de feedback visual)
	public float ExplosionAnimationDuration;

	private static int _EXPLODE = Animator.StringToHash("explode");
	
	private bool _isExploding;
	private Rigidbody2D _rigidBody2D;
	private Animator _anim;

	protected virtual void Awake()
	{
		_rigidBody2D = GetComponent<Rigidbody2D>();
		_anim = GetComponent<Animator>();
	}

	//Reset deste GameObject
	private void FinishExploding()
	{
		gameObject.SetActive(false);
	}

	protected virtual void PlayExplosionSound()
	{}

	//Leva em conta a velocidade (devido ao scrolling) para levar a explosão junto
	//invoca a animação e seta o autodestrutivo da explosão em si
	public void Explode(Vector3 position)
	{
		_rigidBody2D.position = position;
		// Moves at the scroll speed so the effect stays attached to the scrolling scene.
		_rigidBody2D.velocity = new Vector2(InGameManager.Instance.CurrentSpeed * -1, 0);
		gameObject.SetActive(true);
		_anim.SetTrigger(_EXPLODE);
		PlayExplosionSound();
		// ExplosionAnimationDuration should match the animation length, since the object is
		// disabled after it.
		Invoke("FinishExploding", ExplosionAnimationDuration);
	}
}
