// The project's scenes, built in code as the Unity editor's scene files would hold them: every
// object the scripts find by name, path or tag, with the components and inspector values they
// read but never set. There is no art: renderers carry blank materials and textures.
using System;
using UnityEngine;

/// <summary>
/// Each scene builder creates its objects in order through the Go, Shown and Add helpers, and
/// Game's helpers run in a fixed order because later steps read what earlier ones made. Examples
/// are guiCam and cameraPro from Cameras, HL_Main for the play button, and the player transform for
/// the camera and Watcher.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set only in Cameras and read by Gui. Any GUI_3D added before Cameras runs would get whatever
	/// an earlier build left here, which is null on the first build.
	/// </summary>
	static Camera guiCam;
	/// <summary>
	/// Root holding CameraGame and MainCamera. Player later adds Camera2D to it, so Cameras must
	/// run before Player.
	/// </summary>
	static GameObject cameraPro;

	// The project's layers; the scripts also use 12, 13, 19 and 20 by number.
	static readonly string[] layers = {
		"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		"Player", "Bullet", "IgnoreBullet", "TutTrigger", "Ceiling", "Floor", "PlayerCollision", "Core",
		"CoreNuts", "TakeDamage", "IgnoreAll", "Button", "CoreFloor", "TurretBullet", "Turret" };

	/// <summary>
	/// Layers are set before any scene is registered or loaded, because every Layer call below
	/// looks them up by name. Play.Boot calls this before its first Host.LoadScene, and the scene
	/// names given here are the ones LoadScene accepts.
	/// </summary>
	public static void Register()
	{
		Host.SetLayers(layers);
		Host.RegisterScene("Scene_Preload", Preload);
		Host.RegisterScene("Scene_Disclaimer", Disclaimer);
		Host.RegisterScene("Scene_Game", Game);
		Host.RegisterScene("inapp", Store);
	}

	/// <summary>
	/// In the layers array, "Button" sits at index 19 and "TakeDamage" at 17.
	/// </summary>
	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent. For
	/// example, CoinTarget sits 2 up and 5 along z from CameraGame; with no parent they are world
	/// coordinates.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Shown objects are the ones with a Renderer that scripts can enable or hide. The up_notch
	/// objects in Page are created with it disabled.
	/// </summary>
	static GameObject Shown(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = Go(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	static TextMesh Text(string name, GameObject parent) { return Add<TextMesh>(Go(name, parent)); }
	/// <summary>
	/// Each menu gets its own child named MenuCamera, which the callers assign to the menu script's
	/// menuCamera.
	/// </summary>
	static Camera MenuCam(GameObject menu) { return Add<Camera>(Go("MenuCamera", menu)); }

	/// <summary>
	/// Returns the object so it can be nested in a call, as for EnemyShip's ExpLight, which gets
	/// its Light while inactive.
	/// </summary>
	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// Uses guiCam, so it only gives a working anchor once Cameras has run in the same build.
	/// </summary>
	static void Gui(GameObject go, X x, Y y)
	{
		var gui = Add<GUI_3D>(go);
		gui.cameraGUI = guiCam;
		gui.posX = x;
		gui.posY = y;
	}

	/// <summary>
	/// The Button layer and the BoxCollider make the object a target on the same layer SwipeControl
	/// is told to use. The menu, func, param and goFunc values are stored on ButtonMouse unchanged,
	/// and -999999 is what a button given no param carries.
	/// </summary>
	static ButtonMouse Button(string name, GameObject parent, GameObject menu, string func, int param = -999999, GameObject goFunc = null)
	{
		var go = Shown(name, parent);
		go.layer = Layer("Button");
		Add<BoxCollider>(go);
		var b = Add<ButtonMouse>(go);
		b.menu = menu;
		b.func = func;
		b.param = param;
		b.goFunc = goFunc;
		return b;
	}

	static void Preload()
	{
		// The preload scene holds only a camera carrying the Preload script.
		var cam = Go("CameraPreload");
		Add<Camera>(cam);
		Add<Preload>(cam);
	}

	static void Disclaimer()
	{
		// On the touch platform this is the first scene; LoadScreen is a shown child of the same
		// object.
		var d = Go("Disclaimer");
		Add<Camera>(d);
		Add<Disclaimer>(d);
		Shown("LoadScreen", d);
	}

	// The in-app store is the billing service's own screen: a stand-in that shows the coins and
	// never reports a purchase.
	static void Store()
	{
		var store = Go("storeobject");
		Add<processpayment>(store);
		var coins = Go("yourcoins", store);
		Add<TextMesh>(coins);
		Add<showcoins>(coins);
		Shown("removeads", store);
	}

	static void Game()
	{
		// CameraFade before Director: its Start sets the fade colours that Director.Start's
		// ShowBlack needs to cover the setup.
		var fade = Go("CameraFade");
		Add<Camera>(fade);
		Add<CameraFade>(fade);
		Add<AniColor>(fade);
		foreach (var name in new[] { "LoadScreen", "FaderTrans", "FaderAdd", "FaderVin" }) Shown(name, fade);
		// Director next: its Awake sets up what HUD and MenuMain read.
		var director = Go("Director");
		Add<Director>(director);
		Add<OS>(director);
		Shown("BlackMat", director);
		Add<Managers>(Go("Managers"));
		var tutorial = Go("CameraTutorial");
		Add<Camera>(tutorial);
		Add<CameraTutorial>(tutorial);
		Shown("TutSteer", tutorial);
		Shown("TutShoot", tutorial);
		Shown("TutPower", tutorial);

		// Cameras comes first so Gui and Camera2D have guiCam and cameraPro. Hud and Menus follow
		// for their Gui anchors, and Player's result goes to Cave for the Watcher prop.
		Cameras();
		var player = Player();
		Effects();
		Hud();
		Menus();
		Cave(player);
		Core();
		Pools();
		var weapons = Go("Weapons");
		Add<WeaponSingle>(weapons);
		Add<WeaponBurst>(weapons);
		Add<WeaponFull>(weapons);
		// hitThisLayer is a bitmask. With TakeDamage at index 17 it is 1 << 17 = 131072, the layer
		// Damage puts every damageable collider on.
		Add<WeaponLaser>(weapons).hitThisLayer = 1 << Layer("TakeDamage");
		Wormhole();
	}

	static void Cameras()
	{
		guiCam = Add<Camera>(Go("CameraGUI"));
		// Tagged so scripts can find the GUI camera by tag rather than by name.
		guiCam.tag = "GUICamera";
		// A root at world position (10, 4.76, 25); CameraGame, CoinTarget and SunCam below it take
		// their places from it.
		cameraPro = Go("CameraPro", null, 10, 4.76f, 25);
		var game = Go("CameraGame", cameraPro);
		Add<Camera>(game).fieldOfView = Camera2D.defFOV;
		Add<CameraShake>(game);
		Add<Cameras>(game);
		Go("CoinTarget", game, 0, 2, 5);
		// BoostVin sits 1 unit along z from the game camera, with BoostVin2 nested inside it.
		Shown("BoostVin2", Shown("BoostVin", game, 0, 0, 1));
		var sun = Shown("SunCam", game, 0, 4, 10);
		Add<SunCam>(sun);
		Add<Flicker>(sun);
		Add<Camera>(Go("MainCamera", cameraPro));
		var w3 = Go("W3_Camera");
		Add<Camera>(w3);
		w3.tag = "W3Cam";
		Shown("W3_Bg");
	}

	static GameObject Player()
	{
		// The player root starts at (0, 4, -30) on the Player layer, with physics on the root
		// itself.
		var player = Go("Player", null, 0, 4, -30);
		player.layer = Layer("Player");
		Add<Rigidbody>(player);
		Add<BoxCollider>(player);
		// The Player script starts disabled, which Play.Show reports as "waiting" unless the
		// player is dead or the game is paused.
		Add<Player>(player).enabled = false;
		var ship = Shown("Ship", player);
		Shown("PlayerInvinc", ship);
		Shown("Thruster", Go("ThrustPar", ship));
		Add<ShootFlash>(Shown("ShootFlash", ship, 0, 0, 1.5f));
		Add<SpriteSheetEcho>(Shown("PlayerShield", ship));
		Shown("PlayerShadow", Go("PlayerShadow", player));
		Add<ParticleSystem>(Go("PlayerDebris", player));
		// The magnet animation is told not to play when it starts.
		Add<SpriteSheetEcho>(Shown("Ani", Go("Pup_Magnet", player))).playRightAway = false;
		Shown("BulletLaser");
		// Camera2D goes on cameraPro, not on the player, and both follows and rotates to the
		// player's transform.
		var cam = Add<Camera2D>(cameraPro);
		cam.target = player.transform;
		cam.rotTarg = player.transform;
		var siren = Go("SirenLight", null, 0, 8, 12);
		Add<SirenLight>(siren);
		Add<Light>(Go("Light", siren));
		Add<FireBall>(Shown("FireBall", null, 2, 4, 0));
		return player;
	}

	static void Effects()
	{
		var lights = Go("EchoLights");
		Add<EchoLights>(lights);
		Add<Light>(Go("MainDir", lights));
		Add<Light>(Go("MainPoint", lights));
		Go("EchoPlayerExplosion", lights);
		var shootLight = Go("EchoLightShoot", lights);
		Add<Light>(shootLight);
		Add<ShootLight>(shootLight);

		var worlds = Go("Worlds");
		Add<Worlds>(worlds);
		// Only World1 gets start and end ambient and fog colours. The other worlds get just their
		// fog and ambient colour from World.
		var w1 = World<World1>(worlds, new Color(0.45f, 0.12f, 0.08f, 1), new Color(0.3f, 0.2f, 0.2f, 1));
		w1.ambStart = new Color(0.3f, 0.2f, 0.2f, 1);
		w1.ambEnd = new Color(0.4f, 0.25f, 0.2f, 1);
		w1.fogStart = new Color(0.45f, 0.12f, 0.08f, 1);
		w1.fogEnd = new Color(0.6f, 0.2f, 0.1f, 1);
		World<World2>(worlds, new Color(0.2f, 0.35f, 0.5f, 1), new Color(0.25f, 0.3f, 0.4f, 1));
		World<World3>(worlds, new Color(0.8f, 0.65f, 0.45f, 1), new Color(0.5f, 0.45f, 0.4f, 1));
		World<World4>(worlds, new Color(0.7f, 0.6f, 0.5f, 1), new Color(0.45f, 0.4f, 0.35f, 1));
		World<World5>(worlds, new Color(0.3f, 0.5f, 0.1f, 1), new Color(0.2f, 0.3f, 0.1f, 1));
		foreach (var name in new[] { "LCBeam", "LCLaserMat", "LCStump" }) Shown(name, worlds);

		var pups = Go("PowerUps");
		Add<PowerUps>(pups);
		Add<PowerFill>(pups);
		Add<PowerFuel>(pups);
		Add<PowerMagnet>(pups);
		Add<PowerShield>(pups);
		Add<PowerBoost>(pups);

		// Each public field of Audio whose type is AudioClip gets its own AudioClip named after
		// the field, so no clip field is left null.
		var audio = Add<Audio>(Go("Audio"));
		foreach (var f in typeof(Audio).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, new AudioClip { name = f.Name });

		Add<FogPlate>(Shown("FogPlate"));
		// Matches the layer Button puts every button on.
		Add<SwipeControl>(Go("SwipeControl")).butLayer = "Button";
	}

	/// <summary>
	/// Every world script is added to the one Worlds object, so all five share a GameObject.
	/// </summary>
	static T World<T>(GameObject worlds, Color fog, Color amb) where T : World
	{
		var w = Add<T>(worlds);
		w.fogColor = fog;
		w.ambColor = amb;
		return w;
	}

	static void Hud()
	{
		// BarPower and BarFuel each hold a child named "Bar", so a path lookup such as Play's tap
		// or hit needs the parent to tell them apart.
		var hud = Go("HUD");
		Add<HUD>(hud);
		var power = Go("PowerBar", hud);
		Add<AniMove>(power);
		Gui(power, X.left, Y.bottom);
		var meters = Go("Meters", power);
		Shown("Bar", Go("BarPower", meters));
		Shown("Bar", Go("BarFuel", meters));
		var icons = Go("PowerUp", power);
		foreach (var name in new[] { "HUD_PUP_Fuel", "HUD_PUP_Magnet", "HUD_PUP_Shield", "HUD_PUP_Boost" }) Add<Spin>(Shown(name, icons));
		Shown("PowerButGlow", power);
		var stats = Go("StatsBar", hud);
		Add<AniMove>(stats);
		Gui(stats, X.left, Y.top);
		Text("TextCoins", stats);
		Text("TextScore", stats);
		Shown("Hud_Coin", stats);
	}

	static void Menus()
	{
		Add<Menus>(Go("Menus"));
		// These highlight roots must exist before the next lines, where ButPlay finds HL_Main by
		// name with GameObject.Find.
		foreach (var name in new[] { "HL_Back", "HL_Main", "HL_Options", "HL_Quit", "HL_Regen", "HL_Slot_Selected", "HLBuy" }) Shown(name);

		var main = Go("Menu_Main");
		Add<MenuMain>(main).menuCamera = MenuCam(main);
		var buttons = Go("Buttons", main, 0, -2, 0);
		Button("ButPlay", buttons, main, "PlayGame").hl = GameObject.Find("HL_Main").transform;
		Button("ButMenu", buttons, main, "ShowUpgrades");
		Add<AniMove>(Shown("TitleRazor", main, 0, 2, 0));
		Add<AniMove>(Shown("TitleRun", main, 0, 1, 0));

		var options = Go("Options");
		Add<Options>(options).menuCamera = MenuCam(options);
		Gui(options, X.right, Y.top);
		Button("ButMute", options, options, "MuteGame");
		Button("ButQuit", options, options, "QuitGame");
		Button("ButPause", options, options, "PauseGame");
		// The resume button inside PauseScreen calls the same PauseGame function as ButPause.
		Button("ButResume", Go("PauseScreen", options), options, "PauseGame");
		var quit = Go("QuitScreen", options);
		Button("ButYes", quit, options, "QuitYes");
		Button("ButNo", quit, options, "QuitNo");

		var regen = Go("MenuRegen");
		Add<MenuRegen>(regen).menuCamera = MenuCam(regen);
		var generator = Go("Regenerator", regen);
		Shown("PressSpace", generator);
		Shown("Bar", Go("BarTime", generator));
		Text("TextGem", generator);
		Shown("NotEnough", generator);
		Button("ButRegen", generator, regen, "Regenerate");

		var over = Go("Menu_GameOver");
		// MenuGameOver is one of the menus Play.Show lists, as Menus.gameOver, when it is active
		// and enabled.
		Add<MenuGameOver>(over).menuCamera = MenuCam(over);
		Shown("BG", over);
		var board = Go("ScoreBoard", over);
		var boardButtons = Go("Buttons", board);
		Button("ButPlay", boardButtons, over, "Replay");
		// ButBack and ButShop are holders anchored by Gui, each with a same-named button inside,
		// so the paths read ButBack/ButBack and ButShop/ButShop.
		var back = Go("ButBack", boardButtons);
		Gui(back, X.left, Y.bottom);
		Button("ButBack", back, over, "Back");
		var shop = Go("ButShop", boardButtons);
		Gui(shop, X.right, Y.bottom);
		Button("ButShop", shop, over, "OpenUpgrades");
		// Each of the three plates gets a TextMesh child named "Field".
		foreach (var name in new[] { "Plate_Score", "Plate_Dist", "Plate_Coins" }) Text("Field", Plate(name, board));
		var totals = Plate("Plate_Totals", board);
		Text("text_coins", totals);
		Text("text_gems", totals);
		// Plate_bScore is made with Go, not Plate, so it has no renderer and no AniMove.
		Text("Field", Go("Plate_bScore", board));

		Upgrades();

		var outrun = Go("MenuOutrun");
		Add<MenuOutrun>(outrun);
		Shown("Outrun", outrun, -0.5f, 1, 0);
		Text("TextOutrun", Shown("Bonus", outrun, 0.5f, 0, 0));
	}

	static GameObject Plate(string name, GameObject board)
	{
		var plate = Shown(name, board);
		Add<AniMove>(plate);
		return plate;
	}

	static void Upgrades()
	{
		var up = Go("MenuUpgrades");
		var menu = Add<MenuUpgrades>(up);
		menu.menuCamera = MenuCam(up);
		Gui(up, X.center, Y.center);
		var side = Go("SideMenu", up);
		var pages = Go("Menu_PowerUps", side);
		Shown("HL_Side", side);
		// Both arrays have five entries with index 0 left empty. Tabs and pages fill indexes 1 to
		// 4, matching the param each ButSide button carries.
		menu.menus = new GameObject[5];
		menu.button = new Transform[5];
		for (int i = 1; i <= 4; i++)
		{
			var tab = Button("ButSide" + i, side, up, "SwitchMenu", i);
			Text("text_side", tab.gameObject);
			menu.button[i] = tab.transform;
		}
		Text("text_coinsug", side);
		Text("text_gems", side);
		var back = Button("ButBack", side, up, "Close");
		Gui(back.gameObject, X.left, Y.bottom);
		// The category numbers passed are 1, 3 and 4; Page uses 4 to leave out icons and buy
		// slots.
		menu.menus[1] = Page("Page_PowerUps", pages, up, typeof(Upgrade_PowerUps), 1, "PUP Fuel", "PUP Magnet", "PUP Shield", "PUP Boost");
		menu.menus[2] = Page("Page_Weapons", pages, up, typeof(Upgrade_Weapons), 3, "Weapon Single", "Weapon Burst", "Weapon Full", "Weapon Laser");
		menu.menus[3] = Page("Page_Upgrades", pages, up, typeof(Upgrade), 4, "UP Power", "UP Ammo", "UP Burn", "UP Accel");
		// The coins page is a plain object with Upgrade_GetCoins and no slots.
		menu.menus[4] = Go("Page_GetCoins", pages);
		Add<Upgrade_GetCoins>(menu.menus[4]);
	}

	// One upgrade page: slots 1 to 4, each with its five-notch upgrade and, for items that are
	// bought, a price tag and buy button while not owned.
	static GameObject Page(string name, GameObject pages, GameObject menu, Type type, int cat, params string[] keys)
	{
		var page = Go(name, pages);
		// Each type passed must derive from Upgrade; plain Upgrade itself serves category 4.
		var upgrade = (Upgrade)page.AddComponent(type);
		upgrade.upgradeCat = cat;
		upgrade.showHL = cat != 4;
		upgrade.slot = new GameObject[5];
		upgrade.pup = new Transform[5];
		upgrade.bslot = new GameObject[5];
		// One price per index 0 to 4: slots 1 and 2 list 0, slot 3 lists 3000 and slot 4 lists
		// 6000.
		upgrade.price = new[] { 0, 0, 1500, 3000, 6000 };
		for (int i = 1; i <= 4; i++)
		{
			// x = i * 2 - 5 places slots 1 to 4 at -3, -1, 1 and 3, spaced 2 apart and centred on
			// the page.
			var slot = Go("Slot" + i, page, i * 2 - 5, 0, 0);
			var slotScript = Add<UpgradeSlot>(slot);
			slotScript.value = keys[i - 1];
			slotScript.description = keys[i - 1] + " ";
			// percents and cost each have six entries, indexes 0 to 5, one more than the five
			// notches.
			slotScript.percents = new[] { "+0%", "+10%", "+20%", "+30%", "+40%", "+50%" };
			slotScript.cost = new[] { 250, 500, 1000, 2000, 4000, 8000 };
			Shown("slot_coin", slot);
			Button("ButPlus", slot, menu, "AddUpgrade", goFunc: slot);
			for (int n = 1; n <= 5; n++) Shown("up_notch_" + n, slot).renderer.enabled = false;
			Text("text_percent", slot);
			Text("text_price", slot);
			upgrade.slot[i] = slot;
			// Category 4 stops here, so its pup and bslot entries stay null for every slot.
			if (cat == 4) continue;
			var icon = Button("Icon", slot, menu, "SetPowerUp", i, page);
			Add<Spin>(icon.gameObject).startDisabled = true;
			upgrade.pup[i] = icon.transform;
			// The buy object is a sibling of its slot at the same x, not a child of it.
			var buy = Go("Buy" + i, page, i * 2 - 5, 0, 0);
			Add<UpgradeSlotBuy>(buy).id = i;
			Text("text_percent", buy);
			Text("text_price", buy);
			Button("ButBuy", buy, menu, "BuyUpgrade", i, page);
			upgrade.bslot[i] = buy;
		}
		return page;
	}

	static void Cave(GameObject player)
	{
		Add<Caves>(Go("Caves"));
		Go("GeneratedCaves");
		Go("CaveShapes");
		var env = Go("Environment");
		foreach (var name in new[] { "CW1-1", "CW1-2", "CW2-1", "CW2-2", "CW3-1", "CW3-2" }) Shown(name, env);
		// Seven roots named CaveSection0 to CaveSection6, each with its own CaveSection.
		for (int i = 0; i < 7; i++) Add<CaveSection>(Go("CaveSection" + i));

		var intro = Go("CaveIntro");
		Add<CaveIntro>(intro);
		Add<Cave>(intro);
		var door = Go("DoorIntro", intro, 0, 4, 0);
		Add<DoorIntro>(door);
		Add<AniMove>(Shown("Top", door));
		Add<AniMove>(Shown("Bottom", door));
		Coins(intro, 60, coinY.center, true);
		var props = Go("Props", intro, 12, 0, 100);
		Add<SpinSet>(Shown("Fan", props));
		Add<SpriteSheet>(Shown("Sign", props)).frames = 16;
		Add<PulseGlow>(Shown("Glow", props));
		Add<AniOffset>(Shown("Lava", props));
		Add<Billboard>(Shown("Flare", props));
		Add<LookAtCamera>(Shown("Beacon", props));
		// Points at the player root built in Player, which is why that object is passed in.
		Add<SmoothLookAt>(Shown("Watcher", props)).target = player.transform;
		Add<SpriteSheetEcho>(Shown("Steam", props));

		// Tutorial pieces Cave0..Cave7 in World0; each later world has more pieces than the
		// sections draw from it.
		var sections = Go("Sections");
		for (int world = 0; world <= 3; world++)
		{
			var group = Go("World" + world, sections);
			// World0 gets 8 pieces, Cave0 to Cave7. Worlds 1 to 3 get 16 each, named like
			// W2_Cave15, which makes 56 pieces in all.
			for (int i = 0; i < (world == 0 ? 8 : 16); i++) Piece((world == 0 ? "Cave" : "W" + world + "_Cave") + i, group, i);
		}
	}

	/// <summary>
	/// What a piece holds depends only on i. For i = 5, i % 3 = 2 gives no power-up or gem, i % 2 =
	/// 1 puts the full coin string at the top, and i % 8 = 5 adds a laser at z 110 and a vortex at
	/// 180. For i = 9 there is a power-up at 70 and a turret at 120.
	/// </summary>
	static void Piece(string name, GameObject group, int i)
	{
		var cave = Go(name, group);
		Add<Cave>(cave);
		Coins(cave, 20, coinY.random, false);
		Coins(cave, 100, i % 2 == 0 ? coinY.center : coinY.top, true);
		if (i % 3 == 0) PowerUp(cave, 70);
		if (i % 3 == 1) Gem(cave, 150);
		switch (i % 8)
		{
			case 0: Mine(cave, 60); break;
			case 1: Turret(cave, 120); break;
			case 2: EnemyShip(cave, 140); break;
			case 3: Stump(cave, 80); break;
			case 4: DoorOC(cave, 110); break;
			case 5: Laser(cave, 110); Vortex(cave, 180); break;
			case 6: Door(cave, 110); break;
			case 7: Beam(cave, 110); break;
		}
	}

	static void Coins(GameObject parent, float z, coinY y, bool full)
	{
		// The string is stretched 20 times along z, with a plain String child.
		var go = Go("CoinString", parent, 0, 0, z);
		go.transform.localScale = new Vector3(1, 1, 20);
		Go("String", go);
		var coins = Add<CoinString>(go);
		coins.coinPosY = y;
		coins.fullString = full;
	}

	static void PowerUp(GameObject cave, float z)
	{
		var p = Shown("PowerUp", cave, 0, 4, z);
		var pup = Add<PowerUp>(p);
		pup.pupPosY = pupY.center;
		pup.alwaysActive = true;
		Add<Light>(Go("PowerUpLight", p));
		foreach (var name in new[] { "pup_fill", "pup_fuel", "pup_magnet", "pup_shield", "pup_boost" }) Shown(name, p);
	}

	static void Gem(GameObject cave, float z)
	{
		var g = Shown("Gem", cave, 0, 4, z);
		var gem = Add<Gem>(g);
		gem.gemPosY = gemY.center;
		gem.alwaysActive = true;
		Add<Light>(Go("GemLight", g));
	}

	static TakeDamage Damage(GameObject target, GameObject onDeath, string func)
	{
		target.layer = Layer("TakeDamage");
		Add<BoxCollider>(target);
		var td = Add<TakeDamage>(target);
		td.onDeathRunObject = onDeath;
		td.onDeathFunc = func;
		return td;
	}

	static void Mine(GameObject cave, float z)
	{
		var mine = Go("Mine", cave, 0, 4, z);
		var obs = Add<Obstacle>(mine);
		obs.mid = true;
		obs.afterSet = "AfterPosSet";
		Add<Mine>(mine);
		Damage(Go("Col_Mine", mine), mine, "BlowUp");
		Shown("MineModel", mine);
		Add<Light>(Go("MineLight", mine));
		Add<ParticleSystem>(Go("Exp", mine));
	}

	static void Turret(GameObject cave, float z)
	{
		var turret = Go("Turret", cave, 0, 0, z);
		Add<Obstacle>(turret).bot = true;
		Add<Turret>(turret);
		Add<ParticleSystem>(Go("Exp", turret));
		Damage(Go("TurretCol", turret), turret, "Die");
		var light = Go("TurretLight", turret);
		Add<Light>(light);
		Add<ShootLight>(light);
		// Each turret part gets a kinematic rigidbody, so physics does not move it.
		foreach (var name in new[] { "turTop", "turLeft", "turRight" }) Add<Rigidbody>(Shown(name, turret)).isKinematic = true;
	}

	static void EnemyShip(GameObject cave, float z)
	{
		var ship = Go("EnemyShip", cave, 0, 4, z);
		Damage(ship, null, "Die");
		Add<EnemyShip>(ship);
		Shown("ship_enemy", ship);
		Add<Light>(Hidden(Go("ExpLight", ship)));
		Add<ParticleSystem>(Go("Exp", ship));
	}

	static void Stump(GameObject cave, float z)
	{
		// The stump sits at y 8 with a trigger collider and its own rigidbody, unlike the door
		// parts, which are kinematic.
		var stump = Go("Stump_W2", cave, 0, 8, z);
		var obs = Add<Obstacle>(stump);
		obs.top = true;
		obs.afterSet = "SwitchLayer";
		Add<Rigidbody>(stump);
		Add<BoxCollider>(stump).isTrigger = true;
		Add<Stump_W2>(stump);
		var body = Shown("Stump", stump);
		Add<Light>(Go("StumpLight", body));
		Add<Strobe>(Shown("Warning", body));
	}

	static void DoorOC(GameObject cave, float z)
	{
		var door = Shown("W1_Door_OC", cave, 0, 4, z);
		Add<W1_Door_OC>(door);
		foreach (var name in new[] { "Top", "Bottom" })
		{
			var part = Shown(name, door);
			Add<BoxCollider>(part);
			Add<Rigidbody>(part).isKinematic = true;
		}
	}

	static void Laser(GameObject cave, float z)
	{
		var column = Go("LaserColumn", cave, 0, 0, z);
		Add<LaserColumn>(column);
		foreach (var name in new[] { "LCLaser", "LCBeamTop", "LCBeamBot" }) Shown(name, column);
	}

	static void Door(GameObject cave, float z)
	{
		var door = Go("Door_W1", cave, 0, 4, z);
		Add<Door_W1>(door);
		foreach (var name in new[] { "Top", "Bottom" }) Add<BoxCollider>(Shown(name, door));
	}

	static void Beam(GameObject cave, float z)
	{
		var beam = Shown("Beam_W4", cave, 0, 8, z);
		var obs = Add<Obstacle>(beam);
		obs.top = true;
		obs.afterSet = "BeamSet";
		Add<Beam_W4>(beam);
		// Rock is a sibling of the beam in the cave, 30 units further along z, not a child of it.
		var rock = Shown("Rock", cave, 0, 0, z + 30);
		Add<Obstacle>(rock).bot = true;
		Add<RotateAfterSet>(rock).newRot = new Vector3(0, 45, 0);
	}

	static void Vortex(GameObject cave, float z)
	{
		var vortex = Shown("Vortex", cave, 0, 4, z);
		Add<BoxCollider>(vortex).isTrigger = true;
		Add<Vortex>(vortex);
	}

	static void Core()
	{
		var core = Go("CoreCave");
		Add<CoreCave>(core).coreAmb = new Color(0.3f, 0.4f, 0.5f, 1);
		Add<ParticleSystem>(Go("Exp", core));
		var spinners = Go("Core", core);
		Add<Core>(spinners);
		var beams = Go("CoreBeam", spinners);
		Shown("BeamFlash", beams);
		for (int i = 1; i <= 3; i++)
		{
			var b = Go("CoreBeam" + i, beams);
			Add<CoreBeam>(b);
			Shown("CoreBeamCenter", b);
			foreach (var cap in new[] { "CapTop", "CapBot" })
			{
				var c = Shown(cap, b);
				Add<Rigidbody>(c);
				Add<Spin>(c);
			}
			// The damageable piece is each CoreBeam's Beam child, but both its death and damage
			// calls name the CoreBeam object b, marked as a core beam.
			var td = Damage(Shown("Beam", b), b, "BlowUp");
			td.isCoreBeam = true;
			td.onDamageObject = b;
			td.onDamageFunc = "Damage";
		}
		foreach (var name in new[] { "SpinnerTop", "SpinnerBot" })
		{
			// SpinnerTop sits at y 9 and SpinnerBot at 0, each holding two lights.
			var s = Go(name, spinners, 0, name == "SpinnerTop" ? 9 : 0, 0);
			Add<Light>(Go("l1", s));
			Add<Light>(Go("l2", s));
		}
		Add<ParticleSystem>(Go("CoreDebris", spinners));
		Shown("CoreEnergy", core);
		Add<BoxCollider>(Go("CoreEnergyCol", core));
		Shown("CoreBeamMat", core);
		Shown("CoreEnergyMat", core);
		var siren = Go("CoreSiren", core, 7, 8, 13);
		// The light is on the inner of two nested objects both named siren_light.
		Add<Light>(Go("siren_light", Go("siren_light", siren)));
		Add<CoreSirenLight>(Shown("SirenSpinner", siren));
	}

	static void Pools()
	{
		// The coin pool root sits at y -100 with 80 coins. Its template is the Coin object made
		// here as a root with a Shine child.
		var pool = Add<ObjectPool>(Go("PoolCoins", null, 0, -100, 0));
		pool.total = 80;
		pool.@object = Shown("Coin");
		Add<Coin>(pool.@object);
		Shown("Shine", pool.@object);
		// Bullet pool sizes are 30 full, 10 single and 10 turret bullets.
		Bullets("PoolBulletFull", typeof(BulletFull), 30);
		Bullets("PoolBulletSingle", typeof(BulletSingle), 10);
		Bullets("PoolBulletTurret", typeof(BulletTurret), 10);
	}

	static void Bullets(string poolName, Type type, int total)
	{
		var pool = Add<BulletPool>(Go(poolName));
		pool.total = total;
		pool.bullet = Shown(type.Name);
		// Turret bullets go on TurretBullet and the player's bullets on Bullet, so the two kinds
		// can be told apart by layer.
		pool.bullet.layer = Layer(type == typeof(BulletTurret) ? "TurretBullet" : "Bullet");
		Add<Rigidbody>(pool.bullet);
		Add<BoxCollider>(pool.bullet).isTrigger = true;
		// type must derive from Bullet; both sound fields get separate AudioSources on the same
		// bullet object.
		var bullet = (Bullet)pool.bullet.AddComponent(type);
		bullet.sfx_hit = Add<AudioSource>(pool.bullet);
		bullet.sfx_hit_damage = Add<AudioSource>(pool.bullet);
	}

	static void Wormhole()
	{
		// The wormhole sits at x -3000, with full coin strings at local z 40 and 120 in Coins1 and
		// at 260 and 400 in Coins2.
		var worm = Go("Wormhole", null, -3000, 0, 0);
		Add<Wormhole>(worm);
		var first = Go("Coins1", worm);
		Coins(first, 40, coinY.center, true);
		Coins(first, 120, coinY.top, true);
		var second = Go("Coins2", worm);
		Coins(second, 260, coinY.center, true);
		Coins(second, 400, coinY.bottom, true);
	}
}
