/*
 * Player weapon driven from LateUpdate by aim input. A press starts a repeating FireBullet
 * schedule and the shooting animation flag, a release cancels both, and death stops them once.
 * While the run is going the gun turns toward the aim point; a press before the run begins starts
 * the run instead.
 */
using UnityEngine;

public class PlayerGun : Gun {
		
	protected override void Start() {
		base.Start();
		
		_aim = new Aim();
		_anim = InGameManager.Instance.Player.GetComponent<Animator>();
		_isShooting = false;
	}
	
	private void OnDisable() {
		// Cancelling here stops a disabled gun from firing on and lets the next press start a
		// fresh schedule.
		CancelInvoke();
		_isShooting = false;
	}
	
	protected virtual void LateUpdate() {
		if (InGameManager.Instance.IsDead) {
			if (_isShooting) {
				_isShooting = false;
				_anim.SetBool(_SHOOTING, _isShooting);
				CancelInvoke();
			}
			return;
		}		
		
		Aim aim = InputManager.AimInputPressed(_aim);
		UpdateShootingState(aim.InputPressed);
		
		// If it's shooting, aim to target
		if (aim.InputPressed) {
			
			// If it's not running, do it!
			if (!InGameManager.Instance.IsRunning) {
				InGameManager.Instance.Player.StartRunning();
			}
			else {
				transform.LookAt(aim.Position, Vector3.up);
			}
		}
	}
	
	protected virtual void UpdateShootingState(bool inputPressed) {
		// IF it's shooting and there's not input!
		if (!inputPressed && _isShooting) {
			_isShooting = false;
			CancelInvoke();
			_anim.SetBool(_SHOOTING, _isShooting);
		}
		else if (inputPressed && !_isShooting) {
			_isShooting = true;
			_anim.SetBool(_SHOOTING, _isShooting);
			// The first shot comes after 0.01 s, then one every 1/frequency seconds: a frequency
			// of 4 fires every 0.25 s.
			InvokeRepeating("FireBullet", 0.01f, 1.0f/GetFireFrequency());
		}
	}
	
	protected Animator _anim;
	protected Aim _aim;
	protected static int _SHOOTING = Animator.StringToHash("shooting");
	
	protected bool _isShooting;
	
	protected virtual float GetFireFrequency() {
		return 0.0f;
	}
	
	protected virtual float GetBulletShootingForce() {
		return 0.0f;
	}
	
	protected virtual void OnBulletFired() {}

	public override void FireBullet() {
		Bullet bullet = _bulletsPool.ActivateObject() as Bullet;
		
		bullet.transform.position = BulletsOrigin.position;
		bullet.transform.rotation = BulletsOrigin.rotation;
		OnBulletFired();
		// The firing direction is the gun's forward vector projected onto the XY plane.
		bullet.Fire(new Vector2(transform.forward.x, transform.forward.y), GetBulletShootingForce());
	}
}
