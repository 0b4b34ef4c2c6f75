/*
 * Layers the music as stems that play together and are faded in or out, and plays one-shot effects
 * with optional random pitch. Before a stem starts mid-run, it copies the main track's playback
 * time so the two line up. The stem that follows the player is picked by checking whether
 * InGameManager's Player is the Mecha. Stem switches for mecha swaps and death are skipped while
 * the boss floor is being spawned.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	private static AudioManager _instance;
	
	public static AudioManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
		// Caches the AudioSource behind each stem so its playback time can be read and set; every
		// stem field must be assigned in the Inspector before Awake runs.
		_mainMusic = MainMusic.GetComponent<AudioSource>();
		_melody = Melody.GetComponent<AudioSource>();
		_mecha = Mecha.GetComponent<AudioSource>();
		_boss = Boss.GetComponent<AudioSource>();
	}
	
	public FadingMusic MainMusic;
	public FadingMusic Melody;
	public FadingMusic Mecha;
	public FadingMusic Boss;
	
	public AudioSource CatBulletFire;
	public AudioSource CatBulletHit;
	
	public AudioSource MechaBulletFire;
	public AudioSource MechaBulletHit;
	
	public AudioSource DroneBulletFire;
	public AudioSource DroneBulletHit;
	
	public AudioSource CatStep;
	public AudioSource CatJump;
	public AudioSource CatHurt;
	public AudioSource CatDeath;
	
	public AudioSource MechaStep;
	public AudioSource MechaJump;
	public AudioSource MechaHurt;
	public AudioSource MechaLose;
	public AudioSource MechaPickup;
	
	public AudioSource DroneExplosion;
	public AudioSource MineExplosion;
	public AudioSource PickupLife;

	public AudioSource BossBigBulletFire;
	public AudioSource BossGroan1;
	public AudioSource BossGroan2;
	public AudioSource BossDeath;
	public AudioSource BossExploding;

	private AudioSource _mainMusic;
	private AudioSource _melody;
	private AudioSource _mecha;
	private AudioSource _boss;
	
	/// <summary>
	/// Silences the current character's stem, and the main track too when asked; the boss battle
	/// passes true, while death passes false so the main track keeps playing.
	/// </summary>
	private void MuteStems(bool muteMainMusic) {
		if (muteMainMusic) {
			MainMusic.Mute();
		}
		if (InGameManager.Instance.Player is Mecha) {
			Mecha.Mute();
		}
		else {
			Melody.Mute();
		}
	}
	
	public void StartMelody() {
		_melody.time = _mainMusic.time;
		_melody.Play();
		Melody.Unmute();
	}

	public void StartBossBattle() {
		_boss.time = _mainMusic.time;
		_boss.Play();
		MuteStems(true);
		Boss.Unmute();
	}

	public void FinishBossBattle() {
		MainMusic.Unmute();
		if (InGameManager.Instance.Player is Mecha) {
			Mecha.Unmute();
		}
		else {
			Melody.Unmute();
		}
		Boss.Mute();
	}
	
	public void EnterMecha() {
		if (InGameManager.Instance.PlatformsSpawner.SpawningBossFloor) {
			return;
		}
		_mecha.time = _mainMusic.time;
		_mecha.Play();
		Mecha.Unmute();
		Melody.Mute();
	}
	
	public void ExitMecha() {
		if (InGameManager.Instance.PlatformsSpawner.SpawningBossFloor) {
			return;
		}
		Mecha.Mute();
		Melody.Unmute();
	}

	public void PlayBossGroan() {
		// Integer Range excludes 10, so 0–9 gives five even and five odd values: an even split
		// between the two groans.
		int random = Random.Range(0, 10);
		if (random % 2 == 0) {
			PlayRandomPitch(BossGroan1, 1.5f);
		}
		else {
			PlayRandomPitch(BossGroan2, 1.5f);
		}
	}
	
	public void PlayRandomPitch(AudioSource source, float max = 1.02f) {
		// Float Range includes both ends, so a max of 1 fixes the pitch at exactly 1.
		source.pitch = Random.Range(1.0f, max);
		source.Play();
	}
	
	public void PlayerDied() {
		if (InGameManager.Instance.PlatformsSpawner.SpawningBossFloor) {
			return;
		}
		MuteStems(false);
	}
	
	public void MuteAll() {
		MainMusic.Mute();
	}
}
