/*
 * Mecha player: a RunningPlayer with its own jump tuning whose steps shake the camera. When its
 * lives run out, it either hands over through ExitMecha at its position or, after a fall, starts
 * the death animation.
 */
using UnityEngine;

public class Mecha : RunningPlayer {
	private static int _ENTER = Animator.StringToHash("enter");
	
	protected override void Start() {
		base.Start();
		
		DoubleJumpsRemaining = InGameValues.Instance.MechaDoubleJumps;
		CurrentJumpSpeed = InGameValues.Instance.MechaJumpSpeed;
		_jumpSpeedDecay = InGameValues.Instance.MechaJumpSpeed / InGameValues.Instance.MechaJumpDuration;
		
		CurrentLives = InGameValues.Instance.PlayerMaxLives;
	}
	
	protected override float GetJumpSpeed() {
		return InGameValues.Instance.MechaJumpSpeed;
	}
	
	protected override int GetDoubleJumps() {
		return InGameValues.Instance.MechaDoubleJumps;
	}
	
	protected override void HandleDeath() {
		if (!InGameManager.Instance.IsRunning || InGameManager.Instance.IsDead || CurrentLives > 0)
			return;
		
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaLose, 1);
		
		// A suit destroyed by hits calls ExitMecha at the current position; a fall instead ends
		// the run with the death animation.
		if (!InGameManager.Instance.FellDown) {
			// Mecha suit destroyed!
			InGameManager.Instance.ExitMecha(transform.position);
		} else {
			InGameManager.Instance.StartDeathAnimation();
		}
	}
	
	protected override void PlayJumpSound() {
		if (InGameManager.Instance.Player is Mecha) {
			AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaJump, 1.2f);
		}
	}
	
	public override void LoseLife() {
		if (InGameManager.Instance.IsDead)
			return;
		
		base.LoseLife();
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaHurt, 1.05f);
	}
	
	public void Enter() {
		// Special function to remove control of the character and make it enter the screen.
		
		if (_anim == null)
			_anim = GetComponent<Animator>();
		
		// The trigger relies on _anim, which is fetched above if Awake has not yet run on this
		// object.
		_anim.SetTrigger(_ENTER);
	}
	
	public override void Step() {
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaStep, 1.02f);
		// Each landing shakes the camera with the configured intensity and decay.
		InGameManager.Instance.Camera.StartShaking(InGameValues.Instance.MechaStepShakeIntensity, InGameValues.Instance.MechaStepShakeDecay);
	}
}
