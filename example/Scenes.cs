// The scenes: what the editor's scene files held, built in code on the stand-in engine. Art is blank
// placeholder textures named after their role, and animation clips of one second.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	const float Z = 4.576107f; // the play plane (PlayerNewScript pins the hero's z to it)

	// The level scenes: the hero's start on x (his walk-in ends where the scripts move the left
	// bound: 6 units on level 1, 2.24 on level 2, 2 on level 3), and whether he then waits for
	// three background kills (levels 1, 2, 3, 6, 7 and 10).
	static readonly (string scene, float heroX, bool kills)[] Levels =
	{
		("Level01", 6f, true),
		("Level02", -7f, true),
		("Level03", -6f, true),
		("Level04", 0f, false),
		("Level05", 0f, false),
		("Level06", 0f, true),
		("Level07", 0f, true),
		("Level08", 0f, false),
		("Level08a", 0f, false),
		("Level09", 0f, true),
		("Level10", 0f, true),
		("Map15C", 0f, false),
	};

	// What a thrown sandal, stone or bullet shows on a kill, and the coin it drops there (made with
	// the hero, whose labels they share).
	static GUITexture hitOuch;
	static GameObject killCoin;

	public static void Register()
	{
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("MidScreen", MidScreen);
		foreach (var level in Levels)
		{
			string scene = level.scene;
			Host.RegisterScene(scene, () => Level(scene));
		}
	}

	public static void MainMenu()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		global::MainMenu m = menu.AddComponent<global::MainMenu>();
		m.skin = new GUISkin { name = "menu" };
		m.playTexture = Tex("play");
		m.loadGameTexture = Tex("loadgame");
		m.optionsTexture = Tex("options");
		m.helpTexture = Tex("help");
		m.creditsTexture = Tex("credits");
		m.quitTexture = Tex("quit");
		m.moreGames = Tex("moregames");
		m.rateNow = Tex("ratenow");
		m.vicGames = Tex("vicgames");
		m.loadingScreen = Tex("loading", 800, 480);
		m.level1LoadingScreen = Tex("level1loading", 800, 480);
		m.creditIcons = new Texture[] { Tex("crediticon1", 256, 128), Tex("crediticon2", 256, 128) };
		m.menuA = new AudioClip("menuA");
		m.menuB = new AudioClip("menuB");
		m.adUnitId = "placeholder-interstitial-unit";
	}

	public static void MidScreen()
	{
		new GameObject("MidScreen").AddComponent<MidScreenScript>();
	}

	public static void Level(string scene)
	{
		var info = Array.Find(Levels, l => l.scene == scene);
		float x = info.heroX;

		Box("Ground", new Vector3(50f, -0.5f, Z), new Vector3(300f, 1f, 20f), false);
		GameObject leftBound = Box("LeftBound", new Vector3(x - 3f, 2f, Z), new Vector3(1f, 6f, 4f), false);
		Box("RightBound", new Vector3(x + 40f, 2f, Z), new Vector3(1f, 6f, 4f), false);

		// The cut scenes come first, so their Start resets their shared flags before the others
		// read them. Every level holds all eleven cut scenes: each one's Start clears the flags its
		// Continue left set.
		for (int n = 1; n <= 11; n++)
			CutScene(new GameObject("CutScene" + n).AddComponent(typeof(CutScene1).Assembly.GetType("CutScene" + n)));

		GameObject hero = Hero(x, leftBound);
		if (scene == "Level04")
			Boss(hero, x + 36f); // behind the patroller
		if (scene == "Map15C")
			Father(hero, x + 12f);
		// The pause window draws after the HUD and the bars of the hero, the boss and the father, so
		// its loading cover lies over them.
		PauseScript pause = new GameObject("PauseWindow").AddComponent<PauseScript>();
		pause.skin = new GUISkin { name = "pause" };
		pause.continueTexture = Tex("continue", 160, 48);
		pause.saveGameTexture = Tex("savegame", 160, 48);
		pause.backToMainTexture = Tex("backtomain", 160, 48);
		pause.restartTexture = Tex("restart", 160, 48);
		pause.loadingTexture = Tex("loading", 800, 480);
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(x + 0.75f, 2.5f, Z - 10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<FollowOnX>().target = hero;
		hero.GetComponent<PlayerNewScript>().cam = camera.GetComponent<Camera>();

		Controls(hero, scene == "Level08a");

		// The patrolling enemy walking between two waypoints 30 apart (it turns within 10 of one), so
		// it keeps over 20 units on from where a walk-in stops and sees the hero only once he moves
		// on (and keeps out of his way behind the LeftBound on Level01, whose stick runs him on to
		// the RightBound once the kills are made, and on Level08, whose hero walks there by
		// himself), the background enemies that rise at the first trigger (three where the hero
		// waits for their kills), the first trigger where every walk-in passes it, and a heart above
		// the way (a jump takes it).
		float p = scene == "Level01" || scene == "Level08" ? x - 40f : x + 14f;
		AutoWayPoint a = Waypoint("WayPoint1", p), b = Waypoint("WayPoint2", p + 30f);
		a.connected.Add(b);
		b.connected.Add(a);
		Patroller(hero, p + 14f);
		foreach (float bx in info.kills ? new[] { 6f, 8.5f, 11f } : new[] { 9f })
			Background(hero, x + bx);
		Box("FirstTrigger", new Vector3(x + 1f, 1f, Z), new Vector3(1f, 4f, 4f), true);
		Box("Heart", new Vector3(x + 5f, 3.6f, Z), new Vector3(0.5f, 0.5f, 0.5f), true).AddComponent<HeartScript>();
	}

	static GameObject Hero(float x, GameObject leftBound)
	{
		GameObject hero = new GameObject("Hero");
		hero.tag = "Player";
		hero.transform.position = new Vector3(x, 1.2f, Z);
		hero.AddComponent<CharacterController>().radius = 0.3f;
		hero.AddComponent<Rigidbody>().isKinematic = true;
		hero.AddComponent<AudioSource>();
		Clips(hero, "idle", "run", "jump", "sidesandal", "sidegun", "handthrow", "frontgun", "kick", "punch", "ghotra", "death", "hit", "safety");
		Transform hand = Child(hero, "hand", new Vector3(0.4f, 0.5f, 0f)).transform;

		PlayerNewScript p = hero.AddComponent<PlayerNewScript>();
		p.hand = hand;
		p.leftBound = leftBound;
		p.handSandal = Prefab("handSandal", typeof(HandSandalScript));
		p.handSandal2 = Prefab("handStone", typeof(HandSandalScript));
		p.lineRendererObject = Prefab("throwLine", typeof(LineRenderer));
		p.hitExplosion = Prefab("hitExplosion");
		p.coinPrefab = Prefab("coin");
		p.coinParticle = Prefab("coinParticle");
		p.khabsaParticle = Prefab("khabsaParticle");
		p.labelImg = Tex("target", 64, 64);
		GUITexture run = Label("run"), paper = Label("paper");
		p.attack = Label("attack");
		p.paper = paper;
		p.pointPrefab = Fading("point", true, run, paper);
		p.level1GUI = Label("levelTitle");
		FadingScript title = p.level1GUI.gameObject.AddComponent<FadingScript>();
		title.myGUItexture = p.level1GUI;
		title.isLevel = true;
		p.ouchTexture = Fading("ouch", true, run, paper);
		hitOuch = Fading("ouch", false, null, null);
		killCoin = Prefab("coin", typeof(CoinScript));
		killCoin.GetComponent<CoinScript>().pointPrefab = p.pointPrefab;
		p.fireBall = Projectile("sandal");
		p.fireBall2 = Projectile("stone");
		p.attack.gameObject.AddComponent<DestroyGUI>();
		paper.gameObject.AddComponent<DestroyGUI>();
		run.gameObject.AddComponent<DestroyGUI>();
		p.jumpSound = new AudioClip("jump");
		p.oldManClip = new AudioClip("oldMan");
		p.punchClip = new AudioClip("punch");
		p.ghotraClip = new AudioClip("ghotra");
		p.khabsaClip = new AudioClip("khabsa");
		p.pointClip = new AudioClip("point");
		p.gunClip = new AudioClip("gun");

		hero.AddComponent<HeroAnimation>().deathParticlePrefab = Prefab("deathParticle");

		Health h = hero.AddComponent<Health>();
		h.s = new GUIStyle();
		h.f = new Font("hudFont");
		h.strip = Tex("strip", 128, 32);
		h.st = new GUISkin { name = "hud" };
		h.st.AddStyle(new GUIStyle { name = "pause" });
		h.st.AddStyle(new GUIStyle { name = "quit" });

		PlayerHealth ph = hero.AddComponent<PlayerHealth>();
		ph.playerName = "Hero";
		ph.healthTex = Tex("healthbar", 300, 20);
		ph.boxTex = Tex("healthbox", 300, 20);
		return hero;
	}

	// The on-screen controls, bottom left the stick, bottom right the buttons (pixels from the
	// bottom-left corner).
	static void Controls(GameObject hero, bool camel)
	{
		hero.GetComponent<PlayerNewScript>().movementJoystick = Control("joystick", 20, 20, 120, typeof(Joystick)).GetComponent<Joystick>();
		Control("jump", 690, 20, 90, typeof(JumpButton));
		Control("punch", 590, 20, 90, typeof(PunchButton));
		Control("kick", 490, 20, 90, typeof(KickButton));
		Control("ghotra", 390, 20, 90, typeof(GhotraButton));
		Control("gun", 690, 120, 90, typeof(GunButton));
		Control("khabsa", 590, 120, 90, typeof(KhabsaTimerScript));
		if (!camel)
			return;
		Control("bat", 490, 120, 90, typeof(BatButton));
		GameObject rider = Child(hero, "CamelRider", Vector3.zero);
		Clips(rider, "idle", "attack");
		rider.AddComponent<HeroRidingCamelAnimation>();
		GameObject bat = Child(rider, "bat", new Vector3(0.5f, 1f, 0f));
		bat.AddComponent<Renderer>();
		bat.AddComponent<HeroBatVisibiltyuScript>();
	}

	static void Patroller(GameObject hero, float x)
	{
		GameObject e = Enemy("enemyP1", "Untagged", x, "idle", "run", "punch", "sandal", "hit", "kick", "ghotra");
		EnemyPatrolScript s = e.AddComponent<EnemyPatrolScript>();
		s.player = s.target = hero.transform;
		s.hand = e.transform.Find("hand");
		s.fireBall = Projectile("enemySandal");
		s.hitExplosion = Prefab("hitExplosion");
		s.ouch = new AudioClip("ouch");
	}

	static void Background(GameObject hero, float x)
	{
		GameObject e = Enemy("backgroundEnemy", "BEnemy", x, "idle", "walk", "sandalThrow", "shoot");
		e.transform.position = new Vector3(x, 1f, Z + 8f);
		e.transform.eulerAngles = new Vector3(0f, 180f, 0f); // facing the play plane
		BackgroundEnemyAI s = e.AddComponent<BackgroundEnemyAI>();
		s.player = hero.transform;
		s.hand = e.transform.Find("hand");
		s.fireBall = Projectile("enemySandal");
		s.ouch = new AudioClip("ouch");
		s.initOne = true;
		s.transformPositionY = 10f;
		s.actionTime = 25;
		s.attackDistance = 10f;
		s.coolDown = 2f;
		s.moveSpeed = 0.02f;
		s.upDownSpeed = 0.01f;
		s.upDownTime = 30;
		s.stopTime = 20;
	}

	static void Boss(GameObject hero, float x)
	{
		GameObject e = Enemy("Boss", "Untagged", x, "idle", "walk", "frontpunch", "uppunch", "death");
		BossAI s = e.AddComponent<BossAI>();
		s.player = s.target = hero.transform;
		s.hand = e.transform.Find("hand");
		s.fireBall = Projectile("enemySandal");
		s.hitExplosion = Prefab("hitExplosion");
		s.punchClip = new AudioClip("bossPunch");
		BossHealth h = e.AddComponent<BossHealth>();
		h.playerName = "Boss";
		h.healthTex = Tex("bosshealthbar", 300, 20);
		h.boxTex = Tex("healthbox", 300, 20);
	}

	static void Father(GameObject hero, float x)
	{
		GameObject e = Enemy("Father", "Untagged", x, "idle", "walk", "punch", "kick", "death");
		FatherAI s = e.AddComponent<FatherAI>();
		s.player = s.target = hero.transform;
		s.hand = e.transform.Find("hand");
		s.fireBall = Projectile("enemySandal");
		s.hitExplosion = Prefab("hitExplosion");
		s.punchClip = new AudioClip("fatherPunch");
		FatherHealth h = e.AddComponent<FatherHealth>();
		h.playerName = "Father";
		h.healthTex = Tex("fatherhealthbar", 300, 20);
		h.boxTex = Tex("healthbox", 300, 20);
	}

	// Helpers for the wiring the objects repeat.

	static Texture2D Tex(string name, int width = 128, int height = 64) { return new Texture2D(name, width, height); }

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		return g;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	// Every clip lasts a second; idle, run and walk loop, the others follow the Animation's mode.
	static void Clips(GameObject g, params string[] names)
	{
		Animation anim = g.AddComponent<Animation>();
		foreach (string n in names)
		{
			AnimationClip clip = new AnimationClip(n, 1f);
			anim.AddClip(clip, n);
			if (n == "idle" || n == "run" || n == "walk")
				anim[n].wrapMode = WrapMode.Loop;
		}
		anim.clip = anim.GetClip(names[0]);
	}

	static GameObject Enemy(string name, string tag, float x, params string[] clips)
	{
		GameObject e = new GameObject(name);
		e.tag = tag;
		e.transform.position = new Vector3(x, 1.05f, Z);
		e.transform.eulerAngles = new Vector3(0f, 270f, 0f);
		e.AddComponent<CharacterController>().radius = 0.3f;
		e.AddComponent<Rigidbody>().isKinematic = true;
		e.AddComponent<AudioSource>();
		Clips(e, clips);
		Child(e, "hand", new Vector3(0f, 0.5f, 0.4f));
		return e;
	}

	static AutoWayPoint Waypoint(string name, float x)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 1f, Z);
		return g.AddComponent<AutoWayPoint>();
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		foreach (Type t in components)
			g.AddComponent(t);
		return Host.Prefab(g);
	}

	// A thrown sandal or stone: a small box that flies by its velocity and hurts what it hits
	// (BulletScript) for two seconds, and on to the end of a kill's wait for the coin.
	static GameObject Projectile(string name)
	{
		GameObject g = new GameObject(name);
		g.tag = "sandal";
		g.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		g.AddComponent<Rigidbody>().useGravity = false;
		g.AddComponent<Renderer>();
		BulletScript b = g.AddComponent<BulletScript>();
		b.seconds = 2f;
		b.ouchTexture = hitOuch;
		b.coinPrefab = killCoin;
		return Host.Prefab(g);
	}

	// A GUITexture prefab shown at the middle of the screen (a label, the level's title, a point).
	static GUITexture Label(string name)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(0.5f, 0.6f, 0f);
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = Tex(name, 200, 50);
		t.pixelInset = new Rect(-100f, -25f, 200f, 50f);
		Host.Prefab(g);
		return t;
	}

	// A label that fades out and back in, then goes (FadingScript); a point adds 10 to the Core and
	// counts a background enemy's kill, the third, sixth and ninth showing run and paper.
	static GUITexture Fading(string name, bool point, GUITexture run, GUITexture paper)
	{
		GUITexture t = Label(name);
		FadingScript f = t.gameObject.AddComponent<FadingScript>();
		f.myGUItexture = t;
		f.isPoint = point;
		f.run = run;
		f.paper = paper;
		return t;
	}

	// An on-screen control: a square GUITexture at a pixel position with its script.
	static GameObject Control(string name, float x, float y, float size, Type script)
	{
		GameObject g = new GameObject(name);
		g.transform.position = Vector3.zero;
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = Tex(name, (int)size, (int)size);
		t.pixelInset = new Rect(x, y, size, size);
		g.AddComponent(script);
		return g;
	}

	// The cut scene classes share their fields' names, not a base: pageOne to pageFive (pageTwo is
	// also the loading screen), continueTexture and, on CutScene5, a skin.
	static void CutScene(Component cut)
	{
		foreach (FieldInfo f in cut.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.Name.StartsWith("page"))
				f.SetValue(cut, Tex(f.Name, 800, 480));
			else if (f.Name == "continueTexture")
				f.SetValue(cut, Tex("continue", 160, 48));
			else if (f.FieldType == typeof(GUISkin))
				f.SetValue(cut, new GUISkin { name = "cutscene" });
		}
	}
}
