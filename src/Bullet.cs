using UnityEngine;

//Bullet para qualquer arma de fogo
public class Bullet : MonoBehaviour
{
	public Gun Parent;
	public string[] CollidesWith;

	//Referência para a QAA da bullet
	private Rigidbody2D _rigidBody2D;

	protected virtual void Awake()
	{
		_rigidBody2D = GetComponent<Rigidbody2D>();
	}

	//Tiro atinge um colisor
	//Tiro precisa dizer a arma que o gerou do impacto
	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		// Disabled on any trigger, returning it to the pool before the impact effect shows.
		gameObject.SetActive(false);
		Parent.ShowExplosion(transform.position);
	}
	
	private void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}
	
	//Simples impulso
	public void Fire(Vector2 direction, float shootingForce)
	{
		// Velocity is cleared first, so a reused bullet keeps no motion from its last flight.
		_rigidBody2D.velocity = Vector2.zero;
		_rigidBody2D.AddForce(direction*shootingForce);
	}
}
