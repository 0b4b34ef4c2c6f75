/*
 * Loads scene index 1 once fully faded in; the other fade stages do nothing.
 */
using UnityEngine;

public class UIBlocker : FadingCanvas {

	protected override void OnAppearStarted() {
	}
	
	protected override void OnAppearFinished() {
		Application.LoadLevel(1);
	}
	
	protected override void OnDisappearStarted() {
	}
	
	protected override void OnDisappearFinished() {
	}
}
