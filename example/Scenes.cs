/*
 * Builds the menu (level 0) and game (level 1) scenes in code for Engine. Register binds each
 * level index to its builder and switches off collisions between listed layer pairs. The builders
 * make GameObjects through Make and small helpers that add colliders, bodies, animators and canvas
 * groups, then fill the game classes' public fields by hand. Objects that are only copied at
 * runtime (blocks, bullets, explosions, pickups, enemies) go through Prefab, which takes them out
 * of the scene list so that they appear only through Instantiate. The builders run inside
 * Engine.LoadLevel while Engine.Building is set, so Awake and OnEnable arrive only after the whole
 * scene exists.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the menu (level 0) and game (level 1) scenes, built from the game's own classes
/// with the values that the inspector would hold.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Layer numbers shared by Box, the ignore table below and Commands.Look, which finds ground by
	/// the Terrain layer; the players' ground mask is 1 &lt;&lt; Terrain = 256.
	/// </summary>
	public const int Terrain = 8, PlayerLayer = 9, PlayerBullets = 10, Enemies = 11, EnemyBullets = 12, Pickups = 13, Wiper = 14, Fall = 15;
	/// <summary>
	/// The y of every block's top surface; block origins sit here, and players start at GroundTop +
	/// size / 2 so that their bottom edge rests on it.
	/// </summary>
	public const float GroundTop = -3;
	/// <summary>
	/// Commands.Look measures camera shake as the offset from this point, and z = -10 puts the z =
	/// 0 play plane 10 units in front of the camera.
	/// </summary>
	public static readonly Vector3 CameraRest = new Vector3(0, 0, -10);

	public static void Register() {
		Engine.RegisterLevel(0, BuildMenu);
		Engine.RegisterLevel(1, BuildGame);
		// Pairs that never collide. Pairs left out still collide: the player layer meets terrain,
		// enemies, enemy bullets, pickups and the fall zone, and player bullets meet enemies and
		// terrain.
		int[][] ignored = {
			new[] { PlayerLayer, PlayerBullets }, new[] { PlayerBullets, PlayerBullets }, new[] { EnemyBullets, EnemyBullets },
			new[] { PlayerBullets, EnemyBullets }, new[] { Enemies, EnemyBullets }, new[] { Enemies, Enemies }, new[] { Terrain, Terrain },
			new[] { Pickups, PlayerBullets }, new[] { Pickups, EnemyBullets }, new[] { Pickups, Enemies }, new[] { Pickups, Pickups },
			new[] { Wiper, PlayerLayer }, new[] { Wiper, PlayerBullets }, new[] { Wiper, EnemyBullets }, new[] { Wiper, Pickups },
			new[] { Fall, PlayerBullets }, new[] { Fall, EnemyBullets }, new[] { Fall, Enemies }, new[] { Fall, Pickups },
		};
		foreach (int[] pair in ignored) Physics2D.IgnoreLayerCollision(pair[0], pair[1]);
	}

	/// <summary>
	/// x, y and z are an offset from the parent's world position, so a MineSpot made at (1, 0.25)
	/// under a block at (0, -3) sits at (1, -2.75).
	/// </summary>
	private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y, z);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Box also moves the whole object onto the given layer, so an object should take boxes of only
	/// one layer.
	/// </summary>
	private static BoxCollider2D Box(GameObject go, int layer, float width, float height, bool trigger, float offsetX = 0, float offsetY = 0) {
		go.layer = layer;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(offsetX, offsetY);
		box.isTrigger = trigger;
		return box;
	}

	private static Rigidbody2D Body(GameObject go, bool kinematic, float gravityScale) {
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.isKinematic = kinematic;
		body.gravityScale = gravityScale;
		return body;
	}

	/// <summary>
	/// Every animated component gets its own Animator on the same object, added before the
	/// component.
	/// </summary>
	private static T Animated<T>(GameObject go) where T : Component, new() {
		go.AddComponent<Animator>();
		return go.AddComponent<T>();
	}

	private static T Canvas<T>(string name, float fadeDuration, Transform parent = null) where T : FadingCanvas, new() {
		T canvas = Animated<T>(Make(name, parent));
		canvas.FadeDuration = fadeDuration;
		return canvas;
	}

	private static FadingMusic Music(string name, Transform parent = null) {
		GameObject go = Make(name, parent);
		go.AddComponent<AudioSource>();
		FadingMusic music = Animated<FadingMusic>(go);
		music.FadeDuration = 1;
		return music;
	}

	/// <summary>
	/// Shown and blocksRaycasts are always set together: shown gives alpha 1 and clickable, hidden
	/// gives alpha 0 and unclickable. Commands.Shown reads the alpha and Commands.Press reads
	/// blocksRaycasts.
	/// </summary>
	private static CanvasGroup Group(string name, bool shown, Transform parent = null) {
		CanvasGroup group = Make(name, parent).AddComponent<CanvasGroup>();
		group.alpha = shown ? 1 : 0;
		group.blocksRaycasts = shown;
		return group;
	}

	/// <summary>
	/// Wires every MainMenu field to a child of the menu object; the ambience starts playing as
	/// soon as it is built.
	/// </summary>
	private static void BuildMenu() {
		Make("MainMenuValues").AddComponent<MainMenuValues>();
		FadingMusic ambience = Music("Ambience");
		ambience.GetComponent<AudioSource>().Play();
		UIBlocker blocker = Canvas<UIBlocker>("UIBlocker", 0.5f);
		MainMenuPitchBlack pitchBlack = Canvas<MainMenuPitchBlack>("PitchBlack", 0.5f);
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.WelcomeBack = Make("WelcomeBack", menu.transform).AddComponent<Text>();
		menu.LoginButton = Group("LoginButton", true, menu.transform);
		menu.LogoutButton = Group("LogoutButton", true, menu.transform);
		menu.UIBlocker = blocker;
		menu.PitchBlack = pitchBlack;
		menu.Ambience = ambience;
		menu.PlaySound = Make("PlaySound", menu.transform).AddComponent<AudioSource>();
		menu.LoginSound = Make("LoginSound", menu.transform).AddComponent<AudioSource>();
		menu.LogoutSound = Make("LogoutSound", menu.transform).AddComponent<AudioSource>();
	}

	/// <summary>
	/// Every tuning number sits on this one InGameValues object. PlayerScreenPosition -6 matches
	/// the x at which Player places both characters.
	/// </summary>
	private static InGameValues Values() {
		InGameValues v = Make("InGameValues").AddComponent<InGameValues>();
		v.TargetApect = 16f / 9f;
		v.TargetHorizontalUnits = 20.5f;
		v.InitialSpeed = 6;
		v.SpeedIncrement = 0.1f;
		v.PlayerMaxLives = 3;
		v.PlayerScreenPosition = -6;
		v.PlayerRepositionSpeed = 1;
		v.CatJumpSpeed = 9;
		v.CatJumpDuration = 0.45f;
		v.CatDoubleJumps = 1;
		v.MechaJumpSpeed = 8;
		v.MechaJumpDuration = 0.4f;
		v.MechaDoubleJumps = 0;
		v.CatBulletDamage = 1;
		v.CatBulletShootingForce = 750;
		v.CatGunFireFrequency = 4;
		v.CatGunTotalBullets = 20;
		v.MechaBulletDamage = 3;
		v.MechaBulletShootingForce = 900;
		v.MechaGunFireFrequency = 6;
		v.MechaGunTotalBullets = 30;
		v.DroneBulletShootingForce = 300;
		v.DroneGunFireFrequency = 0.5f;
		v.DroneGunTotalBullets = 8;
		v.DroneMovementSpeed = 4;
		v.DroneShakeIntensity = 0.2f;
		v.DroneShakeDecay = 0.02f;
		v.DroneMaxHealth = 3;
		v.MineShakeIntensity = 0.3f;
		v.MineShakeDecay = 0.03f;
		v.MineMaxHealth = 1;
		v.DroneSpawnPeriod = 6;
		v.DroneRelocatePeriod = 3;
		v.DroneFirstSpawn = 4;
		v.VisibleBlocks = 7;
		v.MaxContinuousMineBlocks = 2;
		v.MaxContinuousEmptyBlocks = 3;
		v.MaxContinuousNoLifeBlocks = 8;
		v.MaxContinuousNoMechaBlocks = 20;
		v.MinSpaceBetweenMechas = 10;
		v.SpawnLifeChance = 0.1f;
		v.SpawnMinesChance = 0.3f;
		v.SpawnMechaChance = 0.05f;
		v.DronePoints = 100;
		v.BossPoints = 1000;
		v.MinePoints = 50;
		v.DistancePoints = 10;
		v.PointsIndicatorSpeed = 5;
		v.DistancePointsUpdatePeriod = 0.5f;
		v.BrakeTime = 1.5f;
		v.MechaStepShakeIntensity = 0.05f;
		v.MechaStepShakeDecay = 0.01f;
		v.MechaExplosionShakeIntensity = 0.5f;
		v.MechaExplosionShakeDecay = 0.05f;
		v.MechaBulletShakeIntensity = 0.05f;
		v.MechaBulletShakeDecay = 0.01f;
		v.PlayerInvulnerableTime = 2;
		v.BossBulletShootingForce = 350;
		v.BossBigGunFireFrequency = 1;
		v.BossSmallGunFireFrequency = 2;
		v.BossBigGunTotalBullets = 10;
		v.BossSmallGunTotalBullets = 40;
		v.BossMovementSpeed = 2;
		v.BossShakeIntensity = 0.5f;
		v.BossShakeDecay = 0.02f;
		v.BossMaxHealth = 30;
		v.BossSpawnPeriod = 40;
		v.BossPreparationPeriod = 3;
		v.BossRelocatePeriod = 4;
		v.BossSwitchWeaponPeriod = 5;
		v.BossGroanPeriod = 6;
		v.BossDyingTime = 2;
		return v;
	}

	private static void BuildGame() {
		// Values is built first, so InGameValues exists before the objects made below.
		Values();

		// Every stem and sound that the AudioManager names, wired by field name as the scene is.
		AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
		// Reflection fills every public field of AudioManager: a FadingMusic field gets a Music
		// child named after the field, an AudioSource field gets a plain source, and fields of
		// other types are left alone. A new field of either type is therefore wired without
		// touching this code.
		foreach (FieldInfo f in typeof(AudioManager).GetFields()) {
			if (f.FieldType == typeof(FadingMusic)) f.SetValue(audio, Music(f.Name, audio.transform));
			else if (f.FieldType == typeof(AudioSource)) f.SetValue(audio, Make(f.Name, audio.transform).AddComponent<AudioSource>());
		}
		// Only the main music starts playing; the other stems stay silent until the game plays
		// them.
		audio.MainMusic.GetComponent<AudioSource>().Play();

		AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
		ads.FirstAdInterval = 30;
		ads.RegularInterval = 60;
		ads.NextTryInterval = 10;

		InGameFader fader = Make("InGameFader").AddComponent<InGameFader>();
		// The share buttons start hidden and unclickable, so "click share-facebook" answers
		// "cannot be clicked" until something shows their groups.
		fader.ShareFB = Group("ShareFB", false, fader.transform);
		fader.ShareTwitter = Group("ShareTwitter", false, fader.transform);
		fader.PitchBlack = Canvas<InGamePitchBlack>("PitchBlack", 0.5f, fader.transform);
		fader.Tutorial = Canvas<TutorialCanvas>("Tutorial", 0.5f, fader.transform);
		// The game-over canvas fades over 1 s, while the other canvases take 0.5 s.
		fader.GameOver = Canvas<GameOverCanvas>("GameOver", 1, fader.transform);

		InGameManager game = Make("InGameManager").AddComponent<InGameManager>();
		// The camera starts exactly at CameraRest, so the shake that Look reports starts at zero.
		GameObject camera = Make("Camera", null, CameraRest.x, CameraRest.y, CameraRest.z);
		camera.AddComponent<Camera>().fieldOfView = 60;
		game.Camera = camera.AddComponent<MainSceneCamera>();

		game.ScoreText = Make("ScoreText").AddComponent<Text>();
		game.GameOverScoreText = Make("GameOverScoreText").AddComponent<Text>();
		game.ScoreManager = Make("ScoreManager").AddComponent<ScoreManager>();
		game.LivesCounter = Make("Lives").AddComponent<LivesManager>();
		// Three counters, matching PlayerMaxLives = 3.
		game.LivesCounter.LifeCounters = new LifeCounter[3];
		for (int i = 0; i < 3; i++) game.LivesCounter.LifeCounters[i] = Animated<LifeCounter>(Make("Life" + i, game.LivesCounter.transform));

		BuildPlatforms(game);
		BuildEnemies(game);
		// The player bullet tags differ from "DroneBullet", which Commands.Look uses to tell
		// player bullets from enemy bullets.
		game.Cat = Player<Cat, CatGun>("Cat", 0.8f, "CatBullet", Explosions<CatBulletExplosion>("CatBulletExplosion"));
		game.Mecha = Player<Mecha, MechaGun>("Mecha", 1.2f, "MechaBullet", Explosions<MechaBulletExplosion>("MechaBulletExplosion"));
		// Both characters are built and stay in the scene; the cat starts as the active player.
		game.Player = game.Cat;
		game.MechaExplosion = Animated<Explosion>(Make("MechaExplosion"));

		// The wiper is a 24 × 14 trigger centred at the origin. Through the ignore table, its
		// layer meets only terrain, enemies and the fall zone.
		GameObject wiper = Make("ScreenWiper");
		wiper.tag = "ScreenWiper";
		Box(wiper, Wiper, 24, 14, true);
		game.ScreenWiper = Animated<ScreenWiper>(wiper);
		game.ScreenWiper.WipeAnimationDuration = 0.5f;

		game.BackgroundLayers = new BackgroundLayer[3];
		for (int i = 0; i < 3; i++) game.BackgroundLayers[i] = Make("Background" + i).AddComponent<BackgroundLayer>();
		Make("JumpButton").AddComponent<JumpButton>();
		Make("SocialMedia").AddComponent<SocialMedia>();
		// A 60-unit-wide trigger at y = -9. The Fall layer ignores bullets, enemies and pickups,
		// so of the moving objects only a player dropping through a pit reaches it.
		GameObject bottom = Make("LevelBottom", null, 0, -9);
		Box(bottom, Fall, 60, 2, true);
		bottom.AddComponent<FallDetector>();
	}

	private static T Prefab<T>(T component) where T : Component {
		Engine.MarkPrefab(component.gameObject);
		return component;
	}

	/// <summary>
	/// A square trigger on the Pickups layer, which the ignore table keeps from touching anything
	/// but the player, terrain and the fall zone.
	/// </summary>
	private static T Pickup<T>(string name, float size) where T : PowerUp, new() {
		GameObject go = Make(name);
		Box(go, Pickups, size, size, true);
		return Prefab(Animated<T>(go));
	}

	/// <summary>A block 4 units wide whose top is its origin; ground holds the solid spans' left and right ends.</summary>
	private static PlatformsBlock Block(string name, float[] ground, float[] mines, float[] lives, bool suit, Mine mine, ExtraLife life, MechaSuit mechaSuit) {
		// The kinematic body with no gravity lets the block be moved without falling.
		GameObject go = Make(name, null, 0, GroundTop);
		Body(go, true, 0);
		// ground holds (left, right) pairs, and each pair becomes a 1-unit-thick box whose top is
		// the block's origin. The pit block's {-2, -1, 1, 2} gives two 1-wide boxes centred at x =
		// -1.5 and 1.5, leaving a gap from -1 to 1.
		for (int i = 0; i < ground.Length; i += 2)
			Box(go, Terrain, ground[i + 1] - ground[i], 1, false, (ground[i] + ground[i + 1]) / 2, -0.5f);
		PlatformsBlock block = go.AddComponent<PlatformsBlock>();
		block.MineType = mine;
		block.ExtraLifeType = life;
		block.MinesSpots = new Transform[mines.Length];
		// Mine spots sit 0.25 above the surface, life spots 0.4 above it, and the suit spot 0.7
		// above its centre.
		for (int i = 0; i < mines.Length; i++) block.MinesSpots[i] = Make("MineSpot", go.transform, mines[i], 0.25f).transform;
		block.ExtraLivesSpots = new Transform[lives.Length];
		for (int i = 0; i < lives.Length; i++) block.ExtraLivesSpots[i] = Make("LifeSpot", go.transform, lives[i], 0.4f).transform;
		// When suit is false, MechaSuitType and MechaSuitSpot stay unset.
		if (suit) {
			block.MechaSuitType = mechaSuit;
			block.MechaSuitSpot = Make("SuitSpot", go.transform, 0, 0.7f).transform;
		}
		return Prefab(block);
	}

	private static void BuildPlatforms(InGameManager game) {
		GameObject mineObject = Make("Mine");
		mineObject.tag = "Mine";
		Box(mineObject, Enemies, 0.5f, 0.5f, false);
		Mine mine = Prefab(Animated<Mine>(mineObject));
		ExtraLife life = Pickup<ExtraLife>("ExtraLife", 0.6f);
		MechaSuit suit = Pickup<MechaSuit>("MechaSuit", 0.8f);
		float[] flat = { -2, 2 };
		float[] none = { };
		// The plain block has one mine spot at x = 1, one life spot at x = -1 and a suit spot; the
		// boss floor has no spots at all.
		PlatformsBlock plain = Block("Block", flat, new[] { 1f }, new[] { -1f }, true, mine, life, suit);
		PlatformsBlock pit = Block("PitBlock", new float[] { -2, -1, 1, 2 }, none, new[] { 0f }, false, mine, life, suit);
		PlatformsBlock bossFloor = Block("BossFloor", flat, none, none, false, mine, life, suit);

		game.PlatformsSpawner = Make("PlatformsSpawner", null, 12, GroundTop).AddComponent<PlatformsSpawner>();
		// The blocks are listed in the order plain, pit, boss floor.
		game.PlatformsSpawner.BlocksTypes = new[] { plain, pit, bossFloor };
		game.InitialSurroundings = new PlatformsBlock[6];
		// The six plain copies are centred at x = -12, -8, ..., 8, so their ground covers -14 to
		// 10. Instantiate does not wake them while Engine.Building is set; LoadLevel wakes every
		// active scene object once the builder returns.
		for (int i = 0; i < 6; i++)
			game.InitialSurroundings[i] = (PlatformsBlock)Object.Instantiate(plain, new Vector3(-12 + 4 * i, GroundTop, 0), Quaternion.identity);
	}

	/// <summary>
	/// Bullets have a dynamic body with no gravity and a square trigger on the given layer.
	/// </summary>
	private static Bullet BulletPrefab(string name, string tag, int layer, float size) {
		GameObject go = Make(name);
		go.tag = tag;
		Body(go, false, 0);
		Box(go, layer, size, size, true);
		go.AddComponent<SpriteRenderer>();
		return Prefab(go.AddComponent<Bullet>());
	}

	private static T Explosions<T>(string name) where T : BulletExplosion, new() {
		GameObject go = Make(name);
		Body(go, true, 0);
		T explosion = Animated<T>(go);
		explosion.ExplosionAnimationDuration = 0.3f;
		return Prefab(explosion);
	}

	/// <summary>A gun facing right with its muzzle ahead along its forward axis.</summary>
	private static T Gun<T>(Transform owner, float x, float y, Bullet bullet, BulletExplosion explosion) where T : Gun, new() {
		GameObject go = Make(typeof(T).Name, owner, x, y);
		// LookRotation points the gun's forward axis along +x, so the muzzle placed 0.6 along
		// forward sits 0.6 to the right. On a player the gun is 0.2 ahead, putting the muzzle 0.8
		// right of the player's centre.
		go.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0), Vector3.up);
		T gun = go.AddComponent<T>();
		gun.BulletType = bullet;
		gun.BulletExplosionType = explosion;
		gun.BulletsOrigin = Make("Muzzle", go.transform).transform;
		gun.BulletsOrigin.position = go.transform.position + go.transform.forward * 0.6f;
		gun.BulletsOrigin.rotation = go.transform.rotation;
		return gun;
	}

	/// <summary>
	/// Each enemy is a kinematic trigger on the Enemies layer with its own Explosion child.
	/// </summary>
	private static T Enemy<T>(string name, float width, float height) where T : RelocatingEnemy, new() {
		GameObject go = Make(name);
		Body(go, true, 0);
		Box(go, Enemies, width, height, true);
		go.AddComponent<SpriteRenderer>();
		T enemy = Animated<T>(go);
		enemy.Explosion = Animated<Explosion>(Make("Explosion", go.transform));
		return enemy;
	}

	/// <summary>
	/// The xy pairs are world coordinates, because each spot is made without a parent and attached
	/// afterwards: DroneSpot0 is at (3, 3) although the drone spawner stands at (14, 3). An odd
	/// trailing value is ignored.
	/// </summary>
	private static Transform[] Spots(string name, Transform parent, params float[] xy) {
		Transform[] spots = new Transform[xy.Length / 2];
		for (int i = 0; i < spots.Length; i++) {
			spots[i] = Make(name + i, null, xy[2 * i], xy[2 * i + 1]).transform;
			spots[i].parent = parent;
		}
		return spots;
	}

	private static void BuildEnemies(InGameManager game) {
		Bullet droneBullet = BulletPrefab("DroneBullet", "DroneBullet", EnemyBullets, 0.2f);
		// The boss bullet also carries the "DroneBullet" tag, so Look counts it among the enemy
		// bullets.
		Bullet bossBullet = BulletPrefab("BossBullet", "DroneBullet", EnemyBullets, 0.4f);
		DroneBulletExplosion hit = Explosions<DroneBulletExplosion>("DroneBulletExplosion");

		Drone drone = Enemy<Drone>("Drone", 1, 0.6f);
		drone.DeathAnimationDuration = 0.5f;
		drone.Gun = Gun<DroneGun>(drone.transform, 0, 0, droneBullet, hit);
		game.DroneSpawner = Make("DroneSpawner", null, 14, 3).AddComponent<DroneSpawner>();
		game.DroneSpawner.DroneType = Prefab(drone);
		game.DroneSpawner.PositioningSpots = Spots("DroneSpot", game.DroneSpawner.transform, 3, 3, 6, 1, 8, 4);

		Boss boss = Enemy<Boss>("Boss", 2, 2);
		boss.DeathAnimationDuration = 1;
		// The big gun sits 0.5 above the boss's centre and the small gun 0.5 below it.
		boss.BigGun = Gun<BossBigGun>(boss.transform, 0, 0.5f, bossBullet, hit);
		boss.SmallGun = Gun<BossSmallGun>(boss.transform, 0, -0.5f, droneBullet, hit);
		boss.SmallGun.AdditionalBulletOrigins = new Transform[2];
		for (int i = 0; i < 2; i++) {
			// Turned 20 degrees either way about the gun's x axis, which fans the shots out in the play plane.
			float half = (float)System.Math.PI / 180 * (i == 0 ? 10 : -10);
			Transform origin = Make("Origin" + i, boss.SmallGun.transform).transform;
			origin.position = boss.SmallGun.BulletsOrigin.position;
			// Multiplying onto the gun's rotation makes the turn relative to the gun's own facing,
			// and each origin starts at the main muzzle's position.
			origin.rotation = boss.SmallGun.transform.rotation * new Quaternion((float)System.Math.Sin(half), 0, 0, (float)System.Math.Cos(half));
			boss.SmallGun.AdditionalBulletOrigins[i] = origin;
		}
		game.BossSpawner = Make("BossSpawner", null, 15, 1).AddComponent<BossSpawner>();
		game.BossSpawner.BossTypes = new Boss[] { Prefab(boss) };
		game.BossSpawner.PositioningSpots = Spots("BossSpot", game.BossSpawner.transform, 6, 1, 7, 3.5f, 4, 2.5f);
		// The health bar starts hidden, so Status omits the boss percentage until something shows
		// it.
		game.BossSpawner.BossHealthBar = Group("BossHealthBar", false, game.BossSpawner.transform);
		game.BossSpawner.BossCurrentHealth = Make("BossCurrentHealth", game.BossSpawner.BossHealthBar.transform).AddComponent<Image>();
	}

	private static TPlayer Player<TPlayer, TGun>(string name, float size, string bulletTag, BulletExplosion explosion) where TPlayer : RunningPlayer, new() where TGun : PlayerGun, new() {
		// The player starts at x = -6 with its bottom edge on the ground: the 0.8 cat is centred
		// at y = -2.6.
		GameObject go = Make(name, null, -6, GroundTop + size / 2);
		go.tag = "Player";
		Body(go, false, 3);
		Box(go, PlayerLayer, size, size, false);
		TPlayer player = Animated<TPlayer>(go);
		// GroundCheck marks the bottom edge of the player's box.
		player.GroundCheck = Make("GroundCheck", go.transform, 0, -size / 2).transform;
		player.Terrain = 1 << Terrain;
		// The gun is made as a child of the player and is not kept here; each character gets its
		// own bullet prefab named after it.
		Gun<TGun>(go.transform, 0.2f, 0.1f, BulletPrefab(name + "Bullet", bulletTag, PlayerBullets, 0.2f), explosion);
		return player;
	}
}
