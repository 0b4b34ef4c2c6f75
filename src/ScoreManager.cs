/*
 * Keeps a real score and a displayed one that counts up toward it, updating both only while
 * running and alive. Distance points are added every DistancePointsUpdatePeriod seconds. ScoreText
 * shows the displayed score and GameOverScoreText the real one.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	private int _visiblePoints;
	private int _actualPoints;
	private float _timeTillNextAdvancePoints;
	
	void Start () {		
		_visiblePoints = 0;
		_actualPoints = 0;
		InGameManager.Instance.ScoreText.text = "";
		InGameManager.Instance.GameOverScoreText.text = "";
		_timeTillNextAdvancePoints = InGameValues.Instance.DistancePointsUpdatePeriod;
	}
	
	private void Update () {
		if (!InGameManager.Instance.IsRunning || InGameManager.Instance.IsDead) {
			return;
		}
		
		HandleUpdatePoints();
		HandleAdvancePoints();
	}
	
	private void HandleAdvancePoints() {
		// The timer is checked before it is decremented, so the first distance award comes one
		// period into the run.
		if (_timeTillNextAdvancePoints <= 0) {
			AddPoints(InGameValues.Instance.DistancePoints);
			_timeTillNextAdvancePoints = InGameValues.Instance.DistancePointsUpdatePeriod;
		}
		_timeTillNextAdvancePoints -= Time.deltaTime;
	}
	
	private void HandleUpdatePoints() {
		if (_visiblePoints < _actualPoints) {
			_visiblePoints += InGameValues.Instance.PointsIndicatorSpeed;
			// Example: real 100, displayed 90 and speed 4 give 94, then 98, then a clamp to 100.
			_visiblePoints = _visiblePoints > _actualPoints ? _actualPoints : _visiblePoints;
		}
		InGameManager.Instance.ScoreText.text = _visiblePoints + "";
		InGameManager.Instance.GameOverScoreText.text = _actualPoints + "";
	}
	
	public void AddPoints(int points) {
		_actualPoints += points;
	}
}
