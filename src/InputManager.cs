/*
 * Static input helpers that read the keyboard and mouse on desktop and touches on mobile; other
 * platforms report no input.
 */
using UnityEngine;

public class InputManager{
	
	public static bool JumpKeyboardDown() {
		bool isDown = false;
		if (OnDesktop()) {
			isDown = Input.GetKeyDown(KeyCode.Space);
		}
		return isDown;
	}
	
	public static bool JumpKeyboardUp() {
		bool isUp = false;
		if (OnDesktop()) {
			isUp = Input.GetKeyUp(KeyCode.Space);
		}
		return isUp;
	}
	
	/// <summary>
	/// Sets InputPressed and Position on the passed Aim and returns it. A press counts only to the
	/// right of the first quarter of the screen, for example past x 270 on a screen 1080 pixels
	/// wide. With several qualifying touches, the last one sets the aim position.
	/// </summary>
	public static Aim AimInputPressed(Aim aimInformation) {
		aimInformation.InputPressed = false;
		
		if (OnDesktop()) {
			
			if (Input.GetMouseButton(0)) {
				if (Input.mousePosition.x > Screen.width/4) {
					aimInformation.InputPressed = true;
					// A point 10 units from the camera is projected, then its z is forced to 0.
					Vector3 screenToWorldPos = InGameManager.Instance.Camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
					aimInformation.Position = new Vector3(screenToWorldPos.x, screenToWorldPos.y, 0);
				}
			}
		}
		else if (OnMobile())  {
			for (int i = 0; i < Input.touchCount; ++i) {
				Touch touch = Input.GetTouch(i);
				if (touch.position.x > Screen.width/4) {
					aimInformation.InputPressed = true;
					Vector3 screenToWorldPos = InGameManager.Instance.Camera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
					aimInformation.Position = new Vector3(screenToWorldPos.x, screenToWorldPos.y, 0);
				}
			}
		}
		
		return aimInformation;
	}
	
	public static bool OnDesktop() {
		return (Application.platform == RuntimePlatform.WindowsEditor
		|| 	Application.platform == RuntimePlatform.WindowsPlayer
		|| 	Application.platform == RuntimePlatform.OSXPlayer
		|| 	Application.platform == RuntimePlatform.OSXEditor);
	}
	
	public static bool OnMobile() {
		return (Application.platform == RuntimePlatform.Android
		|| 	Application.platform == RuntimePlatform.IPhonePlayer);
	}
}
