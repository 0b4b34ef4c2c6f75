/*
 * Runs one typed command line and returns its text answer, where an empty string means the command
 * was carried out with nothing to report. Run matches the first two words against the fixed
 * commands, then tries the two-word wait and click forms, and throws on anything else. Input
 * commands go to Input, wait advances Engine by whole frames, and click calls the same methods
 * that the scene's buttons call after checking the button's canvas group. Status and Look read the
 * live scene through the managers' Instance properties and FindObjectsOfType, so their lines
 * depend on whether level 0 (the menu) or level 1 (the game) is loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start's typed commands: time, keyboard, mouse, touch, the scenes' buttons, a status line and a look at the camera's view.
/// </summary>
public static class Commands {
	public static string Run(string line) {
		// Dropping empty entries keeps word positions fixed when words are split by several
		// spaces, so "key  down space" still puts "space" in w[2].
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Joining at most two words lets one-word commands match, so "status" matches but "status
		// now" joins to "status now" and falls through to the exception. A matched command that
		// lacks its arguments, such as "mouse down 3", throws IndexOutOfRangeException when it
		// reads w[3].
		switch (string.Join(" ", w, 0, Math.Min(w.Length, 2))) {
			case "key down": Input.PressKey(Key(w[2])); return "";
			case "key up": Input.ReleaseKey(Key(w[2])); return "";
			case "mouse down": Input.PressMouse(Number(w[2]), Number(w[3])); return "";
			case "mouse up": Input.ReleaseMouse(); return "";
			case "touch down": Input.PressTouch(Number(w[2]), Number(w[3])); return "";
			case "touch up": Input.ReleaseTouches(); return "";
			case "jump down": return Jump(true);
			case "jump up": return Jump(false);
			case "status": return Status();
			case "look": return Look();
		}
		// Engine.Run rounds the seconds to whole 0.02 s steps, so "wait 1.5" runs 75 frames and
		// "wait 0.005" runs none.
		if (w.Length == 2 && w[0] == "wait") {
			Engine.Run(Number(w[1]));
			return "";
		}
		if (w.Length == 2 && w[0] == "click") return Click(w[1]);
		throw new ArgumentException("unknown command: " + line);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale; text that is not a
	/// number throws FormatException.
	/// </summary>
	private static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static KeyCode Key(string name) {
		// Space is the only key name accepted.
		if (name != "space") throw new ArgumentException("unknown key: " + name);
		return KeyCode.Space;
	}

	private static string Jump(bool down) {
		// This sets the player's jump state directly and bypasses Input, so it is refused unless
		// the game level is loaded and a JumpButton exists.
		if (Application.loadedLevel != 1 || Object.FindObjectsOfType<JumpButton>().Length == 0) return "the jump button is not shown";
		InGameManager.Instance.Player.SetJumping(down);
		return "";
	}

	private static string Click(string button) {
		// Only the current level's buttons are looked up, so "restart" typed in the menu falls
		// through to the "there is no" answer.
		if (Application.loadedLevel == 0) {
			MainMenu menu = MainMenu.Instance;
			switch (button) {
				case "play": return Press(button, null, menu.Play);
				case "login": return Press(button, menu.LoginButton, menu.LoginWithFacebook);
				case "logout": return Press(button, menu.LogoutButton, menu.LogoutFromFacebook);
			}
		}
		else {
			InGameFader fader = InGameFader.Instance;
			// Scenes.BuildGame adds exactly one SocialMedia, so index 0 is that one.
			SocialMedia social = Object.FindObjectsOfType<SocialMedia>()[0];
			switch (button) {
				case "restart": return Press(button, null, InGameManager.Instance.RestartScene);
				case "share-facebook": return Press(button, fader.ShareFB, social.ShareFacebook);
				case "share-twitter": return Press(button, fader.ShareTwitter, social.ShareTwitter);
			}
		}
		return "there is no " + button + " button in this scene";
	}

	/// <summary>A button inside a canvas group that does not block raycasts cannot be clicked.</summary>
	private static string Press(string button, CanvasGroup group, Action onClick) {
		// A hidden group (see Scenes.Group) has blocksRaycasts false, so the click is refused and
		// onClick never runs; a null group, as for play and restart, never blocks.
		if (group != null && !group.blocksRaycasts) return button + " cannot be clicked";
		onClick();
		return "";
	}

	private static string Shown(CanvasGroup group) {
		// Any alpha above zero counts as shown, including a canvas that is partway through a fade.
		return group.alpha > 0 ? "shown" : "hidden";
	}

	private static string YesNo(bool value) {
		return value ? "yes" : "no";
	}

	public static string Status() {
		string head = string.Format(CultureInfo.InvariantCulture, "level {0} | time {1:F2}", Application.loadedLevel, Time.time);
		if (Application.loadedLevel == 0) {
			MainMenu menu = MainMenu.Instance;
			return head + " | welcome \"" + menu.WelcomeBack.text + "\" | login " + Shown(menu.LoginButton) + " | logout " + Shown(menu.LogoutButton);
		}
		InGameManager game = InGameManager.Instance;
		RunningPlayer player = game.Player;
		BossSpawner bosses = game.BossSpawner;
		// The boss part appears only while the health bar is visible; a fillAmount of 0.5 prints "
		// | boss 50%".
		string boss = bosses.BossHealthBar.alpha > 0 ? string.Format(CultureInfo.InvariantCulture, " | boss {0:F0}%", bosses.BossCurrentHealth.fillAmount * 100) : "";
		// Every number is formatted with the invariant culture, and "-" is printed when the
		// game-over animator's lastTrigger is null.
		return head + string.Format(CultureInfo.InvariantCulture,
			" | running {0} | dead {1} | speed {2:F2} | score \"{3}\" | final \"{4}\" | lives {5} | {6} at ({7:F2}, {8:F2}) | drones {9}{10} | share {11} | game over {12}",
			YesNo(game.IsRunning), YesNo(game.IsDead), game.CurrentSpeed, game.ScoreText.text, game.GameOverScoreText.text, player.CurrentLives,
			player is Mecha ? "mecha" : "cat", player.transform.position.x, player.transform.position.y, Object.FindObjectsOfType<Drone>().Length, boss,
			Shown(InGameFader.Instance.ShareFB), InGameFader.Instance.GameOver.GetComponent<Animator>().lastTrigger ?? "-");
	}

	/// <summary>The renderer's plain stand-in: what lies in the camera's view rectangle at z = 0, left to right, then its field of view and shake.</summary>
	public static string Look() {
		if (Application.loadedLevel != 1) return "the menu shows no world";
		Camera camera = InGameManager.Instance.Camera.GetComponent<Camera>();
		Vector3 p = camera.transform.position;
		// With the camera at z = -10, a screen depth of |z| = 10 lands on the z = 0 plane, so low
		// and high are the bottom-left and top-right world corners of the view.
		Vector3 low = camera.ScreenToWorldPoint(new Vector3(0, 0, Mathf.Abs(p.z)));
		Vector3 high = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Mathf.Abs(p.z)));
		List<float[]> ground = new List<float[]>();
		// Each enabled terrain box becomes its world x span, centre x + offset.x plus or minus
		// half its width, sorted by left end so that neighbouring spans can be merged in one pass.
		foreach (float[] box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.layer == Scenes.Terrain)
				.Select(b => new[] { b.transform.position.x + b.offset.x - b.size.x / 2, b.transform.position.x + b.offset.x + b.size.x / 2 }).OrderBy(b => b[0])) {
			float left = Math.Max(low.x, box[0]);
			float right = Math.Min(high.x, box[1]);
			// A box lying wholly outside the view clips to left > right and is skipped.
			if (left > right) continue;
			// Spans that touch or leave a gap of at most 0.05 merge, so two flat blocks clipped to
			// 0..4 and 4..8 print as 0.0..8.0, while a pit block's two one-unit pieces stay apart
			// across their 2-unit gap.
			if (ground.Count > 0 && left <= ground[ground.Count - 1][1] + 0.05f) ground[ground.Count - 1][1] = Math.Max(right, ground[ground.Count - 1][1]);
			else ground.Add(new[] { left, right });
		}
		// Objects whose collider has been disabled are left out of the lists below.
		Func<Component, bool> live = c => c.GetComponent<Collider2D>().enabled;
		// Shake is the camera's offset from Scenes.CameraRest, so a camera at rest prints (0.00,
		// 0.00).
		Vector3 shake = p - Scenes.CameraRest;
		string player = InGameManager.Instance.Player is Mecha ? "mecha" : "cat";
		return "ground" + string.Concat(ground.Select(span => string.Format(CultureInfo.InvariantCulture, " {0:F1}..{1:F1}", span[0], span[1])))
			+ Seen<RunningPlayer>(player, low, high, c => true) + Seen<Mine>("mines", low, high, live) + Seen<ExtraLife>("lives", low, high, live) + Seen<MechaSuit>("suits", low, high, live)
			+ Seen<Drone>("drones", low, high, live) + Seen<Boss>("boss", low, high, live)
			+ Seen<Bullet>("player bullets", low, high, b => b.gameObject.tag != "DroneBullet") + Seen<Bullet>("enemy bullets", low, high, b => b.gameObject.tag == "DroneBullet")
			+ string.Format(CultureInfo.InvariantCulture, " | fov {0:F1} | shake ({1:F2}, {2:F2})", camera.fieldOfView, shake.x, shake.y);
	}

	private static string Seen<T>(string label, Vector3 low, Vector3 high, Func<T, bool> shown) where T : Component {
		// Only the transform's position is tested against the view rectangle, so an object whose
		// origin sits just outside it is not listed even if part of it is in view. Matches are
		// sorted left to right, and the label is printed even when nothing matches.
		IEnumerable<string> seen = Object.FindObjectsOfType<T>().Where(shown).Select(c => c.transform.position)
			.Where(o => o.x >= low.x && o.x <= high.x && o.y >= low.y && o.y <= high.y).OrderBy(o => o.x)
			.Select(o => string.Format(CultureInfo.InvariantCulture, " ({0:F1}, {1:F1})", o.x, o.y));
		return " | " + label + string.Concat(seen);
	}
}
