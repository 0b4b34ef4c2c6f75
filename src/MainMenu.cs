/*
 * Main menu controller: on desktop it hides the login and logout buttons and unblocks the UI at
 * once. On mobile it initializes the Facebook SDK and unblocks the UI only once SetInit runs.
 * Login state decides which button is shown, and a new login or an existing session fetches the
 * first name for the welcome text. Logout clears that text again.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	private static MainMenu _instance;
	
	public Text WelcomeBack;
	public CanvasGroup LoginButton;
	public CanvasGroup LogoutButton;
	public UIBlocker UIBlocker;
	public MainMenuPitchBlack PitchBlack;
	public FadingMusic Ambience;

	public AudioSource PlaySound;
	public AudioSource LoginSound;
	public AudioSource LogoutSound;

	private string _firstName;
	private float _fadeSpeed;

	public static MainMenu Instance {
		get { return _instance; }
	}

	void Awake() {
		WelcomeBack.text = string.Empty;
		
		if (InputManager.OnDesktop()) {
			ShowLoginLogout(false, false);
			UIBlocker.Disappear();
		}
		else if (InputManager.OnMobile()) {
			// Initialize the Facebook SDK
			FB.Init(SetInit, OnHideUnity);
		}

		PlayerPrefs.DeleteKey("TimeTillNextAd");
		
		_instance = this;
	}

	void SetInit() {
		if (FB.IsLoggedIn) {
			ShowLoginLogout(false, true);
			
			FB.API("/me?fields=first_name", Facebook.HttpMethod.GET, GetNameCallback);
		} else {
			ShowLoginLogout(true, false);
		}
		UIBlocker.Disappear();
	}
	
	void OnHideUnity(bool isGameShown) {
		// Freezes game time while the SDK hides the game and restores normal speed when it is
		// shown again.
		if (!isGameShown) {
			// pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}

	void GetNameCallback(FBResult result) {
		if (result.Error != null)
			return;
		
		// Rechecked because logout may happen before the name request answers; in that case the
		// welcome text is not written.
		if (!FB.IsLoggedIn)
			return;
		
		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		_firstName = dict["first_name"].ToString();
		
		WelcomeBack.text = "Welcome back, " + _firstName;
	}
	
	void LoginCallback(FBResult result) {
		if (result.Error != null)
			return;
		
		if (!FB.IsLoggedIn)
			return;
		
		ShowLoginLogout(false, true);
		LoginSound.Play();

		
		FB.API("/me?fields=first_name", Facebook.HttpMethod.GET, GetNameCallback);
	}
	
	void ShowLoginLogout(bool loginBtn, bool logoutBtn) {
		// Zero alpha with raycasts off hides a button and stops it taking clicks.
		LoginButton.alpha = loginBtn ? 1 : 0;
		LoginButton.blocksRaycasts = loginBtn;
		
		LogoutButton.alpha = logoutBtn ? 1 : 0;
		LogoutButton.blocksRaycasts = logoutBtn;
	}

	public void LoginWithFacebook() {
		// Login asks for publish permission; LoginCallback then swaps the buttons and requests the
		// name.
		if (!FB.IsLoggedIn)
			FB.Login("publish_actions", LoginCallback);
	}
	
	public void LogoutFromFacebook() {
		if (FB.IsLoggedIn) {
			FB.Logout();
			
			ShowLoginLogout(true, false);
			LogoutSound.Play();
			
			WelcomeBack.text = string.Empty;
		}
	}
	
	public void Play() {
		PlaySound.Play();
		PitchBlack.Appear();
	}
}
