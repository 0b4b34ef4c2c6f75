/*
 * Gates interstitial ads behind a cooldown timer that survives scene reloads. Start initializes
 * the ads service for the platform, then begins a cooldown from a saved remaining time or from
 * FirstAdInterval; Invoke clears IsCoolingDown when it ends. TryShowInterstitial does nothing
 * while cooling down. Otherwise it shows an ad if one is ready and restarts the cooldown, with
 * RegularInterval after a shown ad and NextTryInterval after a miss. PersistTime saves the
 * remaining cooldown to PlayerPrefs so the next Start resumes it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	private static AdsManager _instance;
	
	public static AdsManager Instance {
		get {
			return _instance;
		}
	}
	
	public float FirstAdInterval;
	public float RegularInterval;
	public float NextTryInterval;
	
	private static string _androidGameId = "YOUR_ANDROID_GAME_ID";
	private static string _iOSGameId = "YOUR_IOS_GAME_ID";
	
	public bool IsCoolingDown;
	private float _currentInterval;
	
	private float _lastTimeStamp;
	
	void Awake() {
		_instance = this;
	}
		
	void Start () {	
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			// Desktop players use the Android game ID as well.
			if (Application.platform == RuntimePlatform.Android || InputManager.OnDesktop()) {
				Advertisement.Initialize(_androidGameId, testMode:false);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Advertisement.Initialize(_iOSGameId, testMode:false);  
			}
		}
			
		_currentInterval = FirstAdInterval;
		if (PlayerPrefs.HasKey("TimeTillNextAd")) {
			_currentInterval = PlayerPrefs.GetFloat("TimeTillNextAd");
			Debug.Log("TimeTillNextAd existed: " + _currentInterval);
		}
		
		_lastTimeStamp = Time.time;
		IsCoolingDown = true;
		Invoke("FinishCoolingDown", _currentInterval);
	}
	
	private void FinishCoolingDown() {
		IsCoolingDown = false;
	}
	
	public void TryShowInterstitial() {
		if (IsCoolingDown) {
			return;
		}
		if (Advertisement.isReady()) {
			Advertisement.Show();
			_currentInterval = RegularInterval;
		}
		else {
			_currentInterval = NextTryInterval;
		}
		// Recorded so PersistTime can work out how much of _currentInterval has already elapsed.
		_lastTimeStamp = Time.time;
		IsCoolingDown = true;
		Invoke("FinishCoolingDown", _currentInterval);
	}
	
	public void PersistTime() {
		float actualInterval = Time.time - _lastTimeStamp;
		float timeTillNextAd = _currentInterval - actualInterval;
		// Example: with an interval of 60, 45 s elapsed stores 15; at 70 s elapsed the result is
		// -10, so the full 60 is stored instead.
		timeTillNextAd = timeTillNextAd > 0 ? timeTillNextAd : _currentInterval;
		PlayerPrefs.SetFloat("TimeTillNextAd", timeTillNextAd);
	}    
	
}
