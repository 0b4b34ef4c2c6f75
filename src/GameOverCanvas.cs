/*
 * Requests an interstitial once the game-over screen has faded in; AdsManager skips it while its
 * cooldown runs.
 */
using UnityEngine;

public class GameOverCanvas : FadingCanvas {

	protected override void OnAppearStarted() {
	}
	
	protected override void OnAppearFinished() {
		AdsManager.Instance.TryShowInterstitial();
	}
	
	protected override void OnDisappearStarted() {
	}
	
	protected override void OnDisappearFinished() {
	}
}
