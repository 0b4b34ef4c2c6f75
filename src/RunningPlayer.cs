/*
 * Shared runner logic: each frame handles death and desktop jump keys, and deactivates the runner
 * once it falls below y -50. Each physics step checks the ground, drives the jump velocity, feeds
 * vertical speed to the animator and keeps x from dropping behind the screen position. A held jump
 * keeps an upward speed that decays linearly, and landing refills double jumps. Lives change one
 * at a time, mirrored by the lives counter, and TakePlaceOf lets one runner replace another
 * mid-run.
 */
using UnityEngine;

public abstract class RunningPlayer : MonoBehaviour {

	public Transform GroundCheck;
	public LayerMask Terrain;
	
	public int CurrentLives;

	protected int DoubleJumpsRemaining;
	protected bool IsGrounded;
	protected bool IsJumping;
	protected bool IsJumpKeyDown;

	protected float CurrentJumpSpeed;
	
	protected Rigidbody2D _rigidBody2D;
	protected Animator _anim;
	protected float _jumpSpeedDecay;
	
	private static int _SPEEDY = Animator.StringToHash("speedY");
	private static int _GROUNDED = Animator.StringToHash("grounded");
	private static int _STARTRUNNING = Animator.StringToHash("startRunning");

	protected abstract void HandleDeath();
	protected abstract float GetJumpSpeed();
	protected abstract int GetDoubleJumps();
	
	protected virtual void Awake () {
		_rigidBody2D = GetComponent<Rigidbody2D>();
		_anim = GetComponent<Animator>();
	}
	
	protected virtual void Start() {
		IsGrounded = true;
		IsJumping = false;
		CurrentLives = InGameValues.Instance.PlayerMaxLives;
	}

	protected virtual void Update () {
		HandleDeath();
		HandleKeyboardInput();
		DeleteIfTooFarBelow();
	}

	private void DeleteIfTooFarBelow() {
		if (transform.position.y < -50)
			gameObject.SetActive(false);
	}

    private void FixedUpdate() {
		CheckGrounded();
		UpdateSpeedY();
		_anim.SetFloat(_SPEEDY, _rigidBody2D.velocity.y);
		Reposition();
	}
	
	private void Reposition() {
		if (!InGameManager.Instance.IsRunning)
			return;
		
		if (transform.position.x < InGameValues.Instance.PlayerScreenPosition)
			transform.position = new Vector2(InGameValues.Instance.PlayerScreenPosition, transform.position.y);
	}
	
	private void CheckGrounded() {
		bool wasGrounded = IsGrounded;
		// Only a change of grounded state acts; on landing it plays a step and refills double
		// jumps and jump speed.
		bool isGrounded = Physics2D.OverlapCircle(GroundCheck.position, 0.2f, Terrain);
		if (isGrounded == wasGrounded)
			return;
		
		IsGrounded = isGrounded;
		_anim.SetBool(_GROUNDED, IsGrounded);

		if (IsGrounded) {
			Step();
			
			DoubleJumpsRemaining = GetDoubleJumps();
			CurrentJumpSpeed = GetJumpSpeed();
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals("DroneBullet") || other.gameObject.tag.Equals("Mine")) {
			// Invulnerability is read from the current player, not this object, and only a Cat can
			// have it.
			bool invulnerable = InGameManager.Instance.Player is Cat && ((Cat)InGameManager.Instance.Player).Invulnerable;
			if (!invulnerable)
				LoseLife();
		}
	}
	
	
	
	private void UseDoubleJump() {
		if (DoubleJumpsRemaining > 0) {
			DoubleJumpsRemaining--;
			// A double jump restarts the decay from full jump speed.
			CurrentJumpSpeed = GetJumpSpeed();
		}
	}
	
	private void UpdateSpeedY() {
		if (!IsJumping)
			return;

		// Horizontal velocity is zeroed while jumping; for example, speed 10 with decay 20 per
		// second reaches zero after 0.5 seconds, then pushes downward if still held.
		_rigidBody2D.velocity = new Vector2(0, CurrentJumpSpeed);
		CurrentJumpSpeed -= _jumpSpeedDecay*Time.deltaTime;
	}
	
	private void HandleKeyboardInput() {
		if (!InputManager.OnDesktop())
			return;
		
		if (InGameManager.Instance.IsDead) {
			IsJumping = false;
			return;
		}
		
		bool jumpKeyDown = InputManager.JumpKeyboardDown();
		bool jumpKeyUp = InputManager.JumpKeyboardUp();
		
		// Pressing starts a jump and releasing ends it, so hold time sets the jump height.
		if (jumpKeyDown && !IsJumping) {
			SetJumping(true);
		}
		else if(jumpKeyUp && IsJumping) {
			SetJumping(false);
		}
	}
	
	protected virtual void PlayJumpSound() {}
	
	public void SetJumping(bool value) {
		if (InGameManager.Instance.IsDead) {
			IsJumping = false;
			return;
		}
		
		// While the run has not started, the first jump request starts the run instead of jumping.
		if (!InGameManager.Instance.IsRunning && value) {
			StartRunning();
		}
		else if (value) {
			if (IsGrounded) {		
				PlayJumpSound();
				IsJumping = true;
			}
			else if(!IsGrounded && !IsJumping && DoubleJumpsRemaining > 0) {
				UseDoubleJump();
				PlayJumpSound();
				IsJumping = true;
			}
			else
				IsJumping = false;
		}
		else {
			IsJumping = false;
		}
	}
	
	public void StartRunning() {
		if (!InGameManager.Instance.IsRunning) {
			InGameManager.Instance.StartRunning();
			_anim.SetTrigger(_STARTRUNNING);
		}		
	}
	
	public void RefillMissingLives() {
		// For example, with 1 of 3 lives the loop runs for i = 1 and 2, adding two lives.
		for (int i = CurrentLives; i < InGameValues.Instance.PlayerMaxLives; i++)
			GainLife();
	}
	
	public void GainLife() {
		if (CurrentLives < InGameValues.Instance.PlayerMaxLives) {
			CurrentLives++;
			InGameManager.Instance.LivesCounter.GainLife();
		}
	}
	
	public void LoseAllRemainingLives() {
		// The count is taken first because each LoseLife lowers CurrentLives.
		int remainingLives = CurrentLives;
		for (int i = 1; i <= remainingLives; i++)
			LoseLife();
	}
	
	public virtual void LoseLife() {
		if (InGameManager.Instance.IsDead)
			return;
		
		if (CurrentLives > 0) {
			CurrentLives--;
			InGameManager.Instance.LivesCounter.LoseLife();
		}

	}

	public void TakePlaceOf(RunningPlayer other) {
		DoubleJumpsRemaining = other.DoubleJumpsRemaining;
		IsGrounded = other.IsGrounded;
		IsJumping = other.IsJumping;
		IsJumpKeyDown = other.IsJumpKeyDown;
		CurrentJumpSpeed = other.CurrentJumpSpeed;
		CurrentLives = other.CurrentLives;
		
		// Position and jump state are copied before this object is activated and the other one
		// hidden.
		transform.position = other.transform.position;
		gameObject.SetActive(true);
		other.gameObject.SetActive(false);
	}
	
	public virtual void Step() {}
}
