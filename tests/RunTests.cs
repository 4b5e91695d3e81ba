// A run from the title's Play button: flying and steering, the endless cave, cores, worlds, the
// wormhole, the HUD score and the tutorial's first core.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots the game or starts a run through the GameTest helpers, drives it with simulated
/// keys, taps, swipes, collisions and waits, then checks static state on Player, Director, Caves,
/// Worlds and the HUD. Each test ends by asserting that Host recorded no errors. BreakCore can only
/// be used once a run is under way; calling it again waits for the next unbroken core, so repeated
/// calls walk the run core by core. AssertScoreShown recomputes the HUD score from the same fields
/// the game displays.
/// </summary>
public class RunTests : GameTest
{
	/// <summary>
	/// Beam numbers 1 to 3 are appended to this path, then "/Beam" for the part that takes damage.
	/// </summary>
	const string Beams = "CoreCave/Core/CoreBeam/CoreBeam";

	static Player Ship { get { return Director.playerScript; } }
	/// <summary>
	/// Forward progress is measured along z, so most distance checks compare against this value.
	/// </summary>
	static float Z { get { return Player.tf.position.z; } }

	/// <summary>
	/// Turns Until into an assertion, so a condition that never holds fails the test with "timed
	/// out" instead of letting it carry on; the limit defaults to 300.
	/// </summary>
	static void WaitUntil(System.Func<bool> done, float maxSeconds = 300) { Assert.True(Until(done, maxSeconds), "timed out"); }

	// Waits for control (the camera starts following once the ship has flown past it).
	void StartFlying(string saved = "")
	{
		// The saved string is passed straight to StartRun; the default is empty.
		StartRun(saved);
		WaitUntil(() => Player.control);
	}

	// Flies into the next unbroken core (the ship slows there) and breaks every beam as a player
	// would: X fires a bullet and the bullet reaches the beam.
	static void BreakCore()
	{
		WaitUntil(() => Player.inCore && Player.coreSpeed < 1);
		var pool = Get<BulletPool>("PoolBulletSingle");
		// A beam that Go does not return gives null and is skipped, so cores with fewer than three
		// beams still work.
		for (int i = 1; i <= 3; i++)
		{
			var beam = Go(Beams + i + "/Beam");
			// Fires until the beam leaves the TakeDamage layer or disappears, so the number of
			// shots follows the beam's HP.
			while (beam != null && beam.layer == LayerMask.NameToLayer("TakeDamage"))
			{
				Play.Key(KeyCode.X);
				// Uses any live bullet on the Bullet layer and reports its collision directly, so
				// hitting does not depend on aim or travel time.
				Host.Hit(pool.bulletScript.First(b => b.inUse && b.go.layer == LayerMask.NameToLayer("Bullet")).go, beam);
			}
		}
	}

	// Waits for the next HUD tick and checks the score it shows.
	static void AssertScoreShown()
	{
		string before = Text("HUD/StatsBar/TextScore");
		// Waiting for the text to change catches a fresh tick, so the values read next belong to
		// the shown score; the wait is capped at 1.
		WaitUntil(() => Text("HUD/StatsBar/TextScore") != before, 1);
		// For example, distance 120, 3 coins, multiplier 2 and bonus 500 give (120 + 30) * 2 + 500
		// = 800.
		float score = (HUD.distance + Coins.coins * 10) * PlayerData.multiplier + Director.hudScript.bonusTotal;
		Assert.Equal(score.ToString(), Text("HUD/StatsBar/TextScore"));
	}

	static void AssertColor(Color expected, Color actual)
	{
		// Only red, green and blue are compared, to 3 decimals; alpha is ignored.
		Assert.Equal(expected.r, actual.r, 3);
		Assert.Equal(expected.g, actual.g, 3);
		Assert.Equal(expected.b, actual.b, 3);
	}

