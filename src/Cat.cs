/*
 * Cat player: it sets its jump tuning from shared values and gives timed invulnerability after
 * each hit that leaves lives. On losing its last life it frees its rotation and starts the death
 * animation. Hurt, jump, step and death sounds play with random pitch.
 */
using UnityEngine;

public class Cat : RunningPlayer {
	public bool Invulnerable;

	private static int _EXIT = Animator.StringToHash("exit");
	private static int _INVULNERABLE = Animator.StringToHash("invulnerable");
	
	protected override void Start() {
		base.Start();
		
		DoubleJumpsRemaining = InGameValues.Instance.CatDoubleJumps;
		CurrentJumpSpeed = InGameValues.Instance.CatJumpSpeed;
		// Decay is speed divided by duration, so a held jump's speed reaches zero after
		// CatJumpDuration seconds.
		_jumpSpeedDecay = InGameValues.Instance.CatJumpSpeed / InGameValues.Instance.CatJumpDuration;
		
		Invulnerable = false;
	}

	private void BecomeInvulnerable() {
		Invulnerable = true;
		_anim.SetBool(_INVULNERABLE, Invulnerable);
		// Invoke finds ReturnToNormal by its name string, so renaming that method stops
		// invulnerability from ending.
		Invoke("ReturnToNormal", InGameValues.Instance.PlayerInvulnerableTime);
	}
	
	private void ReturnToNormal() {
		Invulnerable = false;
		_anim.SetBool(_INVULNERABLE, Invulnerable);
	}
	
	protected override float GetJumpSpeed() {
		return InGameValues.Instance.CatJumpSpeed;
	}
	
	protected override int GetDoubleJumps() {
		return InGameValues.Instance.CatDoubleJumps;
	}

	protected override void HandleDeath() {
		if (!InGameManager.Instance.IsRunning || InGameManager.Instance.IsDead || CurrentLives > 0)
			return;
		
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatDeath, 1.2f);
		
		// Unfreezes rotation and carries the current run speed into the body's horizontal velocity
		// before the death animation starts.
		_rigidBody2D.fixedAngle = false;
		_rigidBody2D.velocity = new Vector2(InGameManager.Instance.CurrentSpeed, _rigidBody2D.velocity.y);
		
		InGameManager.Instance.StartDeathAnimation();
	}

	protected override void PlayJumpSound() {
		if (InGameManager.Instance.Player is Cat) {
			AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatJump, 1.2f);
		}
	}
	
	public void Exit() {
		// Special function to remove control of the character and make it exit the screen.
		
		if (_anim == null)
			_anim = GetComponent<Animator>();
		
		_anim.SetTrigger(_EXIT);
	}
	
	public override void LoseLife() {
		if (InGameManager.Instance.IsDead)
			return;
		
		base.LoseLife();
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatHurt, 1.2f);
		
		// Invulnerability follows only non-fatal hits; after the last hit, death is left to
		// HandleDeath.
		if (CurrentLives > 0) {
			BecomeInvulnerable();
		}
	}
	
	public override void Step() {
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.CatStep, 1.5f);
	}
}
