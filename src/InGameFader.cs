/*
 * Drives the in-game overlay canvases. RemoveTutorial fades the tutorial out and starts the run at
 * InitialSpeed. ShowGameOver switches the music for death, shows share buttons only on mobile and
 * fades in the game-over screen.
 */
using UnityEngine;

public class InGameFader : MonoBehaviour {
	
	private static InGameFader _instance;
	
	public static InGameFader Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
	}
	
	public CanvasGroup ShareFB;
	public CanvasGroup ShareTwitter;
	public InGamePitchBlack PitchBlack;
	public TutorialCanvas Tutorial;
	public GameOverCanvas GameOver;
	
	private void SetSocialButtonsVisible(bool visible) {
		ShareFB.alpha = (visible ? 1 : 0);
		ShareFB.blocksRaycasts = visible;
		ShareTwitter.alpha = (visible ? 1 : 0);
		ShareTwitter.blocksRaycasts = visible;
	}
	
	public void RemoveTutorial() {
		Tutorial.Disappear();
		InGameManager.Instance.IsRunning = true;
		InGameManager.Instance.CurrentSpeed = InGameValues.Instance.InitialSpeed;
	}

	public void ShowGameOver() {
		AudioManager.Instance.PlayerDied();
		SetSocialButtonsVisible(InputManager.OnMobile());
		// GameOverScoreText holds the real total while ScoreText may still be counting up, so this
		// puts the final score into ScoreText, which the share messages read.
		InGameManager.Instance.ScoreText.text = InGameManager.Instance.GameOverScoreText.text;
		GameOver.Appear();
	}
	
}
