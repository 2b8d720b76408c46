using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// The shared depth that P gives every actor, so hero, enemies and waypoints line up along x.
	/// </summary>
	const float Z = 4.576107f;

	/// <summary>
	/// Besides the host, this resets the static fields of the game scripts. They outlive a test, so
	/// without this one test's lowered health, hit flags or kill count would carry into the next.
	/// </summary>
	public EnemyTests()
	{
		Host.Reset();
		Health.health = 100; Health.alive = true; Health.pausePressed = false; Health.coinCount = 0;
		PauseScript.paused = false; PauseScript.isLoading = false; FadingScript.showingLevel = false;
		KhabsaTimerScript.isKhabsa = false; PlayerNewScript.level = 1; PlayerNewScript.enemyKilled = 0;
		HeroAnimation.heroAnimationName = "idle"; StaticEnemyAI.enemyHitCount = 10;
		EnemyPatrolScript.enemyHit = EnemyPatrolScript.enemyDead = false;
		EnemyPatrol2Script.enemyHit = EnemyPatrol2Script.enemyDead = false;
		MummyScript.enemyHit = MummyScript.enemyDead = false;
		BossAI.enemyHit = FatherAI.enemyHit = false;
		BackgroundEnemyAI.initEndOne = false;
	}

	static Vector3 P(float x, float y = 0) { return new Vector3(x, y, Z); }
	/// <summary>
	/// The null-conditional call skips a field the script doesn't declare. That lets Fighter pass
	/// target, player and hand to every kind whichever of them it has.
	/// </summary>
	static void Set(object o, string field, object v) { o.GetType().GetField(field)?.SetValue(o, v); }
	/// <summary>
	/// Copies made from a prefab carry the "(Clone)" suffix, so Count("sandal(Clone)") counts only
	/// thrown copies.
	/// </summary>
	static int Count(string name) { return Host.Objects.Count(o => o.name == name); }
	/// <summary>
	/// Fails on any logged line that mentions an exception, which catches a script that throws
	/// inside a frame.
	/// </summary>
	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }

	/// <summary>
	/// Tagged Player so scripts that look up the player find it. With health set, Health's st and s
	/// fields get fresh objects before its first frame.
	/// </summary>
	static GameObject Hero(float x, bool health = false)
	{
		var g = new GameObject("hero") { tag = "Player" };
		g.transform.position = P(x);
		g.AddComponent<CharacterController>();
		if (health) { var h = g.AddComponent<Health>(); h.st = new GUISkin(); h.s = new GUIStyle(); }
		return g;
	}

	/// <summary>
	/// A box 1 high centred at y -1.5 has its top at y -1; its 400 width and depth keep every actor
	/// above it.
	/// </summary>
	static void Ground()
	{
		var g = new GameObject("ground");
		g.transform.position = new Vector3(0, -1.5f, Z);
		g.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
	}

	/// <summary>
	/// Each clip is one second long and added under its own name, so an AI that plays "run" or
	/// "death" finds it.
	/// </summary>
	static GameObject Body(string name, float x, params string[] clips)
	{
		var g = new GameObject(name);
		g.transform.position = P(x);
		g.AddComponent<CharacterController>();
		g.AddComponent<AudioSource>();
		var a = g.AddComponent<Animation>();
		foreach (string c in clips) a.AddClip(new AnimationClip(c, 1f), c);
		return g;
	}

	/// <summary>
	/// A small box with a rigidbody that doesn't fall, so a thrown copy flies straight along its
	/// velocity until it hits something.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		g.AddComponent<Rigidbody>().useGravity = false;
		return Host.Prefab(g);
	}

	static void Cam(Vector3 at)
	{
		var c = new GameObject("camera") { tag = "MainCamera" };
		c.transform.position = at;
		c.AddComponent<Camera>();
	}

	// A melee enemy of the given kind at x, on its own waypoint, with the hero as its target.
	static GameObject Fighter(string kind, float x, GameObject hero)
	{
		// Every kind gets all the clip names any of the kinds uses, so no script plays a missing
		// clip.
		var g = Body(kind, x, "idle", "run", "walk", "punch", "kick", "ghotra", "sandal", "hit", "death", "frontpunch", "uppunch", "attack");
		new GameObject("wp").AddComponent<AutoWayPoint>().transform.position = P(x);
		// Any kind not named here gets FatherAI, which is how "father" is built.
		Type t = kind == "brawler" ? typeof(EnemyPatrolScript) : kind == "brawler2" ? typeof(EnemyPatrol2Script) : kind == "bot" ? typeof(PatrolBotScript)
			: kind == "mummy" ? typeof(MummyScript) : kind == "boss" ? typeof(BossAI) : typeof(FatherAI);
		// Kinematic, so the physics step never moves this body; only its script does.
		if (kind == "brawler") g.AddComponent<Rigidbody>().isKinematic = true;
		Component ai = g.AddComponent(t);
		Set(ai, "target", hero.transform); Set(ai, "player", hero.transform); Set(ai, "hand", g.transform);
		Set(ai, "fireBall", Prefab("sandal")); Set(ai, "hitExplosion", Host.Prefab(new GameObject("spark")));
		Set(ai, "ouch", new AudioClip("ouch")); Set(ai, "punchClip", new AudioClip("punch"));
		return g;
	}

	/// <summary>
	/// The brawler first patrols between two waypoints 30 apart, then attacks the hero: a throw
	/// from 4 away and punches from 1.5, which cost exactly 1 health per 20 frames and nothing
	/// under khabsa. The test also checks the hit reaction and the patroller in Level02.
	/// </summary>
	[Fact]
	public void PatrolBrawlerWalksWaypointsThrowsFromMidRangeHitsUpCloseAndShowsHits()
	{
		GameObject hero = null, e = null;
		Host.Build(() =>
		{
			Ground(); hero = Hero(40); e = Fighter("brawler", 0, hero);
			var far = new GameObject("wp2").AddComponent<AutoWayPoint>();
			far.transform.position = P(-30);
			var near = Host.Find("wp").GetComponent<AutoWayPoint>();
			near.connected.Add(far); far.connected.Add(near);
		});
		float min = 0;
		// The lowest x over 900 frames must pass -19 on the way to the far waypoint, and the end x
		// must lie more than 2 above it, so the brawler has turned back.
		for (int i = 0; i < 900; i++) { Host.Frame(); min = Math.Min(min, e.transform.position.x); }
		Assert.True(min < -19 && e.transform.position.x > min + 2, "walks to the far waypoint and back");
		Assert.Equal(0, Count("sandal(Clone)"));
		// At 4 away it throws; health stays at 100 because the asserts come before any sandal
		// lands.
		hero.transform.position = e.transform.position + new Vector3(4, 0, 0);
		Host.Frames(10);
		Assert.True(Count("sandal(Clone)") >= 1);
		Assert.Equal(100f, Health.health);
		hero.transform.position = e.transform.position + new Vector3(1.5f, 0, 0);
		// The first 5 frames let it switch to punching, so the 20 measured frames cover whole
		// punch cycles only.
		Host.Frames(5);
		float h = Health.health;
		Host.Frames(20);
		Assert.Equal(h - 1f, Health.health, 3);
		KhabsaTimerScript.isKhabsa = true;
		Host.Frames(20);
		Assert.Equal(h - 1f, Health.health, 3);
		// Raising the static flag makes it play "hit" within 2 frames and spawn exactly one spark.
		EnemyPatrolScript.enemyHit = true;
		Host.Frames(2);
		Assert.True(e.animation.IsPlaying("hit"));
		Assert.Equal(1, Count("spark(Clone)"));
		EnemyPatrolScript.enemyDead = true;
		Host.Frame();
		Host.Build(() => Fighter("brawler", 30, hero)); // a spawn keeps the dying one's cry
		Host.Frame();
		Assert.Single(Host.Log, l => l == "PlayOneShot ouch");
		// the start's patroller, left alone, walks between its waypoints
		Scenes.Register();
		Application.LoadLevel("Level02");
		Host.Frame();
		e = Host.Find("enemyP1");
		float lo = e.transform.position.x, hi = lo;
		for (int i = 0; i < 1500; i++) { Host.Frame(); lo = Math.Min(lo, e.transform.position.x); hi = Math.Max(hi, e.transform.position.x); }
		Assert.True(hi - lo > 5, lo + ".." + hi);
		Clean();
	}

	/// <summary>
	/// brawler2 punches the same as the brawler at 1.5 and throws exactly one sandal from 4. The
	/// bot at 4 plays "attack" and has shot two or three sandals after 100 frames.
	/// </summary>
	[Fact]
	public void PatrolVariantsPunchUpCloseAndTheBotShoots()
	{
		GameObject hero = null, bot = null;
		Host.Build(() => { hero = Hero(1.5f); Fighter("brawler2", 0, hero); });
		Host.Frames(5);
		float h = Health.health;
		Host.Frames(20);
		Assert.Equal(h - 1f, Health.health, 3);
		// Each part rebuilds its scene after a reset, so sandals thrown in one part aren't counted
		// in the next.
		Host.Reset();
		Host.Build(() => { hero = Hero(4); Fighter("brawler2", 0, hero); });
		Host.Frames(10);
		Assert.Equal(1, Count("sandal(Clone)")); // throws from mid-range
		Host.Reset();
		Host.Build(() => { hero = Hero(4); bot = Fighter("bot", 0, hero); });
		Host.Frames(100);
		Assert.True(bot.animation.IsPlaying("attack"));
		Assert.InRange(Count("sandal(Clone)"), 2, 3);
		Clean();
	}

	/// <summary>
	/// The mummy starts 8 from the hero, out of striking range, so health holds while it closes in
	/// along x. Its losses must come in whole steps of 0.3. Once dead it is still there 10 frames
	/// later but gone 30 frames after that.
	/// </summary>
	[Fact]
	public void MummyChasesStrikesOnlyWithinFiveAndIsRemovedHalfASecondAfterDeath()
	{
		GameObject hero = null, m = null;
		Host.Build(() => { Ground(); hero = Hero(8); m = Fighter("mummy", 0, hero); }); // facing along z, it turns to him
		Host.Frames(10);
		Assert.Equal(100f, Health.health);
		Assert.True(m.transform.position.x > 0.2f);
		Host.Frames(200);
		Assert.True(Health.health < 95);
		// Rounds the loss to the nearest multiple of 0.3 and expects no remainder: a loss of 6.0
		// is 20 strikes and passes, while 6.1 would fail.
		Assert.Equal(0, Math.Round((100 - Health.health) / 0.3f) * 0.3f - (100 - Health.health), 3);
		MummyScript.enemyDead = true;
		Host.Frames(10);
		Assert.NotNull(Host.Find("mummy"));
		Host.Frames(30);
		Assert.Null(Host.Find("mummy"));
		Clean();
	}

	/// <summary>
	/// The lambda fills the locals h and b, since a lambda may not use an out parameter; they are
	/// copied out once Build returns. The bar component gets a texture named "bar", which the
	/// screen asserts look for.
	/// </summary>
	static GameObject BossFight(bool father, out GameObject hero)
	{
		GameObject h = null, b = null;
		Host.Build(() =>
		{
			Ground(); Cam(new Vector3(0, 1, -10)); h = Hero(3);
			b = Fighter(father ? "father" : "boss", 0, h);
			Component bar = father ? (Component)b.AddComponent<FatherHealth>() : b.AddComponent<BossHealth>();
			Set(bar, "healthTex", new Texture2D("bar"));
		});
		hero = h;
		return b;
	}

	/// <summary>
	/// From 3 away the boss costs 0.12 health a frame and the father 0.2, so 10 frames cost 1.2 or
	/// 2. The bar is 200 pixels wide at the start and 100 when the count is set to 50. Thirty hits
	/// make it back off below x -1, during which the hero's health peaks exactly 4 above where it
	/// stood, and then it fights again. Once dead its bar is gone.
	/// </summary>
	[Theory]
	[InlineData(false, 0.12f)]
	[InlineData(true, 0.2f)]
	public void BossAndFatherPunchBackOffAfterThirtyHitsAndShowTheirBar(bool father, float rate)
	{
		GameObject hero;
		GameObject b = BossFight(father, out hero);
		Host.Frames(5);
		float h = Health.health;
		Host.Frames(10);
		Assert.Equal(h - 10 * rate, Health.health, 3);
		Assert.Contains("texture bar  at 480,50 200x20", Host.DescribeScreen());
		if (father) FatherHealth.bossHealthCount = 50; else BossHealth.bossHealthCount = 50;
		Host.Frame();
		Assert.Contains("texture bar  at 480,50 100x20", Host.DescribeScreen());
		h = Health.health;
		// One hit a frame for 30 frames, with the flag raised again before each frame.
		for (int i = 0; i < 30; i++) { if (father) FatherAI.enemyHit = true; else BossAI.enemyHit = true; Host.Frame(); }
		float max = h, minX = 0;
		for (int i = 0; i < 250; i++) { Host.Frame(); max = Math.Max(max, Health.health); minX = Math.Min(minX, b.transform.position.x); }
		Assert.Equal(h + 4f, max, 2);
		Assert.True(minX < -1, "backs off");
		Assert.True(Health.health < max, "fights again");
		if (father) FatherAI.enemyDead = true; else BossAI.enemyDead = true;
		Host.Frame();
		Assert.DoesNotContain("texture bar", Host.DescribeScreen());
		Clean();
	}

	[Theory]
	[InlineData("brawler")]
	[InlineData("brawler2")]
	[InlineData("mummy")]
	[InlineData("boss")]
	[InlineData("father")]
	public void NoLineOfSightNoAttack(string kind)
	{
		GameObject wall = null;
		Host.Build(() =>
		{
			Ground(); Fighter(kind, 0, Hero(1.5f));
			wall = new GameObject("wall");
			wall.transform.position = P(0.75f);
			wall.AddComponent<BoxCollider>().size = new Vector3(0.4f, 3, 3);
		});
		Host.Frames(30);
		Assert.Equal(100f, Health.health);
		UnityEngine.Object.Destroy(wall);
		Host.Frames(30);
		Assert.True(Health.health < 100);
		Clean();
	}

	/// <summary>
	/// The thrower starts about 20 below 0, where it stays until the static initEndOne flag is
	/// raised. Then it rises, steps to the hero's depth, sways along x, and throws at the hero a
	/// shot of the row's speed. The second shot comes by the end.
	/// </summary>
	[Theory]
	[InlineData("BEnemy", "sandalThrow", 10f)]
	[InlineData("smithB", "shoot", 125f)]
	[InlineData("REnemy", "rockthrow", 10f)]
	public void BackgroundThrowerRisesOnItsTriggerStepsForwardSwaysAndThrows(string tag, string clip, float speed)
	{
		GameObject e = null;
		Host.Build(() =>
		{
			var hero = Hero(3);
			// The hero stands 8.1 nearer the camera and 3 to the right, so a throw at him must
			// head +x and -z.
			hero.transform.position = new Vector3(3, 0, Z - 8.1f);
			e = Body("thrower", 0, "idle", "scratch", "walk", clip);
			e.tag = tag;
			Component ai = e.AddComponent(tag == "REnemy" ? typeof(RockThrowerEnemyAI) : typeof(BackgroundEnemyAI));
			foreach (var (f, v) in new (string, object)[] { ("player", hero.transform), ("hand", e.transform), ("fireBall", Prefab("shot")),
				("attackDistance", 7f), ("coolDown", 2f), ("transformPositionY", 20f), ("initOne", true), ("actionTime", 1), ("heightOfAction", -1f),
				("moveForward", true), ("moveSpeed", 0.05f), ("upDownSpeed", 0.01f), ("upDownTime", 10), ("stopTime", 5) })
				Set(ai, f, v);
		});
		Host.Frames(20);
		// After 20 frames it still lies within 0.2 of y -20.
		Assert.InRange(e.transform.position.y, -20.2f, -19.8f);
		BackgroundEnemyAI.initEndOne = true;
		float minX = 0, maxX = 0;
		for (int i = 0; i < 75; i++) { Host.Frame(); minX = Math.Min(minX, e.transform.position.x); maxX = Math.Max(maxX, e.transform.position.x); }
		// The 75 frames after the flag bring it up to about 0.5, onto the hero's depth and to a
		// scale of 7.75 along x, swaying more than 0.5 sideways without throwing yet.
		Assert.InRange(e.transform.position.y, 0.3f, 0.7f);
		Assert.Equal(Z - 8.1f, e.transform.position.z, 3);
		Assert.Equal(7.75f, e.transform.localScale.x, 3);
		Assert.True(maxX - minX > 0.5f, "sways ten steps each way");
		Assert.Equal(0, Count("shot(Clone)"));
		Host.Frames(60);
		var shot = Host.Find("shot(Clone)");
		Assert.NotNull(shot);
		Vector3 v = shot.GetComponent<Rigidbody>().velocity;
		Assert.Equal(speed, v.magnitude, 2);
		Assert.True(v.x > 0 && v.z < 0, "thrown toward the hero, who was behind it and to the side");
		Host.Frames(25);
		Assert.True(e.animation.IsPlaying(clip));
		Host.Frames(75);
		Assert.Equal(2, Count("shot(Clone)"));
		Clean();
	}

	/// <summary>
	/// A 0.2 box that doesn't fall and lasts the given seconds. It can carry a GUITexture taken
	/// from ouch for hit feedback and a coin prefab to drop.
	/// </summary>
	static GameObject Bullet(Vector3 at, float seconds, GameObject ouch = null, GameObject coin = null)
	{
		var g = new GameObject("bullet");
		g.transform.position = at;
		g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		g.AddComponent<Rigidbody>().useGravity = false;
		g.AddComponent<Renderer>();
		var b = g.AddComponent<BulletScript>();
		b.seconds = seconds;
		if (ouch != null) b.ouchTexture = ouch.GetComponent<GUITexture>();
		b.coinPrefab = coin;
		return g;
	}

	/// <summary>
	/// A bullet on the hero costs 5 at level 1 (100 to 95) and 10 at level 7 (95 to 85). Under
	/// khabsa it costs nothing, so health stays at 85. Each bullet is gone one frame after it
	/// appears. A bullet far from everyone with a 0.5 lifetime is still there after 10 frames and
	/// gone after 30.
	/// </summary>
	[Fact]
	public void BulletHurtsTheHeroByLevelNotUnderKhabsaAndExpires()
	{
		GameObject hero = null;
		Host.Build(() => hero = Hero(0, true));
		Host.Frame();
		float[] expected = { 95, 85, 85 };
		for (int i = 0; i < 3; i++)
		{
			PlayerNewScript.level = i == 0 ? 1 : 7;
			KhabsaTimerScript.isKhabsa = i == 2;
			Host.Build(() => Bullet(hero.transform.position, 1));
			Host.Frame();
			Assert.Equal(expected[i], Health.health);
			Assert.Equal(0, Count("bullet"));
		}
		Host.Build(() => Bullet(P(50), 0.5f));
		Host.Frames(10);
		Assert.Equal(1, Count("bullet"));
		Host.Frames(20);
		Assert.Equal(0, Count("bullet"));
		Clean();
	}

	/// <summary>
	/// The enemies' AI is disabled so only the bullets act on them. One bullet kills the background
	/// enemy: it plays "death", one ouch clone appears, it ends at y 50, the kill count becomes 1
	/// and 10 coins are added. The rock thrower's hit count goes up by 50 for each of four bullets
	/// and it plays "fear" each time; it is removed within 80 more frames, which brings the kill
	/// count to 2. A bullet on the static enemy raises its hit count from 10 to 20.
	/// </summary>
	[Fact]
	public void BulletKillsBackgroundAndRockEnemiesForACoinAndCountsStaticHits()
	{
		GameObject ouch = null, coin = null, bg = null, rock = null, stat = null;
		Host.Build(() =>
		{
			Cam(new Vector3(0, 0, -10));
			ouch = new GameObject("ouch"); ouch.AddComponent<GUITexture>(); Host.Prefab(ouch);
			var point = new GameObject("point");
			var tex = point.AddComponent<GUITexture>();
			var fade = point.AddComponent<FadingScript>();
			fade.myGUItexture = tex; fade.isPoint = true; fade.duration = 0.1f;
			Host.Prefab(point);
			coin = new GameObject("coin"); coin.AddComponent<CoinScript>().pointPrefab = tex; Host.Prefab(coin);
			bg = Body("bg", 0, "death"); bg.tag = "BEnemy"; bg.AddComponent<BackgroundEnemyAI>().enabled = false;
			rock = Body("rock", 10, "fear"); rock.tag = "REnemy"; rock.AddComponent<RockThrowerEnemyAI>().enabled = false;
			stat = new GameObject("static") { tag = "Enemy" }; stat.transform.position = P(20); stat.AddComponent<BoxCollider>();
		});
		GameObject late = null; // bullets of the default lifetime (1 s) that hit 0.6 s after they are thrown
		// Starts 5 above its target so it touches nothing until it is moved onto it.
		Host.Build(() => late = Bullet(P(0, 5), 1, ouch, coin));
		Host.Frames(30);
		late.transform.position = P(0);
		Host.Frame();
		Assert.True(bg.animation.IsPlaying("death"));
		Assert.Equal(1, Count("ouch(Clone)"));
		Host.Frames(100);
		Assert.Equal(50, bg.transform.position.y, 3);
		Assert.Equal(1, PlayerNewScript.enemyKilled);
		Assert.Equal(10, Health.coinCount);
		var rt = rock.GetComponent<RockThrowerEnemyAI>();
		for (int i = 1; i <= 4; i++)
		{
			Host.Build(() => late = Bullet(P(10, 5), 1, ouch, coin));
			Host.Frames(30);
			late.transform.position = P(10);
			Host.Frame();
			Assert.Equal(i * 50, rt.enemyHitCount);
			Assert.True(rock.animation.IsPlaying("fear"));
			Host.Frames(30);
		}
		Assert.NotNull(Host.Find("rock"));
		Host.Frames(80);
		Assert.Null(Host.Find("rock"));
		Assert.Equal(2, PlayerNewScript.enemyKilled);
		Host.Build(() => Bullet(P(20), 3));
		Host.Frame();
		Assert.Equal(20, StaticEnemyAI.enemyHitCount);
		Clean();
	}

	/// <summary>
	/// With the hero 5 away it faces +x and throws one sandal at speed 25 within 2 frames while
	/// punching. The second throw falls between 497 and 507 frames after it starts. With the hero
	/// at 12 it throws nothing in 600 frames and idles.
	/// </summary>
	[Fact]
	public void SimpleThrowerFacesTheHeroInRangeAndThrowsEveryTenSeconds()
	{
		GameObject hero = null, e = null;
		Host.Build(() =>
		{
			hero = Hero(5); e = Body("thrower", 0, "idle", "punch");
			var ai = e.AddComponent<EnemyAI1>();
			ai.player = hero.transform; ai.hand = e.transform; ai.sandal = Prefab("sandal");
		});
		Host.Frames(2);
		Assert.Equal(1, Count("sandal(Clone)"));
		Assert.Equal(25f, Host.Find("sandal(Clone)").GetComponent<Rigidbody>().velocity.magnitude, 2);
		Assert.True(e.animation.IsPlaying("punch"));
		Assert.Equal(1f, e.transform.forward.x, 3);
		Host.Frames(495);
		Assert.Equal(1, Count("sandal(Clone)"));
		Host.Frames(10);
		Assert.Equal(2, Count("sandal(Clone)"));
		hero.transform.position = P(12);
		Host.Frames(600);
		Assert.Equal(2, Count("sandal(Clone)"));
		Assert.True(e.animation.IsPlaying("idle"));
		Clean();
	}

	/// <summary>
	/// The creature starts 5 from the hero, inside 10, so within 3 frames it plays its clip and
	/// moves away along +x. After 400 frames it has stopped between 15 and 15.5 away and idles.
	/// </summary>
	[Theory]
	[InlineData(typeof(NeutralAI), "walk")]
	[InlineData(typeof(NeutralBot), "run")]
	public void NeutralCreatureFleesInsideTenAndCalmsPastFifteen(Type kind, string clip)
	{
		GameObject hero = null, c = null;
		Host.Build(() => { Ground(); hero = Hero(0); c = Body("creature", 5, "idle", clip); Set(c.AddComponent(kind), "player", hero.transform); });
		Host.Frames(3);
		Assert.True(c.animation.IsPlaying(clip));
		Assert.True(c.transform.position.x > 5);
		Host.Frames(400);
		float d = Vector3.Distance(c.transform.position, hero.transform.position);
		Assert.InRange(d, 15f, 15.5f);
		Assert.True(c.animation.IsPlaying("idle"));
		Clean();
	}

	/// <summary>
	/// The camera faces +z, so the popup lands 3 in front of it at (0, 1, 3). It is still shown
	/// after 46 frames and hidden by 156.
	/// </summary>
	[Fact]
	public void PopupEnemyAppearsInFrontOfTheCameraForOneToThreeSeconds()
	{
		GameObject p = null;
		Host.Build(() => { Cam(new Vector3(0, 1, 0)); p = new GameObject("popup"); p.AddComponent<Renderer>(); p.AddComponent<PopupEnemy>(); });
		Host.Frame();
		Assert.True(p.renderer.enabled);
		Assert.Equal(new Vector3(0, 1, 3), p.transform.position);
		Host.Frames(45);
		Assert.True(p.renderer.enabled);
		Host.Frames(110);
		Assert.False(p.renderer.enabled);
		Clean();
	}

	/// <summary>
	/// Both movers fall from y 2 and settle at y 0 on the ground. With Vertical at 1 for 50 frames,
	/// a moves about 1 along z and b about 6. With Horizontal at 1 for 25 frames, a moves about 0.5
	/// along x and b turns to a yaw near 100 degrees.
	/// </summary>
	[Fact]
	public void TestMoversFallAndMoveByTheAxes()
	{
		GameObject a = null, b = null;
		Host.Build(() =>
		{
			Ground();
			a = new GameObject("a"); a.transform.position = P(0, 2); a.AddComponent<CharacterController>(); a.AddComponent<EnemyScript>();
			b = new GameObject("b"); b.transform.position = P(10, 2); b.AddComponent<CharacterController>(); b.AddComponent<EnemyScript2>();
		});
		Host.Frames(60);
		Assert.Equal(0f, a.transform.position.y, 2);
		Assert.Equal(0f, b.transform.position.y, 2);
		Host.SetAxis("Vertical", 1);
		Host.Frames(50);
		Assert.InRange(a.transform.position.z - Z, 0.9f, 1.1f);
		Assert.InRange(b.transform.position.z - Z, 5.5f, 6.5f);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 1);
		Host.Frames(25);
		Assert.InRange(a.transform.position.x, 0.4f, 0.6f);
		Assert.InRange(b.transform.eulerAngles.y, 95f, 105f);
		Clean();
	}

	/// <summary>
	/// Each key is held for exactly one frame: down, one frame, up. N makes ani2 kick, and the
	/// crate at x 0.5 overlaps it and is logged. Vertical -1 plays "walk" at speed -1, and 0
	/// returns it to idle. Space is logged and makes the other preview punch; holding W makes it
	/// walk, and releasing W makes it idle.
	/// </summary>
	[Fact]
	public void AnimationPreviewsPlayClipsOnTheirKeysAndLogCollisions()
	{
		GameObject a = null, s = null;
		Host.Build(() =>
		{
			a = Body("ani2", 0, "idle", "walk", "sandal", "kick", "punch", "ghotra", "death", "hit");
			a.AddComponent<EnemyAni2>();
			var crate = new GameObject("crate"); crate.transform.position = P(0.5f); crate.AddComponent<BoxCollider>();
			s = Body("ani", 20, "idle", "punch", "ghotra", "kick", "death", "walk");
			s.AddComponent<EnemyAniScript>();
		});
		Host.KeyDown(KeyCode.N); Host.Frame(); Host.KeyUp(KeyCode.N);
		Assert.True(a.animation.IsPlaying("kick"));
		Assert.Contains("player collides with crate", Host.Log);
		Host.SetAxis("Vertical", -1); Host.Frame();
		Assert.True(a.animation.IsPlaying("walk"));
		Assert.Equal(-1f, a.animation["walk"].speed);
		Host.SetAxis("Vertical", 0); Host.Frame();
		Assert.True(a.animation.IsPlaying("idle"));
		Host.KeyDown(KeyCode.Space); Host.Frame(); Host.KeyUp(KeyCode.Space);
		Assert.Contains("Space Pressed", Host.Log);
		Assert.True(s.animation.IsPlaying("punch"));
		Host.KeyDown(KeyCode.W); Host.Frame();
		Assert.True(s.animation.IsPlaying("walk"));
		Host.KeyUp(KeyCode.W); Host.Frame();
		Assert.True(s.animation.IsPlaying("idle"));
		Clean();
	}

	/// <summary>
	/// Runs the registered level, then puts the hero 3 to the left of the boss so it attacks and
	/// its bar is drawn. The pause button sets the time scale to 0, and then 100 frames leave
	/// health unchanged. The back-to-main button ends with the loading texture drawn last.
	/// </summary>
	[Theory]
	[InlineData("Level04", "Boss", "bosshealthbar")]
	[InlineData("Map15C", "Father", "fatherhealthbar")]
	public void BossAndFatherFightInTheirLevelAndStopWhilePaused(string scene, string boss, string bar)
	{
		Scenes.Register();
		Application.LoadLevel(scene);
		Host.Frames(50);
		GameObject hero = Host.Find("Hero");
		hero.transform.position = Host.Find(boss).transform.position - new Vector3(3, 0, 0);
		Host.Frames(100);
		Assert.True(Health.health < 100);
		Assert.Contains("texture " + bar, Host.DescribeScreen());
		Host.Click("pause");
		Host.Frames(2);
		Assert.Equal(0f, Time.timeScale);
		float h = Health.health;
		Host.Frames(100);
		Assert.Equal(h, Health.health);
		Host.Click("backtomain");
		Host.Frame();
		Assert.Equal("texture loading", Host.Screen.Last()); // over the boss's name and bar
		Clean();
	}
}
