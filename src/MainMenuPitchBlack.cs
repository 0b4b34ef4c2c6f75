/*
 * Mutes the menu ambience as the black fade starts, then loads scene index 1 once fully faded.
 */
using UnityEngine;

public class MainMenuPitchBlack : FadingCanvas {

	protected override void OnAppearStarted() {
		MainMenu.Instance.Ambience.Mute();
	}
	
	protected override void OnAppearFinished() {
		Application.LoadLevel(1);
	}
	
	protected override void OnDisappearStarted() {
	}
	
	protected override void OnDisappearFinished() {
	}
}
