/*
 * Tests the game's spawning, shooting, ad and HUD rules by loading a level, tuning Values, and
 * driving the game through the Playing helpers. Spawn forces the spawner to place one block at a
 * time and records what each new block carries, one character per block, so a test can compare the
 * whole sequence with an expected pattern. The other tests simulate input and waiting, then read
 * velocities, saved PlayerPrefs, printed output or animator triggers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Playing {
	/// <summary>Spawns blocks as blocks passing the reset position do, and notes what each carries.</summary>
	private static (string mines, string lives, string suits) Spawn(int count) {
		PlatformsSpawner spawner = Game.PlatformsSpawner;
		// If no block sits at the spawner's x yet, the first initial surroundings block is
		// disabled instead.
		PlatformsBlock block = Spawned() ?? Game.InitialSurroundings[0];
		string mines = "", lives = "", suits = "";
		for (int i = 0; i < count; i++) {
			// Disabling the current block makes the spawner place a new one at its own x, which
			// Spawned then finds, so each pass adds exactly one character to each string.
			spawner.OnPlatformsBlockDisabled(block, 0);
			block = Spawned();
			mines += Active<Mine>().Any(m => m.transform.parent == block.transform) ? 'M' : '.';
			lives += Active<ExtraLife>().Any(m => m.transform.parent == block.transform) ? 'L' : '.';
			suits += Active<MechaSuit>().Any(m => m.transform.parent == block.transform) ? 'S' : '.';
		}
		return (mines, lives, suits);
	}

	private static PlatformsBlock Spawned() {
		// Returns null when no active block shares the spawner's x, and throws when more than one
		// does.
		return Active<PlatformsBlock>().SingleOrDefault(b => b.transform.position.x == Game.PlatformsSpawner.transform.position.x);
	}

	[Fact]
	public void MinedBlocksRunUpToTheirMaximumThenBreak() {
		LoadFlat();
		Values.SpawnMinesChance = 1;
		Values.MaxContinuousMineBlocks = 3;
		Do("wait 0.02");
		// With chance 1 and a run limit of 3, every fourth block is forced clear, so "MMM."
		// repeats.
		Assert.Equal("MMM.MMM.MMM.", Spawn(12).mines);
		Values.SpawnMinesChance = 0;
		Assert.Equal("..M...M.", Spawn(8).mines);
	}

	[Fact]
	public void ACertainChanceAlwaysSpawnsItsItem() {
		LoadFlat();
		Values.SpawnMinesChance = 1;
		// The run limit of 1000 exceeds the 400 blocks, so it never forces a clear block here.
		Values.MaxContinuousMineBlocks = 1000;
		Values.SpawnLifeChance = 1;
		Values.SpawnMechaChance = 1;
		Values.MinSpaceBetweenMechas = 0;
		Do("wait 0.02");
		(string mines, string lives, string suits) = Spawn(400);
		Assert.Equal(new string('M', 400), mines);
		Assert.Equal(new string('L', 400), lives);
		Assert.Equal(new string('S', 400), suits);
	}

	[Fact]
	public void LivesAndSuitsKeepTheirSpacingAndStayAwayFromTheMecha() {
		LoadFlat();
		Values.SpawnLifeChance = 0;
		Values.SpawnMechaChance = 0;
		Values.MaxContinuousNoLifeBlocks = 3;
		Values.MinSpaceBetweenMechas = 2;
		Values.MaxContinuousNoMechaBlocks = 5;
		Do("wait 0.02");
		(_, string lives, string suits) = Spawn(16);
		// With both chances 0, a life still comes after each run of 3 empty blocks, a period of 4,
		// while suits come every sixth block.
		Assert.Equal("...L...L...L...L", lives);
		Assert.Equal("...S.....S.....S", suits);
		// Once the cat is in the mecha, the next 8 blocks get no life and no suit.
		Game.EnterMecha(Game.Cat.transform.position);
		(_, lives, suits) = Spawn(8);
		Assert.Equal("........", lives);
		Assert.Equal("........", suits);
	}

	[Fact]
	public void AReusedBulletFliesOnlyAlongItsNewAim() {
		LoadFlat();
		Do("mouse down 1200 700", "wait 1.5", "mouse up", "mouse down 1200 300", "wait 1.5");
		Bullet[] bullets = Active<Bullet>().Where(b => b.gameObject.tag == "CatBullet").ToArray();
		Assert.NotEmpty(bullets);
		foreach (Bullet bullet in bullets) {
			Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
			// Speed must equal force times frame time to three places, so no velocity is left over
			// from the first aim.
			Assert.Equal(Values.CatBulletShootingForce * Engine.FrameTime, velocity.magnitude, 3);
		}
	}

	[Fact]
	public void AdsWaitTheirIntervalAndTheSavedWaitCarriesOver() {
		Load(1);
		AdsManager ads = AdsManager.Instance;
		Do("wait 29.9");
		// At 29.9 s nothing is shown, and at 30.1 s the interstitial is.
		Assert.Equal("", Printed(ads.TryShowInterstitial));
		Do("wait 0.2");
		Assert.Contains("interstitial shown", Printed(ads.TryShowInterstitial));
		Do("wait 45");
		ads.PersistTime();
		// 45 s after an ad, the saved wait is 15 s, and after the reload the next ad comes once
		// that wait has passed.
		Assert.Equal(15, PlayerPrefs.GetFloat("TimeTillNextAd"), 1);
		Engine.LoadLevel(1);
		Do("wait 14.8");
		Assert.Equal("", Printed(AdsManager.Instance.TryShowInterstitial));
		Do("wait 0.4");
		Assert.Contains("interstitial shown", Printed(AdsManager.Instance.TryShowInterstitial));
		Do("wait 61");
		AdsManager.Instance.PersistTime();
		Assert.Equal(60, PlayerPrefs.GetFloat("TimeTillNextAd"), 1);
	}

	[Fact]
	public void LivesHudStaysWithinItsIcons() {
		Load(1);
		Do("wait 0.02");
		LifeCounter[] icons = Game.LivesCounter.LifeCounters;
		Game.LivesCounter.GainLife();
		Assert.All(icons, i => Assert.Null(Trigger(i)));
		for (int i = 0; i < 4; i++) Game.LivesCounter.LoseLife();
		// Four losses on these icons leave every icon on loseLife.
		Assert.All(icons, i => Assert.Equal("loseLife", Trigger(i)));
		Game.LivesCounter.GainLife();
		// One gain after that sets gainLife on the first icon only.
		Assert.Equal(new[] { "gainLife", "loseLife", "loseLife" }, icons.Select(Trigger));
	}

	[Theory]
	[InlineData(false, 3)]
	[InlineData(true, 1)]
	public void PlayerBulletsDamageByTheirTag(bool mecha, int shotsToKill) {
		LoadFlat();
		Values.StartWithMecha = mecha;
		Values.DroneFirstSpawn = 0.1f;
		Values.DroneRelocatePeriod = 100;
		// Both guns fire at the same rate, so the number of shots needed depends only on which
		// bullet is used.
		Values.MechaGunFireFrequency = Values.CatGunFireFrequency;
		StartRun();
		RunUntil(() => Active<Drone>().Length == 1, 1);
		Drone drone = Active<Drone>()[0];
		RunUntil(() => (drone.transform.position - Game.DroneSpawner.PositioningSpots[0].position).magnitude < 0.1f, 4);
		string aim = MouseDownAt(Game.DroneSpawner.PositioningSpots[0].position);
		if (shotsToKill > 1) Do(aim, "wait " + (shotsToKill - 1) * 0.25f, "mouse up", "wait 1");
		// After the first burst the drone must still be alive, and the burst below must explode
		// it.
		Assert.NotEqual("explode", Trigger(drone));
		Do(aim, "wait 0.1", "mouse up", "wait 1");
		Assert.Equal("explode", Trigger(drone));
	}
}
