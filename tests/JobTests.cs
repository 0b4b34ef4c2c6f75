/*
 * Plays the game through the Playing base class. Each test loads a scene, 0 for the menu and 1 for
 * the run as the loadedLevel checks show, sometimes on a chosen platform, then tunes Values,
 * PlayerPrefs or Screen to force the case under test. Play goes through text commands given to Do
 * (clicks, key, mouse and jump presses, waits) and through RunUntil, which takes a condition and a
 * number of seconds. Assertions read the game's singletons and Game's fields, the strings that Do
 * and Trigger return, and console output captured by Printed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played from the start's scenes.</summary>
public class JobTests : Playing {
	[Fact]
	public void DesktopMenuHidesSignInLiftsTheBlockerAndClearsTheAdWait() {
		Load(0);
		// The ad wait is saved before the menu loads again, so the last assertion proves the
		// desktop menu deletes a key that exists.
		PlayerPrefs.SetFloat("TimeTillNextAd", 12);
		Engine.LoadLevel(0);
		Assert.Contains("login hidden | logout hidden", Do("status"));
		Assert.Equal("login cannot be clicked", Do("click login"));
		Assert.Equal("disappear", Trigger(MainMenu.Instance.UIBlocker));
		Assert.False(PlayerPrefs.HasKey("TimeTillNextAd"));
	}

	[Fact]
	public void PlayFadesToBlackMutesTheAmbienceAndLoadsTheGame() {
		Load(0);
		MainMenu menu = MainMenu.Instance;
		Do("click play", "wait 0.4");
		Assert.Equal("appear", Trigger(menu.PitchBlack));
		Assert.Equal("mute", Trigger(menu.Ambience));
		Assert.Equal(0, Application.loadedLevel);
		// The level is still 0 at 0.4 s after the click and 1 at 0.6 s, which brackets when the
		// game level loads.
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(InGameManager.Instance);
	}

	[Fact]
	public void PhoneSignsInToFacebookAndOut() {
		Load(0, RuntimePlatform.Android);
		Assert.Contains("welcome \"\" | login shown | logout hidden", Do("status"));
		Do("click login");
		Assert.Contains("welcome \"\" | login shown | logout hidden", Do("status"));
		// Login changes nothing until FB_FIRST_NAME is set; the variable's value is the name shown
		// in the welcome text.
		Environment.SetEnvironmentVariable("FB_FIRST_NAME", "Ana");
		Do("click login");
		Assert.Contains("welcome \"Welcome back, Ana\" | login hidden | logout shown", Do("status"));
		Do("click logout");
		Assert.Contains("welcome \"\" | login shown | logout hidden", Do("status"));
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, "key down space")]
	[InlineData(RuntimePlatform.WindowsPlayer, "mouse down 1000 400")]
	[InlineData(RuntimePlatform.Android, "jump down")]
	public void FirstPressStartsTheRun(RuntimePlatform platform, string press) {
		Load(1, platform);
		// A one-second boss period lets the final check see the boss floor spawning 1.02 s after
		// the press.
		Values.BossSpawnPeriod = 1;
		Do("wait 0.1");
		Assert.False(Game.IsRunning);
		Do(press, "wait 0.02");
		Assert.True(Game.IsRunning);
		Assert.Equal(Values.InitialSpeed, Game.CurrentSpeed, 2);
		Assert.Equal("disappear", Trigger(InGameFader.Instance.Tutorial));
		Assert.True(AudioManager.Instance.Melody.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("unmute", Trigger(AudioManager.Instance.Melody));
		Do("wait 1.02");
		Assert.True(Game.PlatformsSpawner.SpawningBossFloor);
	}

	[Fact]
	public void PlatformsSpeedUpScrollAndComeBackWithItems() {
		LoadFlat();
		// With a chance of 1 every spawned block carries mines, so the Contains check below can
		// find a mine parented to a new block.
		Values.SpawnMinesChance = 1;
		StartRun();
		Do("wait 4");
		Assert.True(Game.CurrentSpeed > Values.InitialSpeed);
		Assert.False(Game.InitialSurroundings[0].gameObject.activeSelf);
		PlatformsBlock[] spawned = Active<PlatformsBlock>().Except(Game.InitialSurroundings).ToArray();
		Assert.NotEmpty(spawned);
		Assert.Contains(Active<Mine>(), m => spawned.Any(b => m.transform.parent == b.transform));
		Assert.Equal(new float[] { 1, 2, 3 }, Game.BackgroundLayers.Select(l => l.transform.position.z));
	}

	[Fact]
	public void SpaceJumpsAndJumpsAgainInTheAirOnce() {
		LoadFlat();
		StartRun();
		Do("key down space", "wait 0.3", "key up space", "wait 0.02");
		float first = Game.Player.transform.position.y;
		Assert.True(first > -1.5f);
		Do("key down space", "wait 0.3", "key up space", "wait 0.02");
		float second = Game.Player.transform.position.y;
		Assert.True(second > first + 1);
		// A third press in the air must not lift the player again: y ends below the second jump's
		// height, so only one air jump is allowed.
		Do("key down space", "wait 0.3", "key up space", "wait 0.02");
		Assert.True(Game.Player.transform.position.y < second);
		Do("wait 2");
		Assert.Equal(Scenes.GroundTop + 0.4f, Game.Player.transform.position.y, 3);
	}

	[Fact]
	public void PhoneJumpButtonJumps() {
		LoadFlat(RuntimePlatform.Android);
		// The first jump press only starts the run, as in FirstPressStartsTheRun, so the second
		// press is the one that jumps.
		Do("wait 0.1", "jump down", "jump up", "wait 0.1", "jump down", "wait 0.3");
		Assert.True(Game.Player.transform.position.y > -1.5f);
		Load(1);
		Assert.Equal("the jump button is not shown", Do("wait 0.1", "jump down"));
	}

	[Fact]
	public void AimingTurnsTheGunAndFiresAtItsFrequency() {
		LoadFlat();
		// On the 1280 by 720 screen, (1200, 700) lies near the top right, so the gun turns up and
		// right; about 1.1 s of firing gives 3 to 5 bullets.
		Do("mouse down 1200 700", "wait 0.1", "wait 1");
		Gun gun = Active<CatGun>()[0];
		Assert.True(gun.transform.forward.y > 0.2f && gun.transform.forward.x > 0.5f);
		Bullet[] bullets = Active<Bullet>().Where(b => b.gameObject.tag == "CatBullet").ToArray();
		Assert.InRange(bullets.Length, 3, 5);
		Do("mouse up", "mouse down 1200 10", "wait 0.5");
		Assert.Contains(Active<CatBulletExplosion>(), e => Trigger(e) == "explode");
	}

	[Fact]
	public void SteppingOnAMineCostsALifeAndExplodesItForPoints() {
		LoadFlat();
		Values.SpawnMinesChance = 1;
		StartRun();
		int before = ScoreBefore(() => Game.Player.CurrentLives < 3, 6);
		Assert.Equal("loseLife", Trigger(Game.LivesCounter.LifeCounters[2]));
		Assert.Contains(Active<Mine>(), m => Trigger(m) == "explode" && !m.GetComponent<Collider2D>().enabled);
		// The gain may exceed MinePoints by up to 10, since distance keeps adding points during
		// the run.
		Assert.InRange(int.Parse(Game.GameOverScoreText.text) - before, Values.MinePoints, Values.MinePoints + 10);
		RunUntil(() => Active<Mine>().Count(m => Trigger(m) == "explode") == 2, 1);
		Assert.True(Game.Cat.Invulnerable);
		Assert.Equal(2, Game.Player.CurrentLives);
	}

	[Fact]
	public void ShotMineExplodesForPoints() {
		LoadFlat();
		Values.SpawnMinesChance = 1;
		StartRun();
		// Holding fire at (1270, 192), far right and low, means the mine must be shot rather than
		// stepped on, so all 3 lives remain.
		Do("mouse down 1270 192");
		int before = ScoreBefore(() => Active<Mine>().Any(m => Trigger(m) == "explode"), 6);
		Assert.Equal(3, Game.Player.CurrentLives);
		Assert.InRange(int.Parse(Game.GameOverScoreText.text) - before, Values.MinePoints, Values.MinePoints + 10);
	}

	[Fact]
	public void ExtraLifeRefillsALifeUpToTheMaximum() {
		LoadFlat();
		Values.SpawnMinesChance = 0;
		Values.SpawnLifeChance = 1;
		StartRun();
		Game.Player.LoseLife();
		RunUntil(() => Game.Player.CurrentLives == 3, 6);
		Assert.Equal("gainLife", Trigger(Game.LivesCounter.LifeCounters[2]));
		Do("wait 2");
		Assert.Equal(3, Game.Player.CurrentLives);
	}

	[Fact]
	public void MechaSuitGivesTheMechaAndLosingItReturnsTheCat() {
		LoadFlat();
		Values.SpawnMechaChance = 1;
		// Spacing 0 and chance 1 let a suit spawn as soon as possible; the life lost first shows
		// the Mecha refilling lives to 3.
		Values.MinSpaceBetweenMechas = 0;
		StartRun();
		Game.Player.LoseLife();
		RunUntil(() => Game.Player is Mecha, 6);
		Assert.Equal(3, Game.Player.CurrentLives);
		Assert.Equal("expand", Trigger(Game.ScreenWiper));
		Assert.True(Game.ScreenWiper.GetComponent<Collider2D>().enabled);
		Assert.Equal("unmute", Trigger(AudioManager.Instance.Mecha));
		Values.SpawnMinesChance = 1;
		RunUntil(() => Game.Player is Cat, 8);
		Assert.True(Game.Cat.gameObject.activeSelf && !Game.Mecha.gameObject.activeSelf);
		Assert.Equal("explode", Trigger(Game.MechaExplosion));
		Vector3 still = Game.Camera.transform.position;
		Engine.Step();
		// One Engine.Step later the camera has moved, so the Mecha's explosion shakes the camera.
		Assert.NotEqual(still, Game.Camera.transform.position);
		Assert.False(Game.IsDead);
	}

	[Fact]
	public void DronesSpawnRelocateShootAndAreShotDownForPoints() {
		LoadFlat();
		StartRun();
		RunUntil(() => Active<Drone>().Length == 1, Values.DroneFirstSpawn + 0.1f);
		Drone drone = Active<Drone>()[0];
		Do("wait 2.9");
		Assert.True((Game.DroneSpawner.PositioningSpots[0].position - drone.transform.position).magnitude < 0.1f);
		RunUntil(() => Active<Bullet>().Any(b => b.gameObject.tag == "DroneBullet"), 3);
		RunUntil(() => drone.CurrentSpotId == 1, 3);
		Vector3 spot = Game.DroneSpawner.PositioningSpots[1].position;
		int before = int.Parse(Game.GameOverScoreText.text);
		// Fire is aimed at spot 1, where the drone is heading; MouseDownAt turns that world point
		// into a mouse command for Do.
		Do(MouseDownAt(spot));
		RunUntil(() => Trigger(drone) == "explode", 3);
		Do("mouse up", "wait 0.6");
		Assert.Empty(Active<Drone>());
		Assert.True(int.Parse(Game.GameOverScoreText.text) - before >= Values.DronePoints);
	}

	[Fact]
	public void BossComesWithItsFloorAndMusicFightsAndIsKilledForPoints() {
		LoadFlat();
		Values.BossSpawnPeriod = 1;
		Values.BossMaxHealth = 4;
		// Four health makes the fight short, and a minute of invulnerability keeps the player
		// alive through it.
		Values.PlayerInvulnerableTime = 60;
		StartRun();
		Do("wait 1.1");
		Assert.True(Game.PlatformsSpawner.SpawningBossFloor);
		Assert.Equal("unmute", Trigger(AudioManager.Instance.Boss));
		Assert.Equal("mute", Trigger(AudioManager.Instance.MainMusic));
		RunUntil(() => Active<Boss>().Length == 1, Values.BossPreparationPeriod + 0.1f);
		Boss boss = Active<Boss>()[0];
		Assert.Contains("| boss 100% |", Do("status"));
		RunUntil(() => Trigger(boss) == "groan", 1);
		RunUntil(() => Active<Bullet>().Any(b => b.gameObject.name == "BossBullet"), 3);
		// Within BossSwitchWeaponPeriod the boss must switch to a weapon that puts exactly three
		// DroneBullet shots in play.
		RunUntil(() => Active<Bullet>().Count(b => b.gameObject.name == "DroneBullet") == 3, Values.BossSwitchWeaponPeriod);
		RunUntil(() => boss.CurrentSpotId == 0 && boss.GetComponent<Rigidbody2D>().velocity.magnitude == 0, 13);
		int before = int.Parse(Game.GameOverScoreText.text);
		Do("mouse down 1010 430");
		RunUntil(() => boss.transform.position.x > 0 && Game.BossSpawner.BossCurrentHealth.fillAmount < 1, 2);
		// Health falls in whole hits: with BossMaxHealth 4, fillAmount must be a multiple of 0.25,
		// such as 0.75 after one hit, so fill times 4 leaves no remainder.
		Assert.Equal(0, Game.BossSpawner.BossCurrentHealth.fillAmount * Values.BossMaxHealth % 1, 3);
		RunUntil(() => Trigger(boss) == "explode", 4);
		Do("mouse up");
		Assert.True(int.Parse(Game.GameOverScoreText.text) - before >= Values.BossPoints);
		RunUntil(() => Game.BossSpawner.BossHealthBar.alpha == 0, Values.BossDyingTime + 0.1f);
		Assert.False(boss.gameObject.activeSelf || Game.PlatformsSpawner.SpawningBossFloor);
		RunUntil(() => Game.PlatformsSpawner.SpawningBossFloor, 1.1f);
	}

	[Fact]
	public void ScoreCountsDistanceAndShowsTheExactScoreAtTheEnd() {
		LoadFlat();
		StartRun();
		Do("wait 2.1");
		Assert.Equal("40", Game.GameOverScoreText.text);
		Game.ScoreManager.AddPoints(12);
		Do("wait 0.02");
		Assert.Equal("45", Game.ScoreText.text);
		Do("wait 0.02");
		Assert.Equal("50", Game.ScoreText.text);
		Do("wait 0.04");
		// The display counts up by 5 per 0.02 s wait, 40 to 45 to 50, then stops at 52, the 40
		// plus the 12 added, rather than passing it.
		Assert.Equal("52", Game.ScoreText.text);
		Game.ScoreManager.AddPoints(100);
		Game.Player.LoseAllRemainingLives();
		Do("wait 0.02");
		Assert.True(Game.IsDead);
		// On death the display shows the exact total, 52 plus 100, at once instead of counting up
		// by 5.
		Assert.Equal("152", Game.ScoreText.text);
	}

	[Fact]
	public void DroneHitCostsALifeAndMakesTheCatInvulnerableForAWhile() {
		LoadFlat();
		Values.DroneFirstSpawn = 0.1f;
		StartRun();
		RunUntil(() => Game.Player.CurrentLives == 2, 10);
		Assert.True(Game.Cat.Invulnerable);
		Assert.True(Game.Cat.GetComponent<Animator>().GetBool("invulnerable"));
		Assert.Equal("loseLife", Trigger(Game.LivesCounter.LifeCounters[2]));
		Do("wait 1.9");
		Assert.True(Game.Cat.Invulnerable);
		Do("wait 0.2");
		// Still invulnerable 1.9 s after the hit and no longer at 2.1 s, which brackets its length
		// around 2 s.
		Assert.False(Game.Cat.Invulnerable);
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, "hidden", false)]
	[InlineData(RuntimePlatform.Android, "shown", true)]
	public void DeathBrakesToAStopAndShowsTheGameOver(RuntimePlatform platform, string share, bool ad) {
		LoadFlat(platform);
		// An ad interval of 1 s lets the interstitial show during the 1.5 s wait below; 30 s keeps
		// it from showing.
		AdsManager.Instance.FirstAdInterval = ad ? 1 : 30;
		Values.SpawnMinesChance = 1;
		Values.PlayerInvulnerableTime = 0.1f;
		Do("wait 0.1", "jump down", "key down space", "wait 0.02", "key up space", "jump up");
		RunUntil(() => Game.IsDead, 10);
		float speed = Game.CurrentSpeed;
		Do("wait 0.5");
		// Half a second after death the speed has dropped by at least 1 but is not yet below 0.1,
		// so the run brakes gradually rather than stopping at once.
		Assert.InRange(Game.CurrentSpeed, 0.1f, speed - 1);
		Assert.Equal("appear", Trigger(InGameFader.Instance.GameOver));
		Assert.Contains("| share " + share + " |", Do("status"));
		Assert.Equal(ad, Printed(() => Do("wait 1.5")).Contains("Advertisement: interstitial shown"));
		Assert.Equal(0, Game.CurrentSpeed, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FallingIntoAPitEndsTheRun(bool mecha) {
		Load(1);
		Values.StartWithMecha = mecha;
		StartRun();
		// With nothing tuned, level 1 as loaded here ends the run by a fall, which FellDown and a
		// y below -5 confirm.
		RunUntil(() => Game.IsDead, 20);
		Assert.True(Game.FellDown);
		Assert.Equal(mecha, Game.Player is Mecha);
		Assert.True(Game.Player.transform.position.y < -5);
		Assert.Equal(0, Game.Player.CurrentLives);
		Assert.Equal("appear", Trigger(InGameFader.Instance.GameOver));
	}

	[Fact]
	public void RestartSavesTheAdWaitAndReloadsTheGame() {
		Load(1);
		float loaded = Time.time;
		StartRun();
		RunUntil(() => Game.IsDead, 20);
		InGameManager ended = Game;
		// The ad wait counts down from 30 since loading, less 0.02 s; dying 10.02 s after loading
		// leaves 30 - 10 = 20, so after the 0.5 s of restart the saved wait should be about 19.5.
		float left = 30 - (Time.time - loaded - 0.02f);
		Do("click restart");
		Assert.Equal("mute", Trigger(AudioManager.Instance.MainMusic));
		Assert.Equal("appear", Trigger(InGameFader.Instance.PitchBlack));
		Do("wait 0.52");
		Assert.NotSame(ended, Game);
		Assert.Equal(left - 0.5f, PlayerPrefs.GetFloat("TimeTillNextAd"), 1);
		Assert.Contains("| running no | dead no |", Do("status"));
	}

	[Fact]
	public void ShareAfterTheRunPostsToFacebookAndOpensTheTweet() {
		Load(1, RuntimePlatform.Android);
		Do("wait 0.1", "jump down", "jump up");
		RunUntil(() => Game.IsDead, 20);
		Do("wait 1");
		string score = Game.ScoreText.text;
		Assert.Equal("", Printed(() => Do("click share-facebook")));
		Environment.SetEnvironmentVariable("FB_FIRST_NAME", "Ana");
		Assert.StartsWith("Facebook post: I scored " + score + " on ", Printed(() => Do("click share-facebook")));
		Assert.True(FB.IsLoggedIn);
		string url = Printed(() => Do("click share-twitter")).Trim();
		Assert.StartsWith("OpenURL: twitter://post?url=http%3A%2F%2Fplay.google.com%2F", url);
		Assert.Contains("&text=I%20scored%20" + score + "%20on%20", url);
		// Substring(9) drops the "OpenURL: " prefix, nine characters, leaving only the URL to
		// check for spaces and form.
		Assert.DoesNotContain(" ", url.Substring(9));
		Assert.True(Uri.IsWellFormedUriString(url.Substring(9), UriKind.Absolute));
		Load(1);
		Assert.Equal("share-twitter cannot be clicked", Do("wait 0.1", "click share-twitter"));
	}

	[Fact]
	public void CameraFitsNarrowScreensAndShakesDecay() {
		LoadFlat();
		Screen.width = 1024;
		Screen.height = 768;
		Do("wait 0.02");
		Camera camera = Game.Camera.GetComponent<Camera>();
		// The expected value shows 20.5 units across at depth 10: on 1024 by 768, half-height is
		// 20.5 / 1.333 / 2 = 7.69, so the field of view is 2 × atan(0.769) ≈ 75.1 degrees.
		Assert.Equal(2 * Math.Atan(20.5 / (1024 / 768.0) / 2 / 10) * 180 / Math.PI, camera.fieldOfView, 3);
		Vector3 rest = Game.Camera.transform.position;
		Values.SpawnMinesChance = 1;
		StartRun();
		RunUntil(() => !Game.Camera.transform.position.Equals(rest), 6);
		Do("wait 0.2");
		Vector3 settled = Game.Camera.transform.position;
		Do("wait 0.1");
		Assert.Equal(settled, Game.Camera.transform.position);
	}
}
