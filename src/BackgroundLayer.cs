using UnityEngine;

/// <summary>
/// One parallax background layer; its index in the scene's list gives its depth.
/// </summary>
public class BackgroundLayer : MonoBehaviour {
	
	public void Initialize(int index) {
		// Later layers sit further back, one unit behind the previous one.
		transform.position = new Vector3(transform.position.x, transform.position.y, index + 1);
	}
}
