using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scenes as the program does and plays them through its typed commands.
/// </summary>
public abstract class Playing {
	protected static InGameManager Game { get { return InGameManager.Instance; } }
	protected static InGameValues Values { get { return InGameValues.Instance; } }

	protected static void Load(int level, RuntimePlatform platform = RuntimePlatform.WindowsPlayer) {
		Application.platform = platform;
		UnityEngine.Random.InitState(1);
		Screen.width = 1280;
		Screen.height = 720;
		Input.ReleaseMouse();
		Input.ReleaseTouches();
		FB.Logout();
		Environment.SetEnvironmentVariable("FB_FIRST_NAME", null);
		PlayerPrefs.DeleteKey("TimeTillNextAd");
		Scenes.Register();
		Engine.LoadLevel(level);
	}

	/// <summary>The game scene with plain blocks in place of pits, so that a run needs no jumping.</summary>
	protected static void LoadFlat(RuntimePlatform platform = RuntimePlatform.WindowsPlayer) {
		Load(1, platform);
		Game.PlatformsSpawner.BlocksTypes[1] = Game.PlatformsSpawner.BlocksTypes[0];
	}

	protected static string Do(params string[] lines) {
		return lines.Select(Commands.Run).ToArray().Last();
	}

	protected static void StartRun() {
		Do("key down space", "wait 0.02", "key up space", "wait 0.02");
	}

	protected static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>The mouse pressed on the screen pixel over a point of the play plane, for the game camera at rest.</summary>
	protected static string MouseDownAt(Vector3 world) {
		return "mouse down " + (world.x + 10.26f) / 20.52f * 1280 + " " + (world.y + 5.77f) / 11.54f * 720;
	}

	protected static T[] Active<T>() where T : Component {
		return Object.FindObjectsOfType<T>();
	}

	protected static string Trigger(Component c) {
		return c.GetComponent<Animator>().lastTrigger;
	}

	protected static void RunUntil(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds / Engine.FrameTime && !condition(); i++) Engine.Step();
		Assert.True(condition(), "not reached in " + seconds + " s");
	}

	/// <summary>Runs until the condition holds and gives the exact score of the frame before.</summary>
	protected static int ScoreBefore(Func<bool> condition, float seconds) {
		int before = 0;
		RunUntil(() => {
			bool reached = condition();
			if (!reached) before = int.Parse(Game.GameOverScoreText.text);
			return reached;
		}, seconds);
		return before;
	}
}
