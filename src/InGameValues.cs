/*
 * Inspector-tuned gameplay constants exposed through a singleton set in Awake; other components
 * read them from Start onward. Fire frequencies are shots per second.
 */
using UnityEngine;

public class InGameValues : MonoBehaviour {
	
	/// <summary>
	/// Together with TargetHorizontalUnits, this sets the camera's field of view when the screen
	/// aspect is below this value. Example: aspect 1.333 with 20 units and the camera 10 away gives
	/// 15 vertical units and 2 × atan(0.75) ≈ 73.7 degrees.
	/// </summary>
	public float TargetApect;
	public float TargetHorizontalUnits;

	public float InitialSpeed;
	/// <summary>
	/// Added to CurrentSpeed per second while alive.
	/// </summary>
	public float SpeedIncrement;

	public int PlayerMaxLives;
	
	public float PlayerScreenPosition;
	public float PlayerRepositionSpeed;
	
	public float CatJumpSpeed;
	public float CatJumpDuration;
	public int CatDoubleJumps;
	
	public float MechaJumpSpeed;
	public float MechaJumpDuration;
	public int MechaDoubleJumps;
	
	public float CatBulletDamage;
	public float CatBulletShootingForce;
	public float CatGunFireFrequency;
	/// <summary>
	/// Total bullet counts set the size of each gun's bullet pool and explosion pool.
	/// </summary>
	public int CatGunTotalBullets;
	
	public float MechaBulletDamage;
	public float MechaBulletShootingForce;
	public float MechaGunFireFrequency;
	public int MechaGunTotalBullets;
	
	public float DroneBulletShootingForce;
	public float DroneGunFireFrequency;
	public int DroneGunTotalBullets;
	public float DroneMovementSpeed;
	public float DroneShakeIntensity;
	public float DroneShakeDecay;
	public float DroneMaxHealth;
	
	public float MineShakeIntensity;
	public float MineShakeDecay;
	public float MineMaxHealth;
	
	public float DroneSpawnPeriod;
	public float DroneRelocatePeriod;
	public float DroneFirstSpawn;
	
	public int VisibleBlocks;
	
	public int MaxContinuousMineBlocks;
	public int MaxContinuousEmptyBlocks;
	public int MaxContinuousNoLifeBlocks;
	public int MaxContinuousNoMechaBlocks;
	public int MinSpaceBetweenMechas;
	
	public float SpawnLifeChance;
	public float SpawnMinesChance;
	public float SpawnMechaChance;
	
	public int DronePoints;
	public int BossPoints;
	public int MinePoints;
	
	public int DistancePoints;
	/// <summary>
	/// Points added per frame to the displayed score as it catches up with the real score.
	/// </summary>
	public int PointsIndicatorSpeed;
	public float DistancePointsUpdatePeriod;
	
	public float BrakeTime;
	
	public float MechaStepShakeIntensity;
	public float MechaStepShakeDecay;
	
	/// <summary>
	/// Shake decay is subtracted from the intensity on each physics step, so intensity 1 with decay
	/// 0.1 shakes for ten steps.
	/// </summary>
	public float MechaExplosionShakeIntensity;
	public float MechaExplosionShakeDecay;
	
	public float MechaBulletShakeIntensity;
	public float MechaBulletShakeDecay;
	
	public float PlayerInvulnerableTime;
	
	public float BossBulletShootingForce;
	
	public float BossBigGunFireFrequency;
	public float BossSmallGunFireFrequency;
	public int BossBigGunTotalBullets;
	public int BossSmallGunTotalBullets;
	public float BossMovementSpeed;
	public float BossShakeIntensity;
	public float BossShakeDecay;
	public float BossMaxHealth;

	public float BossSpawnPeriod;
	public float BossPreparationPeriod;
	public float BossRelocatePeriod;
	public float BossSwitchWeaponPeriod;
	public float BossGroanPeriod;
	public float BossDyingTime;

	/// <summary>
	/// Starts the run as the Mecha instead of the Cat.
	/// </summary>
	public bool StartWithMecha;

	private static InGameValues _instance;
	
	public static InGameValues Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
	}
}
