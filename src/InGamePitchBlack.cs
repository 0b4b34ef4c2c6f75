/*
 * When fully faded to black, saves the ad cooldown so it survives the scene reload that follows.
 */
using UnityEngine;

public class InGamePitchBlack : FadingCanvas {

	protected override void OnAppearStarted() {
	}
	
	protected override void OnAppearFinished() {
		AdsManager.Instance.PersistTime();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	protected override void OnDisappearStarted() {
	}
	
	protected override void OnDisappearFinished() {
	}
}
