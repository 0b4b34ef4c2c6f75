using UnityEngine;

/// <summary>
/// Trigger below the platforms: a player that falls into it ends the run.
/// </summary>
public class FallDetector : MonoBehaviour {
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals("Player")) {
			InGameManager.Instance.FellDown = true;
			InGameManager.Instance.Player.LoseAllRemainingLives();
		}
	}
}
