// Death and revive, game over, the upgrade shop, the options in a run, saved progress and the
// store's purchase handler.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives death and revive, game over, the shop, the in-run options and saved progress through the
/// same taps, keys and 1/60 s frames a player would cause, then checks menus, HUD labels and the
/// saved prefs. Crash, CrashToRegen, DieToGameOver and Shop are steps that chain in a fixed order:
/// a run must be started before a crash, and each wait covers one timed menu stage. Tests read the
/// game's static state directly. Each test ends by asserting that the host logged no errors.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Pages is built on Side, so the power-up, weapon and upgrade pages are all found under the
	/// side menu.
	/// </summary>
	const string Regen = "MenuRegen/Regenerator/", Board = "Menu_GameOver/ScoreBoard/", Side = "MenuUpgrades/SideMenu/", Pages = Side + "Menu_PowerUps/";

	// The ship flies on to the first obstacle of a cave in play and into it (a cave keeps its
	// colliders in a holder of its own, so they are found through the cave).
	static void Crash()
	{
		// Each frame, for at most 600 frames (10 s), looks for a cave collider whose layer the
		// physics settings let collide with the ship's layer; colliders on ignored layers could
		// never hit, so they are skipped.
		for (int frames = 0; frames < 600; frames++, Play.Wait(Play.Dt))
			foreach (Cave cave in Object.FindObjectsOfType(typeof(Cave)))
				foreach (Transform col in cave.colliders)
					if (!Physics.GetIgnoreLayerCollision(Player.player.layer, col.gameObject.layer))
					{
						// The extra frame lets the ship's hit handling run before the caller
						// checks the result.
						Host.Hit(Player.player, col.gameObject);
						Play.Wait(Play.Dt);
						return;
					}
		Assert.Fail("no obstacle in play");
	}

	// A death, then the 2 s until the regen menu opens.
	static void CrashToRegen()
	{
		Crash();
		// 0.2 s of margin over the 2 s delay before the regen menu opens.
		Play.Wait(2.2f);
	}

	/// <summary>
	/// Both conditions are needed: an active menu object with a disabled Menu component does not
	/// count as open.
	/// </summary>
	static bool IsOpen(Menu menu) { return menu.gameObject.activeInHierarchy && menu.enabled; }

	// From the title's shop button: buys a power-up and a weapon and raises one stat upgrade.
	static void Shop(int pup, int weapon, int stat)
	{
		// Taps must follow this order, since ButSide2 and ButSide3 switch to the weapons and
		// upgrades pages before their buttons are tapped.
		Play.Tap("Menu_Main/Buttons/ButMenu");
		Play.Tap(Pages + "Page_PowerUps/Buy" + pup + "/ButBuy");
		Play.Tap(Side + "ButSide2");
		Play.Tap(Pages + "Page_Weapons/Buy" + weapon + "/ButBuy");
		Play.Tap(Side + "ButSide3");
		Play.Tap(Pages + "Page_Upgrades/Slot" + stat + "/ButPlus");
	}

	[Fact]
	public void J14_DeathOffersARegenForGemsElseTheRunEnds()
	{
		// One gem pays exactly the first regen price (x1), and Coins=100 checks that the run's
		// coins are added to the saved total.
		StartRun("Gems=1 Coins=100");
		Play.Wait(1);
		Crash();
		Assert.True(Player.dead);
		Assert.True(EchoLights.playerExp.activeInHierarchy);
		Play.Wait(2.2f);
		Assert.True(IsOpen(Menus.regenMenu));
		Assert.Equal("x1", Text(Regen + "TextGem"));
		Assert.NotNull(Go(Regen + "PressSpace"));
		// Space pays the regen, so the saved gems drop from 1 to 0.
		Play.Key(KeyCode.Space);
		Assert.False(Player.dead || IsOpen(Menus.regenMenu));
		Assert.True(Player.invinc && Director.playerScript.enabled);
		Assert.Equal(0, Saved("Gems"));
		Crash(); // invincible for 4 s
		Assert.False(Player.dead);
		// Waiting 4 s outlasts the invincibility, so the next crash kills.
		Play.Wait(4);
		Assert.False(Player.invinc);
		CrashToRegen();
		Assert.Equal("x2", Text(Regen + "TextGem"));
		// With no gems left, the countdown runs out and the run ends.
		Play.Wait(5);
		Assert.True(IsOpen(Menus.gameOver));
		Assert.False(IsOpen(Menus.regenMenu));
		Assert.True(Coins.coins > 0);
		// The saved coins are the starting 100 plus the run's coins; for example, 9 coins
		// collected saves 109.
		Assert.Equal(100 + Coins.coins, Saved("Coins"));
		Assert.Equal(PlayerData.totalGems, Saved("Gems"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J14_DeathInTheTutorialRestartsStraightIntoTheIntro()
	{
		// Without TutPlayed, Play starts the tutorial.
		Boot();
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(5);
		Crash();
		Assert.True(Player.dead);
		Play.Wait(4);
		Assert.False(Player.dead);
		Assert.False(IsOpen(Menus.regenMenu) || IsOpen(Menus.mainMenu) || IsOpen(Menus.gameOver));
		Assert.True(Director.inTut && Director.playerScript.enabled);
		// A z below -1800 means the ship restarted at the intro and not at the run start.
		Assert.True(Player.tf.position.z < -1800);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RegenPriceDoublesAfterEachRegenUpTo16Gems()
	{
		StartRun("Gems=100");
		Play.Wait(1);
		// The price doubles until it reaches 16. Gems go 100, 99, 97, 93, 85, 69, 53.
		foreach (int price in new[] { 1, 2, 4, 8, 16, 16 })
		{
			CrashToRegen();
			Assert.Equal("x" + price, Text(Regen + "TextGem"));
			int gems = PlayerData.totalGems;
			Play.Tap(Regen + "ButRegen");
			Assert.False(Player.dead);
			Assert.Equal(gems - price, Saved("Gems"));
			// 4.1 s waits out each revive's invincibility so the next crash is a death.
			Play.Wait(4.1f);
		}
		// The counter keeps doubling past the shown cap: 1 doubled six times is 64.
		Assert.Equal(64, Player.regenNum);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RegenWithTooFewGemsShowsTheNoticeAndTheCountdownEndsTheRun()
	{
		StartRun("Gems=0");
		Play.Wait(1);
		CrashToRegen();
		Play.Key(KeyCode.Space);
		// With 0 gems, Space shows the notice in place of the prompt and leaves the ship dead.
		Assert.NotNull(Go(Regen + "NotEnough"));
		Assert.Null(Go(Regen + "PressSpace"));
		Assert.True(Player.dead && IsOpen(Menus.regenMenu));
		Play.Wait(4.5f);
		Assert.True(IsOpen(Menus.gameOver));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpaceInTheFadeAfterTheCountdownIsTooLateToRevive()
	{
		StartRun("Gems=5");
		Play.Wait(1);
		CrashToRegen();
		// 3.1 s is past the 3 s bar, so Space lands in the fade.
		Play.Wait(3.1f);
		Play.Key(KeyCode.Space);
		Play.Wait(2.5f);
		Assert.True(Player.dead && IsOpen(Menus.gameOver));
		Assert.Equal(5, Saved("Gems"));
		Assert.Empty(Host.Errors);
	}

	// Dies and lets the regen countdown run out: 2 s, the 3 s bar, the fade and the board's intro.
	static void DieToGameOver()
	{
		Crash();
		// 7.5 s covers the 2 s delay, the 3 s bar, the fade and the board's intro.
		Play.Wait(7.5f);
	}

	[Fact]
	public void J15_GameOverShowsTheRunAndTotalsAndItsButtonsLeadOn()
	{
		// A low topscore lets the run beat it, so the best-score plate shows this run's score.
		StartRun("Coins=100 Gems=2 topscore=5");
		Play.Wait(4);
		DieToGameOver();
		Assert.True(IsOpen(Menus.gameOver));
		Assert.True(Coins.coins > 0 && HUD.score > 5);
		Assert.Equal(HUD.score + "", Text(Board + "Plate_Score/Field"));
		Assert.Equal(HUD.score + "", Text(Board + "Plate_bScore/Field"));
		Assert.Equal((int)HUD.score, Saved("topscore"));
		Assert.Equal(HUD.distance + "", Text(Board + "Plate_Dist/Field"));
		Assert.Equal(Coins.coins + "", Text(Board + "Plate_Coins/Field"));
		Assert.Equal(100 + Coins.coins + "", Text(Board + "Plate_Totals/text_coins"));
		Assert.Equal(PlayerData.totalGems + "", Text(Board + "Plate_Totals/text_gems"));

		Play.Tap(Board + "Buttons/ButPlay");
		Play.Wait(3);
		Assert.False(IsOpen(Menus.gameOver) || IsOpen(Menus.mainMenu));
		// Play from the board starts a new run at once, back near the start of the course.
		Assert.True(Director.playerScript.enabled && Player.tf.position.z < 150);

		DieToGameOver();
		// The shop opens over the board, and its Back returns to the board, not to the title.
		Play.Tap(Board + "Buttons/ButShop/ButShop");
		Assert.True(IsOpen(Menus.upgrades));
		Assert.False(IsOpen(Menus.gameOver));
		Play.Tap(Side + "ButBack");
		Assert.True(IsOpen(Menus.gameOver));
		Play.Tap(Board + "Buttons/ButBack/ButBack");
		Play.Wait(3);
		Assert.True(IsOpen(Menus.mainMenu));
		Assert.False(IsOpen(Menus.gameOver));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BestScoreIsNeverLowered()
	{
		StartRun("topscore=99999");
		DieToGameOver();
		Assert.Equal("99999", Text(Board + "Plate_bScore/Field"));
		Assert.Equal(99999, Saved("topscore"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J16_ShopSellsPowerUpsWeaponsAndUpgradesAndOpensTheStore()
	{
		// Coins go 13000, then 11500 after power-up 2 (1500), then 8500 after weapon 3 (3000),
		// then 750 after five Power levels (250+500+1000+2000+4000), which is what the store
		// shows.
		Boot("Coins=13000");
		Play.Tap("Menu_Main/Buttons/ButMenu");
		Assert.True(IsOpen(Menus.upgrades));
		Assert.False(IsOpen(Menus.mainMenu));
		Assert.Equal("13000", Text(Side + "text_coinsug"));
		Play.Tap(Pages + "Page_PowerUps/Buy2/ButBuy");
		Assert.Equal(11500, Saved("Coins"));
		Assert.Equal("11500", Text(Side + "text_coinsug"));
		Assert.Equal(1, Saved("HasPup2"));
		Assert.Equal(2, Saved("CurPup"));
		// Buying an item also selects it and removes its Buy button.
		Assert.Null(Go(Pages + "Page_PowerUps/Buy2"));

		Play.Tap(Side + "ButSide2");
		Assert.Null(Go(Pages + "Page_PowerUps"));
		Play.Tap(Pages + "Page_Weapons/Buy3/ButBuy");
		Assert.Equal(8500, Saved("Coins"));
		Assert.Equal(1, Saved("HasWeapon3"));
		Assert.Equal(3, Saved("CurWeapon"));

		Play.Tap(Side + "ButSide3");
		// The price starts at 250 and doubles with each level.
		for (int level = 1, price = 250; level <= 5; level++, price *= 2)
		{
			int coins = Saved("Coins");
			Play.Tap(Pages + "Page_Upgrades/Slot1/ButPlus");
			Assert.Equal(level, Saved("UP Power"));
			Assert.Equal(coins - price, Saved("Coins"));
		}
		Assert.Equal(PlayerData.upPowerArray[5], PlayerData.powerAmt);
		// At level 5 the plus button is gone, so the stat is at its top level.
		Assert.Null(Go(Pages + "Page_Upgrades/Slot1/ButPlus"));

		Play.Tap(Side + "ButSide4");
		// A short wait lets the store fill its labels.
		Play.Wait(0.1f);
		Assert.Equal("750", Text("storeobject/yourcoins"));
		Assert.NotNull(Go("storeobject/removeads"));
		Play.Tap(Side + "ButBack");
		Assert.False(IsOpen(Menus.upgrades));
		Assert.True(IsOpen(Menus.mainMenu));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PurchaseWithTooFewCoinsChangesNothing()
	{
		Boot("Coins=200");
		// 200 coins is below the 250 the first Power level costs and the 1500 for power-up 2, so
		// every purchase is refused.
		Shop(2, 2, 1);
		// Nor do the keys 8, 9 and 0, which only development builds read.
		foreach (var key in new[] { KeyCode.Alpha8, KeyCode.Alpha9, KeyCode.Alpha0 }) Play.Key(key);
		Assert.Equal(0, PlayerData.totalGems);
		Assert.Equal(200, PlayerData.totalCoins);
		Assert.Equal(200, Saved("Coins"));
		Assert.Equal(0, Saved("HasPup2") + Saved("HasWeapon2") + Saved("UP Power"));
		Assert.Equal(1, PlayerData.curPup);
		Assert.Equal(1, PlayerData.curWeapon);
		Assert.NotNull(Go(Pages + "Page_Upgrades/Slot1/ButPlus"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J17_PauseQuitAndMuteInARun()
	{
		StartRun();
		Play.Wait(1);
		Play.Key(KeyCode.P);
		// P stops time and silences the audio listener.
		Assert.True(Director.paused && Go("Options/PauseScreen") != null);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		float z = Player.tf.position.z;
		Play.Wait(1);
		// With timeScale at 0, a second of frames leaves the ship where it was.
		Assert.Equal(z, Player.tf.position.z);
		Play.Tap("Options/ButPause");
		Assert.False(Director.paused || Go("Options/PauseScreen") != null);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Play.Wait(0.5f);
		Assert.True(Player.tf.position.z > z);

		// Escape opens the quit screen and also stops time; No restores both time and volume.
		Play.Key(KeyCode.Escape);
		Assert.NotNull(Go("Options/QuitScreen"));
		Assert.Equal(0, Time.timeScale);
		Play.Tap("Options/QuitScreen/ButNo");
		Assert.Null(Go("Options/QuitScreen"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);

		// Mute is a toggle on the listener's volume.
		Play.Tap("Options/ButMute");
		Assert.True(Audio.muted);
		Assert.Equal(0, AudioListener.volume);
		Play.Tap("Options/ButMute");
		Assert.False(Audio.muted);
		Assert.Equal(1, AudioListener.volume);

		Play.Tap("Options/ButQuit");
		Play.Tap("Options/QuitScreen/ButYes");
		Play.Wait(3);
		Assert.True(IsOpen(Menus.mainMenu));
		Assert.False(Director.playerScript.enabled);
		// Quitting to the title leaves time running again.
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseHoldsTimeAndCoroutinesAndMuteOutlastsIt()
	{
		StartRun("Gems=1");
		Play.Wait(1);
		CrashToRegen();
		Play.Key(KeyCode.Space);
		Play.Tap("Options/ButMute");
		Play.Key(KeyCode.P);
		float time = Time.time;
		// With time stopped, the 5 s paused do not count toward the revive's 4 s invincibility.
		Play.Wait(5);
		Assert.Equal(time, Time.time);
		Assert.True(Player.invinc);
		Play.Key(KeyCode.P);
		Assert.False(Director.paused);
		// A mute set before the pause survives unpausing.
		Assert.Equal(0, AudioListener.volume);
		Play.Wait(4);
		Assert.False(Player.invinc);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J19_ProgressSurvivesARestart()
	{
		Boot("Coins=5000 Gems=3 TutPlayed=1");
		// 5000 coins less the three purchases leaves the 250 checked after the restart.
		Shop(3, 2, 4);

		// Calls Play.Boot directly so the prefs file the shop wrote is read back unchanged.
		Play.Boot(prefs);
		Play.Wait(3);
		Assert.Equal(250, PlayerData.totalCoins);
		Assert.Equal(3, PlayerData.totalGems);
		Assert.True(PlayerData.tutPlayed && !Director.inTut);
		// The arrays are indexed by item number: item 1 is owned without a purchase, and the
		// bought item's slot is set.
		Assert.Equal(new[] { 0, 1, 0, 1, 0 }, PlayerData.hasPup);
		Assert.Equal(new[] { 0, 1, 1, 0, 0 }, PlayerData.hasWeapon);
		Assert.Equal(3, PlayerData.curPup);
		Assert.Equal(2, PlayerData.curWeapon);
		// Upgrade slot 4 raises upAccel.
		Assert.Equal(1, PlayerData.upAccel);
		Play.Tap("Menu_Main/Buttons/ButMenu");
		Assert.Null(Go(Pages + "Page_PowerUps/Buy3"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SavedUpgradeLevelsSelectTheirTableRows()
	{
		Boot("UP Accel=2 UP Power=3 UP Ammo=1 UP Burn=5");
		// Each saved level picks its table row: UP Accel=2 gives 76.5, which is copied into the
		// ship's top speed.
		Assert.Equal(76.5f, PlayerData.accelAmt, 3);
		Assert.Equal(76.5f, Player.topSpeed, 3);
		Assert.Equal(65f, PlayerData.powerAmt, 3);
		Assert.Equal(55f, PlayerData.fuelAmt, 3);
		Assert.Equal(0.125f, PlayerData.burnAmt, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J20_PaidCoinsReachTheLabelsAndTheSavedTotal()
	{
		// adsremoved=1 removes the remove-ads offer from the store.
		Boot("Coins=3000 adsremoved=1");
		Play.Tap("Menu_Main/Buttons/ButMenu");
		Play.Tap(Side + "ButSide4");
		Play.Wait(0.1f);
		Assert.Null(Go("storeobject/removeads"));
		Assert.Equal("3000", Text("storeobject/yourcoins"));
		Play.Tap(Side + "ButSide1");
		Play.Tap(Pages + "Page_PowerUps/Buy2/ButBuy");
		Play.Tap(Side + "ButSide4");
		Play.Wait(0.1f);
		// 3000 less the 1500 for power-up 2.
		Assert.Equal("1500", Text("storeobject/yourcoins"));
		// The billing service's callback after a paid purchase (its stand-in never pays).
		Get<processpayment>("storeobject").addcoins(500);
		// 1500 plus 500 shows on both labels and is saved at once.
		Assert.Equal("2000", Text("storeobject/yourcoins"));
		Assert.Equal("2000", Text(Side + "text_coinsug"));
		Assert.Equal(2000, Saved("Coins"));
		// PlayerData's total catches up only after a frame.
		Play.Wait(0.1f);
		Assert.Equal(2000, PlayerData.totalCoins);
		Assert.Empty(Host.Errors);
	}
}
