using UnityEngine;

//Todo monstro que fica a movimentar-se na screen é descendente desta classe (atualmente, Drone..Boss)
public abstract class RelocatingEnemy : ExplodingEnemy
{
	public int CurrentSpotId;//Posição em que esta nave foi teleportada numa chamada de Relocate

	protected Rigidbody2D _rigidBody2D;

	private Transform _nextPosition;//Qual a próxima posição da nave após "Relocate" ser chamado
	protected bool _isMoving;
	protected bool _isExploding;//Se estes inimigos morrem, ele "explode"...porém suas animações demoram um pouquinho
	protected bool _allowedToShoot;

	//Dependendo do tipo do inimigo, uma posição com posições para ele em específico (coordenadas dos chãos dele)
	protected abstract Transform[] GetPositioningSpots();

	private static int _SPEEDX = Animator.StringToHash("speedX");
	private static int _SPEEDY = Animator.StringToHash("speedY");
	private static int _MOVING = Animator.StringToHash("moving");

	protected override void Awake()
	{
		base.Awake();

		CurrentSpotId = 0;
		_isMoving = false;
		_collider = GetComponent<Collider2D>();
		_anim = GetComponent<Animator>();
		_rigidBody2D = GetComponent<Rigidbody2D>();
		_allowedToShoot = false;
	}

	//Ida para um novo chão (conceito fique a vontade para criar o seu movement pattern)
	protected void Relocate()
	{
		// One move at a time; a call during a move or death is dropped.
		if (_isExploding || _isMoving || InGameManager.Instance.IsDead) return;

		_isMoving = true;
		// Cycles through spots: with 3 spots, 2 goes back to 0.
		CurrentSpotId = (CurrentSpotId + 1)%GetPositioningSpots().Length;//Algoritmo para evitar incrementarmos a lista caso ela esteja acabando #OutOfBounds
		_isMoving = true;
		_anim.SetBool(_MOVING, _isMoving);

		//Aqui: tempo de teleporte horizontal 
		Vector3 oldPosition = transform.position;
		Vector3 newPosition = GetPositioningSpots()[CurrentSpotId].position;
		Vector3 distance = newPosition - oldPosition;
		// Travel time is distance over speed, e.g. 6 units at 3 per second stops after 2 seconds;
		// boss and drones share DroneMovementSpeed.
		float timeToTeleport = distance.magnitude / InGameValues.Instance.DroneMovementSpeed;//Calcular quanto tempo leva para chegar "LÁ"
		distance.Normalize();

		_rigidBody2D.velocity = distance * InGameValues.Instance.DroneMovementSpeed;

		_anim.SetFloat(_SPEEDX, _rigidBody2D.velocity.x);
		_anim.SetFloat(_SPEEDY, _rigidBody2D.velocity.y);

		Invoke("FinishRelocating", timeToTeleport);//Parar de teleportar-se quando chegar no destino..sem custos
	}

	protected void FinishRelocating()
	{
		_isMoving = false;
		_anim.SetBool(_MOVING, _isMoving);
		_rigidBody2D.velocity = Vector3.zero;
	}

	/// <summary>
	/// Enemies only start shooting after first being seen on screen.
	/// </summary>
	protected void OnBecameVisible()
	{
		_allowedToShoot = true;
	}
}
