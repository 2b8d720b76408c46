/*
 * Runs the hero's game scripts through the test Host. Each test loads a scene or builds objects,
 * feeds touches, keys or axes, advances frames, and then checks positions, animation names, static
 * counters, screen lines and the Host log. The game keeps its state in static fields that outlive
 * scenes, so the constructor sets those statics back to starting values before every test. Small
 * helpers turn a control's GUI rectangle into a touch point and tap with finger 1 while finger 0
 * stays on the joystick. Clean ends each test by failing on any logged exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one and no test
	/// sees another's statics.
	/// </summary>
	public HeroTests()
	{
		// The Host is reset first so the scenes are registered on a cleared engine.
		Host.Reset();
		Scenes.Register();
		PlayerNewScript.grounded = PlayerNewScript.heroStart = PlayerNewScript.playerMoveForward = false;
		PlayerNewScript.hittingEnemy = PlayerNewScript.hittingTriggers = PlayerNewScript.jumpNow = PlayerNewScript.jumping = false;
		PlayerNewScript.movement = PlayerNewScript.moveDirection = Vector3.zero;
		PlayerNewScript.facingAngle = PlayerNewScript.enemyKilled = 0;
		HeroAnimation.heroAnimationName = HeroRidingCamelAnimation.heroCamelAnimationName = null;
		HeroAnimation.heroAction = HeroAnimation.movingJump = false;
		// -1 matches neither finger id the tests use (0 for the stick, 1 for taps), so no button
		// starts out held.
		JumpButton.touchIndex = PunchButton.touchIndex = KickButton.touchIndex = GhotraButton.touchIndex = GunButton.touchIndex = BatButton.touchIndex = -1;
		Health.alive = true;
		// Every cut scene's shown/loading flags (statics that outlive scenes) off.
		foreach (System.Type t in typeof(CutScene1).Assembly.GetTypes())
			if (t.Name.StartsWith("CutScene"))
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
					if (f.FieldType == typeof(bool)) f.SetValue(null, false);
		Health.pausePressed = false;
		// Tests measure hits against this start value; one checks that a punch lifts the count
		// above 10.
		EnemyPatrolScript.enemyHitCount = 10;
		EnemyPatrolScript.enemyDead = EnemyPatrolScript.enemyHit = false;
		BackgroundEnemyAI.initEndOne = BackgroundEnemyAI.initEndTwo = BackgroundEnemyAI.initEndThree = false;
		FadingScript.showingLevel = false;
	}

	/// <summary>
	/// This scans the whole log, so an exception logged at any frame fails the test even when every
	/// assert passed.
	/// </summary>
	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }
	static int Count(string name) { return Host.Objects.Count(o => o.name == name); }
	static int Plays(string clip) { return Host.Log.Count(l => l == "PlayOneShot " + clip); }
	static bool Shown(string tex) { return Host.Screen.Contains("guitexture " + tex); }

	/// <summary>
	/// This gives the centre of the control's pixel inset; for example, an inset of (10, 20, 100,
	/// 50) gives (60, 45).
	/// </summary>
	static Vector2 Centre(string control)
	{
		Rect r = Host.Find(control).GetComponent<GUITexture>().pixelInset;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	// A tap with finger 1 (the stick keeps finger 0).
	static void Tap(Vector2 at) { Host.TouchBegin(1, at); Host.Frame(); Host.TouchEnd(1); Host.Frame(); }
	static void Tap(string control) { Tap(Centre(control)); }
	/// <summary>
	/// The finger goes down on the joystick centre and one frame runs so the press registers. It
	/// then moves 60·x pixels sideways, so x = 1 gives 60 px right. The finger stays down until
	/// TouchEnd(0) or another TouchMove.
	/// </summary>
	static void Stick(float x) { Host.TouchBegin(0, Centre("joystick")); Host.Frame(); Host.TouchMove(0, Centre("joystick") + new Vector2(60f * x, 0f)); }

	// Loads a level and runs its walk-in to the end; returns the hero.
	static GameObject Level(string scene)
	{
		Application.LoadLevel(scene);
		// This waits at least 1.6 s of game time and as long as heroStart holds. The 400-frame cap
		// makes it return even if the walk-in never ends, and three more frames let things settle.
		float t = Time.time + 1.6f;
		for (int i = 0; i < 400 && (Time.time < t || PlayerNewScript.heroStart); i++) Host.Frame();
		Host.Frames(3);
		return Host.Find("Hero");
	}

	[Fact]
	public void WalkInShowsTitleStandsThenWalksItsStepsAndTheStickWaitsForMoveForward()
	{
		// The scene is loaded directly rather than through Level, so the walk-in frames can be
		// watched.
		Application.LoadLevel("Level01");
		GameObject hero = Host.Find("Hero");
		Host.Frame();
		Assert.True(Shown("levelTitle"));
		// After 72 frames he stands at x = 6. By 100 frames later he has walked on to 12 and
		// heroStart has cleared.
		Host.Frames(72);
		Assert.Equal(6f, hero.transform.position.x, 3);
		Host.Frames(100);
		Assert.False(PlayerNewScript.heroStart);
		Assert.Equal(12f, hero.transform.position.x, 1);
		Assert.Equal(1f, hero.transform.position.y, 1);
		Assert.Equal(10.69496f, Host.Find("LeftBound").transform.position.x, 3);
		// The stick is held, but he stays at 12 until playerMoveForward is set. After that, the
		// same held stick carries him past 13 within 10 frames.
		Stick(1f);
		Host.Frames(20);
		Assert.Equal(12f, hero.transform.position.x, 1);
		PlayerNewScript.playerMoveForward = true;
		Host.Frames(10);
		Assert.True(hero.transform.position.x > 13f);
		Clean();
	}

	[Fact]
	public void StickRunsHimBothWaysOnTheGround()
	{
		GameObject hero = Level("Level04");
		float x = hero.transform.position.x;
		Stick(1f);
		Host.Frames(20);
		// Twenty frames of full stick play "run", face him at 0° and cover 4 to 5 units with y
		// kept at 1.
		Assert.True(hero.animation.IsPlaying("run"));
		Assert.Equal(0f, hero.transform.eulerAngles.y, 1);
		Assert.InRange(hero.transform.position.x - x, 4f, 5f);
		Assert.Equal(1f, hero.transform.position.y, 1);
		x = hero.transform.position.x;
		// The finger never lifts; moving it 60 px left of centre turns him to 180° and runs him
		// back more than 2 units.
		Host.TouchMove(0, Centre("joystick") - new Vector2(60f, 0f));
		Host.Frames(20);
		Assert.Equal(180f, hero.transform.eulerAngles.y, 1);
		Assert.True(hero.transform.position.x < x - 2f);
		Assert.Equal(1f, hero.transform.position.y, 1);
		Clean();
	}

	[Fact]
	public void JumpButtonLiftsHimAndHeLandsButNotOnLevel4AndASecondPressMidAirStartsNoOtherJump()
	{
		GameObject hero = Level("Level01");
		PlayerNewScript.playerMoveForward = true;
		Host.Frame();
		Tap("jump");
		float top = 0f;
		for (int i = 0; i < 40; i++)
		{
			// The second tap comes on frame 15, mid-air. It must leave jumpNow false, and he must
			// still land at y = 1 in "idle".
			if (i == 15) Tap("jump");
			Host.Frame();
			// This keeps the highest y reached over the 40 frames.
			top = Mathf.Max(top, hero.transform.position.y);
		}
		Assert.True(top > 2f, "top " + top);
		Assert.False(PlayerNewScript.jumpNow);
		Host.Frames(40);
		Assert.Equal(1f, hero.transform.position.y, 1);
		Assert.Equal("idle", HeroAnimation.heroAnimationName);

		// On Level04 the same tap must not lift him above 1.1.
		hero = Level("Level04");
		Tap("jump");
		top = 0f;
		for (int i = 0; i < 40; i++) { Host.Frame(); top = Mathf.Max(top, hero.transform.position.y); }
		Assert.True(top < 1.1f, "top " + top);
		Clean();
	}

	[Fact]
	public void MeleeByButtonsAndKeysRaisesThePatrollersHitsAndPast100ShowsOuchCoinAndPoints()
	{
		GameObject hero = Level("Level03");
		GameObject enemy = Host.Find("enemyP1");
		// The patroller is placed 0.9 right of the hero and 0.05 up, so each melee move reaches
		// it.
		enemy.transform.position = hero.transform.position + new Vector3(0.9f, 0.05f, 0f);
		int coins = Health.coinCount;
		int last = EnemyPatrolScript.enemyHitCount;
		foreach (string button in new[] { "punch", "kick", "ghotra" })
		{
			Tap(button);
			Host.Frames(20);
			Assert.True(EnemyPatrolScript.enemyHitCount > last, button + " " + EnemyPatrolScript.enemyHitCount);
			last = EnemyPatrolScript.enemyHitCount;
		}
		// Over the three button taps, the "punch" clip is expected to play only once.
		Assert.Equal(1, Plays("punch"));
		foreach (KeyCode key in new[] { KeyCode.O, KeyCode.N, KeyCode.G })
		{
			// Each key is held for 3 frames and released for 3 more, and each must raise the hit
			// count again.
			Host.KeyDown(key);
			Host.Frames(3);
			Host.KeyUp(key);
			Host.Frames(3);
			Assert.True(EnemyPatrolScript.enemyHitCount > last, key + " " + EnemyPatrolScript.enemyHitCount);
			last = EnemyPatrolScript.enemyHitCount;
		}
		float y = enemy.transform.position.y;
		// He punches every 16 frames, up to ten times, until enemyDead is set.
		for (int i = 0; i < 10 && !EnemyPatrolScript.enemyDead; i++) { Tap("punch"); Host.Frames(16); }
		Assert.True(EnemyPatrolScript.enemyDead);
		// No coin exists at the moment of death. Forty frames later, "ouch" is shown, one coin
		// exists and the enemy has fallen more than 9 units. After 120 more frames the coins have
		// grown by 10.
		Assert.Equal(0, Count("coin(Clone)"));
		Host.Frames(40);
		Assert.True(Shown("ouch"));
		Assert.Equal(1, Count("coin(Clone)"));
		Assert.True(enemy.transform.position.y < y - 9f);
		Host.Frames(120);
		Assert.Equal(coins + 10, Health.coinCount);
		Clean();
	}

	/// <summary>
	/// This projects the world position to screen pixels and drops the depth.
	/// </summary>
	static Vector2 OnScreen(GameObject g) { Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position); return new Vector2(p.x, p.y); }

	[Fact]
	public void TouchOnABackgroundEnemyThrowsASandalAndOnSmithTheGunOncePerFireRate()
	{
		GameObject hero = Level("Level01");
		GameObject bg = Host.Find("backgroundEnemy");
		Tap(OnScreen(bg) + new Vector2(0f, 14f)); // its head, above the hero as it sways
		Assert.True(PlayerNewScript.showTarget);
		Assert.Contains("label target", Host.Screen);
		// The throw starts on the tap frame with a hand sandal. The flying sandal and its line
		// appear within 15 frames, and the hand copy is gone 40 frames later.
		Assert.Equal("sidesandal", HeroAnimation.heroAnimationName);
		Assert.Equal(1, Count("handSandal(Clone)"));
		Host.Frames(15);
		Assert.Equal(1, Count("sandal(Clone)"));
		Assert.Equal(1, Count("throwLine(Clone)"));
		Host.Frames(40);
		Assert.Equal(0, Count("handSandal(Clone)"));
		Tap(OnScreen(bg) + new Vector2(0f, 14f));
		// A second tap right after the throw does not restart the "sidesandal" animation.
		Assert.NotEqual("sidesandal", HeroAnimation.heroAnimationName);

		GameObject smith = null;
		Host.Build(() =>
		{
			smith = new GameObject("smith");
			smith.tag = "smithB";
			smith.transform.position = hero.transform.position + new Vector3(2f, 1f, 6f);
			smith.AddComponent<BoxCollider>();
		});
		// With 5 bullets, one shot must leave 4, one "gun" play and one stone.
		GunBulletScript.bulletCount = 5;
		Host.Frames(30);
		Tap(OnScreen(smith));
		Assert.Equal("sidegun", HeroAnimation.heroAnimationName);
		Host.Frames(50);
		Assert.Equal(4, GunBulletScript.bulletCount);
		Assert.Equal(1, Plays("gun"));
		Assert.Equal(1, Count("stone(Clone)"));
		// A wall-break target: the stone leaves the hand forward and up, wherever he stands.
		GameObject wall = null;
		Host.Build(() => { wall = new GameObject("wall") { tag = "wallBreak" }; wall.AddComponent<BoxCollider>(); });
		wall.transform.position = hero.transform.position + new Vector3(4f, 1f, 6f);
		Host.Frames(50);
		Tap(OnScreen(wall));
		Host.Frames(45);
		Vector3 v = Host.Find("stone(Clone)").rigidbody.velocity;
		// The stone's velocity must be within 0.01 of (0.65, 0.78, 0): forward, upward and with no
		// depth component.
		Assert.True(Vector3.Distance(new Vector3(0.65f, 0.78f, 0f), v) < 0.01f, "v " + v);
		Clean();
	}

	// The start's scenes by touches alone: on Level04 he runs up to the patroller and his punch
	// lands; on Level01 a risen background enemy's sandal takes 5, a sandal thrown at each of the
	// three kills it for a coin whose point adds 10 to the Core, and the third lets the stick run
	// him on to the RightBound and CutScene1.
	[Fact]
	public void HisPunchLandsOnThePatrollerAndBackgroundKillsByTouchesLetHimOnToTheCutScene()
	{
		Level("Level04");
		Stick(1f);
		Host.Frames(150);
		Host.TouchEnd(0);
		Tap("punch");
		Host.Frames(16);
		Assert.True(EnemyPatrolScript.enemyHitCount > 10);

		GameObject hero = Level("Level01");
		// This waits up to 300 frames for the first hit, which takes health from 100 to 95.
		for (int i = 0; i < 300 && Health.health == 100f; i++) Host.Frame();
		Assert.Equal(95f, Health.health);
		// The enemies are copied to a list first, because frames run inside the loop and can
		// create or destroy objects.
		foreach (GameObject bg in Host.Objects.Where(g => g.name == "backgroundEnemy").ToList())
		{
			Tap(OnScreen(bg) + new Vector2(0f, 14f)); // its head, above the hero
			Host.Frames(70);
		}
		Host.Frames(150);
		// Three kills at 10 coins each give 30.
		Assert.Equal(30, Health.coinCount);
		Assert.Equal(3, PlayerNewScript.enemyKilled);
		Stick(1f);
		Host.Frames(250);
		// The failure message reports the hero's x, to show how far the stick took him.
		Assert.True(CutScene1.showCutscene1, "x " + hero.transform.position.x);
		Clean();
	}

	[Fact]
	public void FirstTriggerStartsTheBackgroundEnemiesAndThreeKillsLetHimOnUntilTheSecondTriggerAndBarriersGo()
	{
		GameObject hero = Level("Level01");
		Object.Destroy(Host.Find("enemyP1"));
		// The walk-in crossed FirstTrigger: initEndOne is set, the trigger object is gone and
		// hittingTriggers holds.
		Assert.True(BackgroundEnemyAI.initEndOne);
		Assert.Null(Host.Find("FirstTrigger"));
		Assert.True(PlayerNewScript.hittingTriggers);
		Stick(1f);
		Host.Frames(10);
		// With no kills yet, the held stick leaves him at 12.
		Assert.Equal(12f, hero.transform.position.x, 1);
		GUITexture ouch = hero.GetComponent<PlayerNewScript>().ouchTexture;
		// Three "ouch" copies flagged as background-enemy hits are counted by FadingScript as
		// three kills, with no real throws.
		for (int i = 0; i < 3; i++)
			((GUITexture)Object.Instantiate(ouch)).GetComponent<FadingScript>().backgroundEnemy = true;
		Host.Frames(115);
		Assert.Equal(3, PlayerNewScript.enemyKilled);
		Assert.True(Shown("run") && Shown("paper"));
		Assert.True(hero.transform.position.x > 14f);
		GameObject barrier = null;
		Host.Build(() =>
		{
			barrier = new GameObject("wall");
			barrier.tag = "barrier";
			barrier.transform.position = hero.transform.position + new Vector3(3f, 0f, 0f);
			barrier.AddComponent<BoxCollider>();
			GameObject second = new GameObject("SecondTrigger");
			second.transform.position = hero.transform.position + new Vector3(5f, 0f, 0f);
			second.AddComponent<BoxCollider>().isTrigger = true;
		});
		Host.Frames(2);
		// The barrier is gone within 2 frames; a destroyed Unity object compares as false.
		Assert.False(barrier);
		Host.Frames(40);
		// Reaching SecondTrigger sets initEndTwo and clears playerMoveForward, so the held stick
		// no longer moves him.
		Assert.True(BackgroundEnemyAI.initEndTwo);
		Assert.False(PlayerNewScript.playerMoveForward);
		float x = hero.transform.position.x;
		Host.Frames(10);
		Assert.Equal(x, hero.transform.position.x, 2);
		Object.Instantiate(ouch); // a label of no kill while the count is still 3
		Host.Frames(115);
		Assert.False(PlayerNewScript.playerMoveForward);
		Clean();
	}

	[Fact]
	public void KhabsaButtonSpendsOneForParticleSoundAndNoHarmThenWithNoneLeftDoesNothing()
	{
		GameObject hero = Level("Level03");
		// A 1 s duration makes the effect end within the 50 frames below.
		Host.Find("khabsa").GetComponent<KhabsaTimerScript>().duration = 1f;
		Assert.Equal(1, Health.khabsaCount);
		Tap("khabsa");
		Assert.Equal(0, Health.khabsaCount);
		Assert.True(KhabsaTimerScript.isKhabsa);
		Assert.Equal(1, Count("khabsaParticle(Clone)"));
		Assert.Equal(1, Plays("khabsa"));
		float health = Health.health;
		// The bullet does no harm while khabsa is active; after it ends, the same bullet takes 5.
		Bullet(hero);
		Assert.Equal(health, Health.health);
		Host.Frames(50);
		Assert.False(KhabsaTimerScript.isKhabsa);
		Bullet(hero);
		Assert.Equal(health - 5f, Health.health);
		// With none left, a tap neither starts the effect nor plays the clip again.
		Tap("khabsa");
		Assert.False(KhabsaTimerScript.isKhabsa);
		Assert.Equal(0, Health.khabsaCount);
		Assert.Equal(1, Plays("khabsa"));
		Clean();
	}

	/// <summary>
	/// This builds a small, gravity-free rigid bullet with BulletScript at the hero's position.
	/// Three frames then let it collide.
	/// </summary>
	static void Bullet(GameObject hero)
	{
		Host.Build(() =>
		{
			GameObject b = new GameObject("bullet");
			b.transform.position = hero.transform.position;
			b.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
			b.AddComponent<Rigidbody>().useGravity = false;
			b.AddComponent<Renderer>();
			b.AddComponent<BulletScript>();
		});
		Host.Frames(3);
	}

	/// <summary>
	/// Each row gives the level, which heart script to use and the expected gain: level 1 gives
	/// +20, level 6 gives +30 and the level-10 heart gives +15.
	/// </summary>
	[Theory]
	[InlineData(1, false, 20f)]
	[InlineData(6, false, 30f)]
	[InlineData(10, true, 15f)]
	public void HeartAddsHealthWhenThePlayerEntersAndGoes(int level, bool level10Heart, float gain)
	{
		GameObject player = null, heart = null;
		Host.Build(() =>
		{
			player = new GameObject("Hero");
			player.tag = "Player";
			player.AddComponent<BoxCollider>();
			heart = new GameObject("Heart");
			heart.transform.position = new Vector3(3f, 0f, 0f);
			heart.AddComponent<BoxCollider>().isTrigger = true;
			if (level10Heart) heart.AddComponent<HeartScriptLevel10>(); else heart.AddComponent<HeartScript>();
		});
		PlayerNewScript.level = level;
		Health.health = 50f;
		Host.Frames(2);
		// Two frames apart from the heart add nothing. Moving the player into its trigger adds the
		// gain and destroys the heart.
		Assert.Equal(50f, Health.health);
		player.transform.position = heart.transform.position;
		Host.Frames(2);
		Assert.Equal(50f + gain, Health.health);
		Assert.False(heart);
		Clean();
	}

	[Fact]
	public void EachSoundRequestPlaysItsClipOnce()
	{
		Level("Level01");
		// All six flags are raised at once. Each clip must still play exactly once over 5 frames.
		PlayerNewScript.oldManSpeaking = PlayerNewScript.punchPlaying = PlayerNewScript.ghotraPlaying = true;
		PlayerNewScript.khabsaPlaying = PlayerNewScript.pointPlaying = PlayerNewScript.gunPlaying = true;
		Host.Frames(5);
		foreach (string clip in new[] { "oldMan", "punch", "ghotra", "khabsa", "point", "gun" })
			Assert.Equal(1, Plays(clip));
		Clean();
	}

	[Fact]
	public void CamelRiderSwingsTheBatByButtonOrKeyAndSinksWhenDead()
	{
		Level("Level08a");
		GameObject rider = Host.Find("CamelRider"), bat = rider.transform.Find("bat").gameObject;
		Tap("bat");
		Assert.True(rider.animation.IsPlaying("attack"));
		Assert.True(HeroRidingCamelAnimation.heroAction);
		bool seen = false;
		// This steps frames through the swing until its time reaches 0.68. The bat must be visible
		// between 0.2 and 0.48 and hidden before 0.16 and after 0.52; the gaps leave room for
		// frame steps.
		for (float t = rider.animation["attack"].time; t < 0.68f; t = rider.animation["attack"].time)
		{
			Host.Frame();
			t = rider.animation["attack"].time;
			if (t > 0.2f && t < 0.48f) { Assert.True(bat.renderer.enabled, "t " + t); seen = true; }
			if (t < 0.16f || t > 0.52f) Assert.False(bat.renderer.enabled, "t " + t);
		}
		Assert.True(seen);
		Host.Frames(5);
		Assert.Equal("idle", HeroRidingCamelAnimation.heroCamelAnimationName);
		Assert.True(rider.animation.IsPlaying("idle"));
		Tap("bat"); // the button is free again once the swing ends
		Assert.True(rider.animation.IsPlaying("attack"));
		Host.Frames(60);
		// After 60 frames a G key press also starts the swing.
		Host.KeyDown(KeyCode.G);
		Host.Frame();
		Host.KeyUp(KeyCode.G);
		Assert.True(rider.animation.IsPlaying("attack"));
		float y = rider.transform.position.y;
		// Once alive is false, the rider must sink more than 150 units within 2 frames.
		Health.alive = false;
		Host.Frames(2);
		Assert.True(rider.transform.position.y < y - 150f);
		Clean();
	}

	[Fact]
	public void ControlsMoveForwardByVerticalAndTurnByMouseX()
	{
		GameObject g = null;
		Host.Build(() =>
		{
			GameObject ground = new GameObject("Ground");
			ground.transform.position = new Vector3(0f, -0.5f, 0f);
			ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
			g = new GameObject("Walker");
			g.transform.position = new Vector3(0f, 1f, 0f);
			g.AddComponent<CharacterController>();
			g.AddComponent<Controls>();
		});
		Host.Frames(5);
		// On a 100×100 ground, Vertical = 1 for 50 frames moves the walker 5 to 6.2 units along z
		// while y stays 1. Mouse X = 1 for 10 frames turns him 40°, about 4° per frame.
		Host.SetAxis("Vertical", 1f);
		Host.Frames(50);
		Assert.InRange(g.transform.position.z, 5f, 6.2f);
		Assert.Equal(1f, g.transform.position.y, 1);
		Host.SetAxis("Vertical", 0f);
		Host.SetAxis("Mouse X", 1f);
		Host.Frames(10);
		Assert.Equal(40f, g.transform.eulerAngles.y, 1);
		Clean();
	}
}
