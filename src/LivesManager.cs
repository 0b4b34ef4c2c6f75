/*
 * Tracks lives across a row of life icons, all full at start.
 */
using UnityEngine;

public class LivesManager : MonoBehaviour {
	
	public LifeCounter[] LifeCounters;
	private int _currentLives;
	
	private void Start() {
		_currentLives = LifeCounters.Length;
	}
	
	public void GainLife() {
		if (_currentLives < LifeCounters.Length) {
			// Icons fill and empty from the end: with 3 icons and 3 lives, a loss uses icon 2, and
			// a gain afterwards refills icon 2.
			LifeCounters[_currentLives].GainLife();
			_currentLives++;
		}
	}
	
	public void LoseLife() {
		if (_currentLives >= 1) {
			LifeCounters[_currentLives - 1].LoseLife();
			_currentLives--;
		}
	}
}
