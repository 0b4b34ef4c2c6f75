using UnityEngine;

/// <summary>
/// Camera that adapts its field of view to narrow screens and applies a decaying shake.
/// </summary>
public class MainSceneCamera : MonoBehaviour {

	private float _shakeIntensity;
	private float _shakeDecay;
	
	private Vector3 _originalPosition;
	private Quaternion _originalRotation;
	
	private Camera Camera;
	
	void Start () {
		Camera = GetComponent<Camera>();
		_originalPosition = transform.position;
		_originalRotation = transform.rotation;
		// Position and rotation are captured before any shake, since shaking offsets from them.
		InitializeFOV();
	}
	
	private void FixedUpdate() {
		HandleShake();
	}
	
	private void InitializeFOV() {
		// Multiplying by 1f forces float division. For example, 1080 by 1920 gives 0.5625.
		float aspect = Screen.width / (Screen.height * 1f);
		
		// If the current aspect is less than the target aspect, I should initialize
		if (aspect < InGameValues.Instance.TargetApect) {
			// Target aspect width will be calculated from camera's field of view
			float vUnits = InGameValues.Instance.TargetHorizontalUnits / aspect;
			// Length of camera to orto. I know one of orthogonal cathetus, so
			float c = Mathf.Abs(transform.position.z);
			// Radian angle of half of camera field of view
			float alpha = (vUnits / 2) / c;
			// Degrees
			float angle = Mathf.Rad2Deg * Mathf.Atan(alpha);
			// Getting the double as camera's field of view is symetric
			Camera.fieldOfView = angle * 2f;
		}	
	}
	
	private void HandleShake() {
		// If it isn't shaking
		if (_shakeIntensity <= 0) {
			return;
		}
		
		Vector3 position = _originalPosition + Random.insideUnitSphere * _shakeIntensity;
		// Z is pinned to -10 regardless of the original position.
		transform.position = new Vector3(position.x, position.y, -10.0f);
		// Jitters the raw quaternion components by 20% of the intensity, without renormalizing.
		transform.rotation = new Quaternion(_originalRotation.x + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
											  _originalRotation.y + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
											  _originalRotation.z + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
											  _originalRotation.w + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f);
		// Intensity decays linearly. For example, 0.5 with a decay of 0.05 stops after 10 steps.
		_shakeIntensity -= _shakeDecay;
		if (_shakeIntensity <= 0) {
			transform.position = _originalPosition;
			transform.rotation = _originalRotation;
		}
	}
	
	public void StartShaking(float intensity, float decay) {
		// Replaces any shake in progress rather than adding to it.
		_shakeIntensity = intensity;
		_shakeDecay = decay;
	}
	
	public Vector3 ScreenToWorldPoint(Vector3 screenPosition) {
		return Camera.ScreenToWorldPoint(screenPosition);
	}
}
