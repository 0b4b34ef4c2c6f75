/*
 * Central state for a run: it holds scene references, the active player character and the running,
 * dead and speed values that other components poll. Start picks Cat or Mecha per InGameValues and
 * deactivates the other. Update raises speed while alive and brakes it to zero after death. Mecha
 * swaps move the incoming character to the swap point, refill its lives, wipe the screen and
 * switch the music; both kinds of swap are ignored once dead.
 */
using UnityEngine;

using UnityEngine.UI;

public class InGameManager : MonoBehaviour {
	
	private static InGameManager _instance;
	
	public static InGameManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
	}
	
	public MainSceneCamera Camera;
	public LivesManager LivesCounter;
	public ScoreManager ScoreManager;
	public Text ScoreText;
	public Text GameOverScoreText;
	
	public BackgroundLayer[] BackgroundLayers;
	public PlatformsSpawner PlatformsSpawner;
	public PlatformsBlock[] InitialSurroundings;
	public DroneSpawner DroneSpawner;
	public BossSpawner BossSpawner;
	public Cat Cat;
	public Mecha Mecha;
	public Explosion MechaExplosion;	
	public RunningPlayer Player;
	
	public ScreenWiper ScreenWiper;
	
	public bool IsRunning;
	public bool IsDead;
	public bool FellDown;
	public float CurrentSpeed;
	private float _brakeSpeed;
	
	void Start () {
		IsRunning = false;
		IsDead = false;
		FellDown = false;
		
		if (InGameValues.Instance.StartWithMecha) {
			Player = this.Mecha;
			Cat.gameObject.SetActive(false);
		}
		else {
			Player = this.Cat;
			Mecha.gameObject.SetActive(false);
		}
		
		// Initialize layers
		InitializeLayers();
		PlatformsSpawner.Initialize();
	}
	
	// Update is called once per frame
	void Update () {
		HandleSpeed();
	}
	
	private void HandleSpeed() {
		// Until the tutorial is dismissed, speed stays frozen at its current value.
		if (!IsRunning) {
			return;
		}
		if (IsDead) {
			CurrentSpeed -= _brakeSpeed * Time.deltaTime;
			CurrentSpeed = CurrentSpeed < 0 ? 0 : CurrentSpeed;
		}
		else {
			CurrentSpeed += InGameValues.Instance.SpeedIncrement * Time.deltaTime;
		}
	}
			
	private void InitializeLayers() {
		for (int i = 0; i < BackgroundLayers.Length; ++i) {
			BackgroundLayers[i].Initialize(i);
		}
	}
	
	public void StartRunning() {
		AudioManager.Instance.StartMelody();
		InGameFader.Instance.RemoveTutorial();
		BossSpawner.ScheduleBoss();
	}
	
	public void StartDeathAnimation() {
		IsDead = true;
		// Linear braking that reaches zero after BrakeTime seconds: speed 12 with BrakeTime 3
		// gives 4 per second, so speed hits 0 after 3 s. The clamp in HandleSpeed keeps it from
		// going negative.
		_brakeSpeed = CurrentSpeed / InGameValues.Instance.BrakeTime;
		// IsDead is set first, so ScoreManager stops updating before the game-over screen copies
		// the final score.
		InGameFader.Instance.ShowGameOver();
	}
	
	public void RestartScene() {
		AudioManager.Instance.MuteAll();
		// Once the black fade completes, InGamePitchBlack saves the ad cooldown and reloads this
		// scene.
		InGameFader.Instance.PitchBlack.Appear();
	}
	
	public void EnterMecha(Vector3 placeOfSwap) {
		if (IsDead) {
			return;
		}
		Player = Mecha;
		Mecha.TakePlaceOf(Cat);
		Mecha.RefillMissingLives();
		Mecha.transform.position = placeOfSwap;
		Mecha.Enter();
		ScreenWiper.WipeScreen(Mecha.transform.position);
			
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaPickup, 1);
		AudioManager.Instance.EnterMecha();
	}
	
	public void ExitMecha(Vector3 placeOfSwap) {
		if (IsDead) {
			return;
		}
		Player = Cat;
		Cat.TakePlaceOf(Mecha);
		Cat.RefillMissingLives();
		Cat.transform.position = placeOfSwap;
		Cat.Exit();
		PlatformsSpawner.NoMechaBlocksCount = 0;
		
		MechaExplosion.Explode(placeOfSwap);
		InGameManager.Instance.Camera.StartShaking(InGameValues.Instance.MechaExplosionShakeIntensity, InGameValues.Instance.MechaExplosionShakeDecay);
		ScreenWiper.WipeScreen(Cat.transform.position);
		
		AudioManager.Instance.PlayRandomPitch(AudioManager.Instance.MechaLose, 1);
		AudioManager.Instance.ExitMecha();
	}
}