	[Fact]
	public void J2_PlayButtonOpensTheDoorAndStartsTheRun()
	{
		// TutPlayed=1 marks the tutorial as played, the same saved value the tutorial test expects
		// after its first core.
		Boot("TutPlayed=1");
		// Positions are read before the tap so the title's slide left and the stats bar's 2-unit
		// shift can be checked afterwards.
		float razorX = Go("Menu_Main/TitleRazor").transform.localPosition.x;
		float statsX = Go("HUD/StatsBar").transform.localPosition.x;
		Assert.False(Child("Options/ButPause").activeInHierarchy);
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(0.5f);
		Assert.True(Go("Menu_Main/TitleRazor").transform.localPosition.x < razorX);
		// Half a second in, the ship is still disabled; after 3 more seconds the menu is gone and
		// the door halves stand at +3 and -3.
		Assert.False(Ship.enabled);
		Play.Wait(3);
		Assert.Null(Go("Menu_Main"));
		Assert.Equal(3, Go("CoreCave/DoorIntro/Top").transform.localPosition.y, 2);
		Assert.Equal(-3, Go("CoreCave/DoorIntro/Bottom").transform.localPosition.y, 2);
		Assert.True(Ship.enabled && Z > -30 && Player.speedX > 30);
		Assert.True(Director.fireBallScript.tf.position.z > -25);
		Assert.Equal(statsX + 2, Go("HUD/StatsBar").transform.localPosition.x, 2);
		Assert.True(Audio.m_game.isPlaying);
		Assert.True(Child("Options/ButPause").activeInHierarchy && Director.playingGame);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J3_KeysChangeLaneAndTheCameraFollowsWhileSpeedRises()
	{
		StartRun();
		// Speed starts between 30 and 35, and the default speed is 35.
		Assert.InRange(Player.speedX, 30, 35);
		Assert.Equal(35, Player.defSpeedX);
		WaitUntil(() => Player.defSpeedX > 35);
		Play.Wait(2.5f);
		// Once the first rise is seen, 2.5 s more gives three steps of 0.35 in total: 35 + 1.05 =
		// 36.05.
		Assert.Equal(35 + 3 * 0.35f, Player.defSpeedX, 2);
		WaitUntil(() => Player.control);
		Assert.Equal(Player.wantedSpeedX, Player.speedX, 0);
		// One Up reaches lane 3 and two Downs reach lane 1. The heights 6.5 and 1.5 put lanes 2.5
		// units apart, so the start lane is 2.
		Play.Key(KeyCode.UpArrow);
		Play.Wait(0.5f);
		Assert.Equal(3, Ship.shiftNum);
		Assert.Equal(6.5f, Player.tf.position.y, 1);
		Play.Key(KeyCode.DownArrow);
		Play.Key(KeyCode.DownArrow);
		Play.Wait(0.5f);
		Assert.Equal(1, Ship.shiftNum);
		Assert.Equal(1.5f, Player.tf.position.y, 1);
		// The camera follows 9 units behind the ship on z.
		Assert.Equal(Z - 9, Go("CameraPro").transform.position.z, 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J3_SwipesOnTheRightHalfChangeLaneOnMobile()
	{
		Boot("TutPlayed=1", mobile: true);
		Play.Tap("Menu_Main/Buttons/ButPlay");
		WaitUntil(() => Player.control);
		// Sends a swipe command, then waits 0.2 s for the lane shift to finish.
		void Swipe(string command) { Play.Command(command); Play.Wait(0.2f); }
		Swipe("swipe up");
		Assert.Equal(3, Ship.shiftNum);
		// Left half, or under 6 pixels of travel: no lane change.
		Play.Swipe(Screen.width * 0.25f, -20);
		Play.Swipe(Screen.width * 0.75f, -4);
		Play.Wait(0.2f);
		Assert.Equal(3, Ship.shiftNum);
		Swipe("swipe down");
		Swipe("swipe down");
		Play.Wait(0.3f);
		Assert.Equal(1, Ship.shiftNum);
		Assert.Equal(1.5f, Player.tf.position.y, 1);
		// Moving down from lane 3 to lane 1 stays inside the lanes, so nothing scrapes.
		Assert.False(Player.scraped);
		Assert.Empty(Host.Errors);
	}

	// Steering past the top or bottom lane touches the cave's edge: the ship scrapes, the fireball
	// catches up and the ship is pushed back into lanes 1..3; a second touch within the 12 s
	// leeway kills, one after it does not.
	[Fact]
	public void ASecondScrapeOnAnEdgeKillsButOneScrapeOrOneAfterTheLeewayDoesNot()
	{
		StartFlying();
		Play.Wait(5);
		// From lane 2, the first Up reaches lane 3 and the second pushes past the top edge.
		Play.Key(KeyCode.UpArrow);
		Play.Wait(0.3f);
		Play.Key(KeyCode.UpArrow);
		Play.Wait(0.5f);
		Assert.True(Player.scraped);
		Assert.False(Player.dead);
		Assert.Equal(3, Ship.shiftNum);
		Assert.Equal(6.5f, Player.tf.position.y, 1);
		// The gap to the fireball is between 2 and 10 just after the scrape and has shrunk by at
		// least 1 a second later.
		float gap = Z - Director.fireBallScript.tf.position.z;
		Assert.InRange(gap, 2, 10);
		Play.Wait(1);
		Assert.InRange(Z - Director.fireBallScript.tf.position.z, 2, gap - 1);
		// After 12 s the scraped flag has cleared, so the next scrape counts as a first one.
		Play.Wait(12);
		Assert.False(Player.scraped);
		// Three Downs go 3 to 2 to 1 and then past the bottom edge; the fourth Down scrapes again
		// within the leeway.
		for (int i = 0; i < 3; i++) { Play.Key(KeyCode.DownArrow); Play.Wait(0.3f); }
		Assert.True(Player.scraped);
		Assert.False(Player.dead);
		Assert.Equal(1, Ship.shiftNum);
		Assert.Equal(1.5f, Player.tf.position.y, 1);
		Play.Key(KeyCode.DownArrow);
		Play.Wait(0.5f);
		Assert.True(Player.dead);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpeedRisesUntilCappedAtTheAccelAmount()
	{
		StartRun();
		// After 160 s the default speed sits at most one 0.35 step above accelAmt; 5 s later it
		// has not changed.
		Play.Wait(160);
		float cap = Player.defSpeedX;
		Assert.InRange(cap, PlayerData.accelAmt, PlayerData.accelAmt + 0.35f);
		Play.Wait(5);
		Assert.Equal(cap, Player.defSpeedX);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J4_SectionsAreBuiltTutorialFirstAndCavesShownAheadAndHiddenBehind()
	{
		Boot();
		var sections = Caves.caveSectionScripts;
		// Section 0 holds Cave0 to Cave7 and section 1 opens with CaveIntro. From section 1 on,
		// sections are 1860 apart: section 1 at z 0, section 2 at 1860.
		Assert.Equal(Enumerable.Range(0, 8).Select(i => "Cave" + i), sections[0].caves.Select(c => c.name));
		Assert.Equal("CaveIntro", sections[1].caves[0].name);
		for (int s = 1; s < sections.Length; s++)
		{
			Assert.Equal((s - 1) * 1860, Caves.caveSections[s].transform.position.z);
			Assert.All(sections[s].caves.Skip(s == 1 ? 1 : 0), c => Assert.StartsWith("W" + Caves.caveWorld[s] + "_Cave", c.name));
		}
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(20);
		// Once the ship is 30 units into a cave, the next one is shown and the one behind hidden.
		WaitUntil(() => (Z + 1860) % 195 > 40);
		int here = (int)((Z + 1860) / 195);
		// Exactly the current cave and the next one are active in section 0.
		Assert.Equal(new[] { here, here + 1 }, Enumerable.Range(0, 8).Where(i => sections[0].caves[i].activeInHierarchy));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J4_SectionsLoopBackToTheFirstAfterTheLastCore()
	{
		StartRun();
		// Five cores are broken and the ship is then in section 6; breaking the sixth core returns
		// it to section 1 with Z between -300 and 0, world 1 and makeLoop cleared.
		for (int core = 1; core < 6; core++) BreakCore();
		WaitUntil(() => !Player.inCore);
		Assert.Equal(6, Ship.caveSectNum);
		BreakCore();
		Assert.InRange(Z, -300, 0);
		Assert.Equal(1, Ship.caveSectNum);
		Assert.False(Director.coreScript.makeLoop);
		Play.Wait(5);
		Assert.True(Caves.caveSectionScripts[1].caves[1].activeInHierarchy);
		Assert.Equal(1, Worlds.curWorld);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheCoreEnergyKillsEvenBeforeTheShipIsInTheCore()
	{
		StartRun();
		// The collision is reported right after the run starts and one frame is allowed; the death
		// is not an absolute one.
		Host.Hit(Player.player, Go("CoreCave/CoreEnergyCol"));
		Play.Wait(Play.Dt);
		Assert.True(Player.dead);
		Assert.False(Player.absoluteDeath);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CaveHeightsJoinUpInEveryLayout()
	{
		StartRun();
		// Caves that each end one unit higher, and a section set 10 units up.
		foreach (var cave in Caves.allCaves) cave.lastY = 1;
		Caves.caveSections[2].transform.position += Vector3.up * 10;
		Play.Key(KeyCode.Escape);
		Play.Tap("Options/QuitScreen/ButYes");
		Play.Wait(3);
		Assert.True(Director.notFirstLoad);
		foreach (var section in Caves.caveSectionScripts)
			Assert.Equal(Enumerable.Range(0, 8).Select(i => (float)i), section.caves.Select(c => c.transform.localPosition.y));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShufflesAndRandomObstaclesCanLandAnyWay()
	{
		StartRun();
		int stayed = 0;
		// Over 50 shuffles of a pair, the first element must both stay and move at least once, so
		// a shuffle that always or never swaps fails.
		for (int i = 0; i < 50; i++)
		{
			var pair = new object[] { 1, 2 };
			Randomizer.RandomizeBuiltinArray(pair);
			if ((int)pair[0] == 1) stayed++;
		}
		Assert.InRange(stayed, 1, 49);

		// A mine in view made random is laid out again and again, as on each reuse.
		WaitUntil(() => Mines.mineArray.Any(m => m.gameObject.activeInHierarchy));
		var mine = Mines.mineArray.First(m => m.gameObject.activeInHierarchy).GetComponent<Obstacle>();
		// With mid cleared and random set, each SetPos picks exactly one of top, mid and bot; 30
		// layouts must reach all three heights.
		mine.mid = false;
		mine.random = true;
		var heights = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 30; i++)
		{
			mine.SetPos();
			Assert.Single(new[] { mine.top, mine.mid, mine.bot }, flag => flag);
			heights.Add(mine.transform.position.y);
		}
		Assert.Equal(3, heights.Count);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J11_BreakingTheCoreBeamsGivesTheBonusAndSetsUpTheNextCore()
	{
		StartRun();
		WaitUntil(() => Player.inCore);
		// The first core has one beam with 100 HP, and beam 2 is inactive.
		Assert.Equal(1, Director.coreScript.numOfBeams);
		Assert.False(Child(Beams + "2").activeInHierarchy);
		Assert.Equal(100, Get<TakeDamage>(Beams + "1/Beam").HP);
		BreakCore();
		Assert.False(Child("CoreCave/CoreEnergy").activeInHierarchy);
		// Breaking it shows +500 and adds 500 to the bonus total, which the score check then
		// includes.
		Assert.Equal("+500", Text("MenuOutrun/Bonus/TextOutrun"));
		Assert.Equal(500, Director.hudScript.bonusTotal);
		AssertScoreShown();
		Play.Wait(1);
		Assert.True(Player.speedX > 40);
		WaitUntil(() => Worlds.curWorld != 1);
		// After the world changes, the beam in the next core has 150 HP.
		Assert.Equal(150, Get<TakeDamage>(Beams + "1/Beam").HP);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J12_WorldsFadeToTheirColoursWithSirenAndSun()
	{
		StartRun();
		var fog = RenderSettings.fogColor;
		// Within 0.25 s the fog's red has changed and lies between 0.45 and 0.6, while the ambient
		// light already matches world 1.
		Play.Wait(0.25f);
		Assert.NotEqual(fog.r, RenderSettings.fogColor.r);
		Assert.InRange(RenderSettings.fogColor.r, 0.45f, 0.6f);
		AssertColor(Worlds.world[1].ambColor, RenderSettings.ambientLight);
		Assert.True(Go("SirenLight") != null && Go("MainDir") != null);
		Assert.Null(Go("SunCam"));

		// After each core the next world's colours; world 3 has the sun, neither the siren.
		foreach (var (world, light) in new[] { (3, Convert.RGBtoDec(255, 201, 118, 255)), (2, Convert.RGBtoDec(213, 233, 255, 255)) })
		{
			BreakCore();
			WaitUntil(() => Worlds.curWorld == world);
			Play.Wait(0.5f);
			AssertColor(Worlds.world[world].fogColor, RenderSettings.fogColor);
			AssertColor(Worlds.world[world].ambColor, RenderSettings.ambientLight);
			AssertColor(light, EchoLights.mainPointLight.color);
			Assert.Equal(world == 3, Go("SunCam") != null);
			Assert.Null(Go("SirenLight"));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J13_VortexRunsTheWormholeAndReturnsBeforeTheCore()
	{
		StartRun();
		WaitUntil(() => Go("Vortex") != null);
		// The collision puts the ship in the wormhole at x -3000 with default speed topSpeed - 15.
		Play.Hit("Vortex", "Player");
		var coins = Get<ObjectPool>("PoolCoins").scripts;
		// Counts in-use coins whose string's parent is the named trail; coins with no string are
		// left out.
		int Placed(string trail) { return coins.Count(c => c.inUse && c.coinString != null && c.coinString.parent.name == trail); }
		Assert.True(Player.inWormhole);
		Assert.Equal(-3000, Player.tf.position.x);
		Assert.Equal(Player.topSpeed - 15, Player.defSpeedX);
		Assert.True(Placed("Coins1") > 0);
		Assert.Equal(0, Placed("Coins2"));
		// The Coins2 trail is placed only after the ship reaches z 220, and one more frame is
		// allowed for it.
		WaitUntil(() => Z >= 220, 10);
		Play.Wait(Play.Dt);
		Assert.True(Placed("Coins2") > 0);
		WaitUntil(() => !Player.inWormhole, 10);
		// On leaving the wormhole the ship is within 1 of 10 units before inCoreZ, invincible and
		// at start speed until the Wormhole object is gone.
		Assert.Equal(Player.inCoreZ - 10, Z, 0);
		Assert.True(Player.invinc);
		Assert.Equal(Player.startSpeed, Player.defSpeedX);
		WaitUntil(() => Go("Wormhole") == null, 10);
		Assert.False(Player.invinc);
		Assert.Equal(Camera2D.defFOV, Cameras.camGame.fieldOfView);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J18_HudShowsDistanceAndScore()
	{
		StartRun();
		Play.Wait(10);
		AssertScoreShown();
		Assert.True(Coins.coins > 0);
		// The coin count is shown as its plain integer text.
		Assert.Equal(Coins.coins.ToString(), Text("HUD/StatsBar/TextCoins"));
		// Counted at the last 0.1 s tick, fractions carried: within one tick's flight of the ship.
		Assert.InRange(HUD.distance, Z - 0.1f * Player.speedX - 1, Z);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TutorialPromptsStartHiddenAndTheFirstCoreEndsTheTutorial()
	{
		Boot();
		// A plain Boot leaves the tutorial running, with every prompt under CameraTutorial hidden.
		Assert.True(Go("CameraTutorial") != null && Director.inTut);
		foreach (Transform prompt in Go("CameraTutorial").transform) Assert.False(prompt.gameObject.activeInHierarchy);
		Play.Tap("Menu_Main/Buttons/ButPlay");
		// Breaking the first core saves TutPlayed as 1 and removes the tutorial camera.
		BreakCore();
		Assert.Equal(1, Saved("TutPlayed"));
		Assert.True(PlayerData.tutPlayed);
		Assert.Null(Go("CameraTutorial"));
		Assert.Empty(Host.Errors);
	}
}
