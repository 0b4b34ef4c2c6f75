/*
 * Fades the tutorial in and out through FadingCanvas alone, with no extra action at any stage.
 */
using UnityEngine;

public class TutorialCanvas : FadingCanvas {

	protected override void OnAppearStarted() {
	}
	
	protected override void OnAppearFinished() {
	}
	
	protected override void OnDisappearStarted() {
	}
	
	protected override void OnDisappearFinished() {
	}
}
