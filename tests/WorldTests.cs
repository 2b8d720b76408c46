/*
 * Tests of camera, coin, fading, platform and small behaviour scripts. Each test builds its
 * objects into an empty Host scene with Host.Build and then steps it frame by frame. The
 * constructor resets Host and the static counters and flags of Health, PlayerNewScript and
 * FadingScript, which would otherwise carry from one test into the next. Helpers create named
 * objects at world positions, popup and fader prefabs, and platform pieces with an end marker
 * child. Tests then check positions, Host.Objects counts by name, alpha values and Host.Log, and
 * end with Clean to assert that no exception was logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	public WorldTests()
	{
		Host.Reset();
		Health.coinCount = 0;
		PlayerNewScript.enemyKilled = 0;
		PlayerNewScript.level = 1;
		PlayerNewScript.playerMoveForward = false;
		PlayerNewScript.hittingTriggers = false;
		PlayerNewScript.grounded = false;
		FadingScript.showingLevel = false;
	}

	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }

	/// <summary>
	/// Counts live objects by exact name; instantiated prefabs carry the (Clone) suffix.
	/// </summary>
	static int Count(string name) { return Host.Objects.Count(o => o.name == name); }

	static GameObject At(string name, Vector3 p, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = p;
		return g;
	}

	// A points popup prefab: a GUITexture with a FadingScript that counts as a point.
	static GUITexture PointPrefab(float duration)
	{
		GameObject p = new GameObject("Point");
		GUITexture tex = p.AddComponent<GUITexture>();
		FadingScript f = p.AddComponent<FadingScript>();
		f.myGUItexture = tex;
		f.isPoint = true;
		f.duration = duration;
		// Registers the object with Host as a prefab; the tests look for its copies as
		// Point(Clone).
		Host.Prefab(p);
		return tex;
	}

	[Fact]
	public void FollowCameraWaitsWithinMaxDistThenClosesToMinDist()
	{
		GameObject target = null, cam = null;
		Host.Build(() =>
		{
			target = At("Hero", new Vector3(0, 0, 15));
			cam = At("Cam", Vector3.zero);
			cam.AddComponent<CharacterController>();
			// The hero starts 15 units ahead, and the camera is expected to stay at z 0 facing it,
			// so 15 lies within the waiting distance.
			cam.AddComponent<CameraFollow1Script>().target = target;
		});
		Host.Frames(30);
		Assert.Equal(0f, cam.transform.position.z, 3);
		Assert.True(Vector3.Dot(cam.transform.forward, Vector3.forward) > 0.99f);
		target.transform.position = new Vector3(0, 0, 40);
		// After the hero jumps to z 40, the camera is expected to close in until about 10 units
		// remain.
		Host.Frames(400);
		float d = Vector3.Distance(cam.transform.position, target.transform.position);
		Assert.InRange(d, 9.5f, 10.5f);
		Clean();
	}

	[Fact]
	public void PivotFollowsTargetTurnsByJoystickAndHoldsPitchInsideLimit()
	{
		GameObject target = null, pivot = null;
		CameraPivot_CameraRelative p = null;
		Host.Build(() =>
		{
			target = At("Hero", new Vector3(5, 0, 0));
			GameObject stick = At("Stick", Vector3.zero);
			stick.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
			pivot = At("Pivot", Vector3.zero);
			p = pivot.AddComponent<CameraPivot_CameraRelative>();
			p.target = target.transform;
			p.offset = new Vector3(0, 2, -3);
			p.touchHorizontalRotationSpeed = p.touchVerticalRotationSpeed = 100;
			p.mouseHorizontalRotationSpeed = 100;
			// The pitch limit is (60, -30); later the pitch is expected to stop at 60.
			p.rotationLimit = new Vector2(60, -30);
			p.cameraJoystick = stick.AddComponent<Joystick>();
		});
		Host.Frames(1);
		// A touch at (90,50) in the 100x100 stick is right of centre, so the pivot yaws by 10 to
		// 20 degrees over 10 frames.
		Host.TouchBegin(0, new Vector2(90, 50));
		Host.Frames(10);
		// The pivot's position is the target (5,0,0) plus the offset (0,2,-3).
		Assert.Equal(new Vector3(5, 2, -3), pivot.transform.position);
		float yaw = pivot.transform.eulerAngles.y;
		Assert.InRange(yaw, 10f, 20f);
		Host.TouchEnd(0);
		Host.Frames(1);
		// A touch near the top edge pitches the pivot until it holds at the 60 limit.
		Host.TouchBegin(0, new Vector2(50, 95));
		Host.Frames(100);
		Assert.Equal(60f, pivot.transform.localEulerAngles.x, 1);
		Host.TouchEnd(0);
		Host.Frames(1);
		// The mouse turns the pivot only when enabled, and a press in the bottom band never does.
		yaw = pivot.transform.eulerAngles.y;
		// Mouse X at 1 leaves yaw unchanged while mouseEnabled is false. Once it is enabled, 5
		// frames add 10 degrees, which is 2 per frame at speed 100.
		Host.SetAxis("Mouse X", 1);
		Host.Frames(5);
		Assert.Equal(yaw, pivot.transform.eulerAngles.y, 2);
		p.mouseEnabled = true;
		Host.Frames(5);
		Assert.Equal(yaw + 10f, pivot.transform.eulerAngles.y, 1);
		Host.MouseDown(0, new Vector2(400, 20));
		Host.Frames(5);
		Assert.Equal(yaw + 10f, pivot.transform.eulerAngles.y, 1);
		Clean();
	}

	[Fact]
	public void CameraSettlesBehindPivotAndIsPulledInFrontOfABlocker()
	{
		GameObject cam = null, wall = null;
		Host.Build(() =>
		{
			GameObject target = At("Hero", Vector3.zero);
			GameObject pivot = At("Pivot", new Vector3(0, 2, 0));
			cam = At("Cam", new Vector3(0, 2, 0), pivot);
			Camera_CameraRelative c = cam.AddComponent<Camera_CameraRelative>();
			// A height of 1 and a distance of 4 put the settled camera at local (0,1,-4) under the
			// pivot at (0,2,0).
			c.height = 1; c.distance = 4; c.damping = 0.1f; c.cameraCollisionTolerance = 0.5f;
			c.target = target.transform;
		});
		Host.Frames(100);
		Assert.True(Vector3.Distance(new Vector3(0, 1, -4), cam.transform.localPosition) < 0.01f);
		Host.Build(() => { wall = At("Wall", new Vector3(0, 1.5f, -2)); wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.2f); });
		Host.Frames(1);
		// The line from the target to (0,3,-4) meets the wall at z = -1.9, 2.375 away; the camera sits 0.5 nearer.
		Vector3 at = cam.transform.position;
		Assert.Equal(1.875f, at.magnitude, 2);
		// 1.875 is 2.375 - 0.5. A y/z ratio of -0.75 matches the direction (0,3,-4), so the camera
		// stays on that line.
		Assert.Equal(-0.75f, at.y / at.z, 2);
		Clean();
	}

	[Fact]
	public void FollowOnXKeepsTargetXPlusOffset()
	{
		GameObject target = null, cam = null;
		Host.Build(() =>
		{
			target = At("Hero", new Vector3(3, 1, 0));
			cam = At("Cam", new Vector3(0, 4, -10));
			cam.AddComponent<FollowOnX>().target = target;
		});
		Host.Frames(3);
		target.transform.position = new Vector3(7, 5, 2);
		Host.Frames(2);
		// Only x follows: 7.75 is the target's x plus 0.75, while y stays at 4 and z at -10
		// despite the target's y of 5 and z of 2.
		Assert.Equal(new Vector3(7.75f, 4, -10), cam.transform.position);
		Clean();
	}

	static CoinScript Coin(float duration)
	{
		GameObject cam = At("Camera", new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CoinScript coin = At("Coin", Vector3.zero).AddComponent<CoinScript>();
		coin.pointPrefab = PointPrefab(duration);
		return coin;
	}

	[Fact]
	public void CoinShowsItsPopupAtItsViewportPointAfterFiveStepsAndRemovesItself()
	{
		CoinScript coin = null;
		Host.Build(() => { coin = Coin(1f); });
		// For five frames the coin only turns and no popup exists; the sixth frame removes the
		// coin and creates the popup.
		Host.Frames(5);
		Assert.Equal(0, Count("Point(Clone)"));
		Assert.NotEqual(Quaternion.identity, coin.transform.rotation);
		Host.Frames(1);
		Assert.Null(Host.Find("Coin"));
		GameObject popup = Host.Find("Point(Clone)");
		Assert.NotNull(popup);
		// The popup sits at the viewport point of world (1,1,0), one unit up and to the right of
		// the coin at the origin.
		Vector3 expected = Camera.main.WorldToViewportPoint(new Vector3(1, 1, 0));
		Assert.True(Vector3.Distance(expected, popup.transform.position) < 0.001f);
		Assert.False(popup.GetComponent<FadingScript>().backgroundEnemy);
		Clean();
	}

	[Fact]
	public void SpawnerDropsACoinEachCountdownWithinItsRange()
	{
		// The fixed seed makes the random drop positions repeatable.
		Host.Seed(3);
		Host.Build(() =>
		{
			CoinSpawnerScript s = At("Spawner", new Vector3(10, 5, 0)).AddComponent<CoinSpawnerScript>();
			s.rangeSpawnFromCentre = 3;
			s.fallingCoins = 0.25f;
			s.Coins = new GameObject("Coins");
			s.Coin = Host.Prefab(new GameObject("Drop"));
		});
		Host.Frames(51);
		List<GameObject> drops = Host.Objects.Where(o => o.name == "Drop(Clone)").ToList();
		Assert.Equal(4, drops.Count);
		// Each drop keeps the spawner's y of 5 and lies within 3 of its x and z, the spawn range.
		foreach (GameObject d in drops)
		{
			Vector3 p = d.transform.position;
			Assert.InRange(p.x, 7f, 13f);
			Assert.Equal(5f, p.y);
			Assert.InRange(p.z, -3f, 3f);
		}
		// The x values must differ, so the drop positions are not all the same.
		Assert.True(drops.Select(d => d.transform.position.x).Distinct().Count() > 1);
		Clean();
	}

	static List<float> RunFade(FadingScript f, int frames)
	{
		var alphas = new List<float>();
		// Stops once f is destroyed, because Unity's bool conversion of a destroyed object is
		// false. alphas therefore holds only frames in which the fader still exists.
		for (int i = 0; i < frames && f; i++) { Host.Frame(); if (f) alphas.Add(f.myGUItexture.color.a); }
		return alphas;
	}

	static FadingScript Fader(bool isLevel)
	{
		FadingScript f = null;
		Host.Build(() =>
		{
			GameObject g = new GameObject("Title");
			f = g.AddComponent<FadingScript>();
			f.myGUItexture = g.AddComponent<GUITexture>();
			f.duration = 0.5f;
			f.isLevel = isLevel;
		});
		return f;
	}

	[Fact]
	public void FadingScriptFadesOutThenInThenRemovesItself()
	{
		FadingScript f = Fader(false);
		List<float> a = RunFade(f, 80);
		Assert.Null(Host.Find("Title"));
		// The low point must fall at index 20 to 30. The fade starts from 1 and returns above 0.9
		// before the object is removed.
		int low = a.IndexOf(a.Min());
		Assert.InRange(low, 20, 30);
		Assert.Equal(1f, a[0], 2);
		Assert.True(a.Min() < 0.1f && a.Last() > 0.9f);
		// Each alpha before the low point is no greater than the one before it.
		Assert.True(a.Take(low).Zip(a.Skip(1).Take(low - 1), (x, y) => x >= y).All(b => b));
		Assert.False(FadingScript.showingLevel);
		// A fader without isPoint leaves Health.coinCount at 0.
		Assert.Equal(0, Health.coinCount);
		Clean();
	}

	[Fact]
	public void LevelTitleOnlyFadesInWhileShowingLevel()
	{
		FadingScript f = Fader(true);
		Host.Frames(2);
		// With isLevel set, the static showingLevel turns on and alpha starts near 0. The title
		// then only rises, for 20 to 30 frames, and showingLevel is cleared when the title goes.
		Assert.True(FadingScript.showingLevel);
		Assert.True(f.myGUItexture.color.a < 0.1f);
		List<float> a = RunFade(f, 80);
		Assert.Null(Host.Find("Title"));
		Assert.InRange(a.Count, 20, 30);
		Assert.True(a.Zip(a.Skip(1), (x, y) => x <= y).All(b => b) && a.Last() > 0.9f);
		Assert.False(FadingScript.showingLevel);
		Clean();
	}

	[Fact]
	public void DestroyGUIRemovesItsObjectAfter1Point04Seconds()
	{
		Host.Build(() => At("Child", Vector3.zero, At("Banner", Vector3.zero)).transform.parent.gameObject.AddComponent<DestroyGUI>());
		Host.Frames(52);
		// The banner still exists after 52 frames and is gone, with its child, after the 53rd.
		Assert.NotNull(Host.Find("Banner"));
		Host.Frames(1);
		Assert.Null(Host.Find("Banner"));
		Assert.Null(Host.Find("Child"));
		Clean();
	}

	static GameObject Piece(string name, string end, float length)
	{
		GameObject g = new GameObject(name);
		// g is at the origin, so the end marker lies at z = length, the point where the next piece
		// is expected.
		At(end, new Vector3(0, 0, length), g);
		return g;
	}

	[Fact]
	public void PlatformGenerationChainsPiecesAtEachEndAsItMovesOn()
	{
		GameObject mover = null;
		Host.Build(() =>
		{
			mover = new GameObject("Generator");
			PlatformGenerationScript s = mover.AddComponent<PlatformGenerationScript>();
			s.blockplatform = Host.Prefab(Piece("A", "end_end", 20));
			s.blockplatform2 = Host.Prefab(Piece("B", "end_end2", 80));
			s.blockplatform3 = Host.Prefab(Piece("C", "end_end3", 100));
			s.lastplatform = Piece("A0", "end_end", 20);
			s.lastplatform2 = Piece("B0", "end_end2", 80);
			s.lastplatform3 = Piece("C0", "end_end3", 100);
		});
		// The generator moves one unit per frame from z 0 to 105. A is expected to repeat every 20
		// units, while B and C appear once, at 80 and 100, the ends of their seed pieces.
		for (int z = 0; z <= 105; z++) { mover.transform.position = new Vector3(0, 0, z); Host.Frame(); }
		float[] Zs(string n) => Host.Objects.Where(o => o.name == n).Select(o => o.transform.position.z).OrderBy(v => v).ToArray();
		Assert.Equal(new float[] { 20, 40, 60, 80, 100 }, Zs("A(Clone)"));
		Assert.Equal(new float[] { 80 }, Zs("B(Clone)"));
		Assert.Equal(new float[] { 100 }, Zs("C(Clone)"));
		Clean();
	}

	[Fact]
	public void PlatformGeneratorSpawnsNextOnceLastHasDropped()
	{
		Host.Seed(5);
		Host.Build(() =>
		{
			GameObject platform = new GameObject("Platform");
			platform.AddComponent<Rigidbody>();
			PlatformGenerator s = new GameObject("Generator").AddComponent<PlatformGenerator>();
			s.platform = Host.Prefab(platform);
			s.spawnPosition = At("Spawn", new Vector3(0, 10, 0)).transform;
			s.destroyPosition = At("Bottom", new Vector3(0, -50, 0)).transform;
			s.spawnDistance = 3;
		});
		Host.Frames(2);
		// The first platform appears at the spawn point.
		Assert.Equal(1, Count("Platform(Clone)"));
		Assert.Equal(new Vector3(0, 10, 0), Host.Find("Platform(Clone)").transform.position, new Near());
		int frames = 0;
		while (Count("Platform(Clone)") < 2 && frames++ < 200) Host.Frame();
		GameObject[] all = Host.Objects.Where(o => o.name == "Platform(Clone)").OrderBy(o => o.transform.position.y).ToArray();
		Assert.Equal(2, all.Length);
		// The second appears once the first has dropped to 6.5 to 7, about spawnDistance (3) below
		// the spawn y of 10.
		Assert.InRange(all[0].transform.position.y, 6.5f, 7f);
		Vector3 next = all[1].transform.position;
		// The new platform is near y 10 at z 1, with x between -2.61 and 2.41 and a multiple of
		// 0.2, which the next check tests through x × 5.
		Assert.True(next.y > 9.9f && next.z == 1f && next.x >= -2.61f && next.x <= 2.41f);
		Assert.Equal(0f, System.Math.Abs(next.x * 5 - System.Math.Round(next.x * 5)), 3);
		Host.Frames(200); // the first drops below the bottom while newer ones fall after it
		// A destroyed object compares as false.
		Assert.False(all[0]);
		Assert.DoesNotContain(Host.Objects, o => o.name == "Platform(Clone)" && o.transform.position.y < -50);
		Clean();
	}

	sealed class Near : IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
		/// <summary>
		/// Every vector gets the same hash, so only Equals decides. Vectors that are close but not
		/// equal must not be split by different hashes.
		/// </summary>
		public int GetHashCode(Vector3 v) { return 0; }
	}

	[Fact]
	public void CensoredBlinksItsRendererEvery04Seconds()
	{
		Renderer r = null;
		Host.Build(() =>
		{
			GameObject g = new GameObject("Bar");
			r = g.AddComponent<Renderer>();
			r.enabled = false;
			g.AddComponent<CensoredScript>().censored = g;
		});
		var seen = new List<bool>();
		// The renderer starts disabled and is sampled every 10 frames. It must read on, on, off,
		// off, on.
		for (int i = 1; i <= 50; i++) { Host.Frame(); if (i % 10 == 0) seen.Add(r.enabled); }
		Assert.Equal(new[] { true, true, false, false, true }, seen);
		Clean();
	}

	[Fact]
	public void CollisionScriptLogsWhatItHitsAndLevelGuiSetsItsSkin()
	{
		GUISkin skin = new GUISkin { name = "level" };
		Host.Build(() =>
		{
			GameObject hero = new GameObject("Hero");
			hero.AddComponent<BoxCollider>();
			hero.AddComponent<Rigidbody>().useGravity = false;
			hero.AddComponent<CollisionScript>();
			// The crate overlaps the hero's box at x 0.5, so a collision naming the crate is
			// logged.
			At("Crate", new Vector3(0.5f, 0, 0)).AddComponent<BoxCollider>();
			new GameObject("GUI").AddComponent<Level1GUIScript>().skin = skin;
		});
		Host.Frames(3);
		Assert.Contains("player collides with Crate", Host.Log);
		// Level1GUIScript is expected to assign its skin to GUI.skin, checked by reference.
		Assert.Same(skin, GUI.skin);
		Clean();
	}
}
