// Play in a run: coins, gems and pick-ups, the power meter, shooting, damage and hazards.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static void FlyTo(float z) { Assert.True(Until(() => Player.tf.position.z >= z), "ship reached z " + z); }
	static Transform FuelBar { get { return Go("HUD/PowerBar/Meters/BarFuel/Bar").transform; } }
	static bool Flash { get { return Child("CameraFade/FaderVin").activeInHierarchy; } }
	static BulletPool Bullets(string pool) { return Get<BulletPool>(pool); }
	static int Fired(string pool) { return Bullets(pool).bulletScript.Count(b => b.inUse); }
	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	// One press of X with the single shot: the bullet it fires.
	static Bullet Shoot()
	{
		var before = Bullets("PoolBulletSingle").bulletScript.Where(b => b.inUse).ToList();
		Play.Key(KeyCode.X);
		return Bullets("PoolBulletSingle").bulletScript.Single(b => b.inUse && !before.Contains(b));
	}
	// Physics reports that a fresh shot hit the target.
	static void ShootAt(GameObject target)
	{
		Host.Hit(Shoot().go, target);
		Host.Frame(Play.Dt);
	}
	// The damage taker sending its death message here (colliders have left their caves).
	static TakeDamage DamageOf(GameObject go)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(TakeDamage)).Cast<TakeDamage>().Single(t => t.onDeathRunObject == go);
	}

	// The first pick-up of section 1, not yet laid out; its kind is rolled at random unless the
	// inspector's type is set, so it is set here as a scene would (0 fill, 1 fuel, 2 magnet).
	static PowerUp FirstPickUp(int type)
	{
		var pup = Caves.caveSectionScripts[1].caveScripts.Skip(1).SelectMany(c => c.pups).First();
		pup.type = type;
		return pup;
	}

	// Fills the power meter by play: the top power upgrade saved, the coins on the way and
	// section 1's pick-ups set to fill (see FirstPickUp).
	void RunToFullMeter(bool mobile, string saved)
	{
		StartRun(saved + " UP Power=5", mobile);
		foreach (var pup in Caves.caveSectionScripts[1].caveScripts.Skip(1).SelectMany(c => c.pups)) pup.type = 0;
		Assert.True(Until(() => HUD.full));
	}

	[Fact]
	public void J5_CollectingCoinsAddsToRunHudAndMeters()
	{
		StartRun();
		var pool = Get<ObjectPool>("PoolCoins");
		var intro = pool.scripts.Where(c => c.inUse).ToList();
		Assert.Equal(9, intro.Count);
		Assert.All(intro, c => Assert.Equal(Player.tf.position.y, c.tf.position.y));
		FlyTo(80);
		Assert.Equal(9, Coins.coins);
		Assert.Equal("9", Text("HUD/StatsBar/TextCoins"));
		Assert.Equal(9 * PlayerData.powerAmt / 10000, HUD.powerBar.localScale.x, 4);
		Assert.Equal(9 * PlayerData.fuelAmt / 10000, FuelBar.localScale.x, 4);
		Assert.False(HUD.noFuel);
		FlyTo(100);
		Assert.All(intro, c => { Assert.False(c.inUse || c.enabled); Assert.Equal(pool.transform.position, c.tf.position); });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J6_GemAndPickUpAreCollectedOnceWithAFlash()
	{
		StartRun();
		var gem = Caves.caveSectionScripts[1].caves.Select(c => c.transform.Find("Gem")).First(g => g != null).GetComponent<Gem>();
		var pup = FirstPickUp(0);
		int gems = PlayerData.totalGems;
		Assert.True(Until(() => gem.collected));
		Assert.True(Flash);
		FlyTo(gem.tf.position.z + 5);
		Assert.Equal(gems + 1, PlayerData.totalGems);
		Assert.False(gem.renderer.enabled);

		FlyTo(pup.transform.position.z - 10);
		int coins = Coins.coins;
		float power = HUD.powerBar.localScale.x;
		Assert.True(Until(() => !pup.renderer.enabled));
		Assert.True(Flash);
		FlyTo(pup.transform.position.z + 10);
		Assert.Equal(coins + 30, Coins.coins);
		Assert.Equal(power + 0.3f, HUD.powerBar.localScale.x, 4);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MagnetPickUpPullsInCoinsFromOtherLanes()
	{
		StartRun();
		FirstPickUp(2);
		var pool = Get<ObjectPool>("PoolCoins");
		Func<Coin> offLane = () => pool.scripts.FirstOrDefault(c => c.inUse && !c.collected
			&& Mathf.Abs(c.tf.position.y - Player.tf.position.y) > 2 && (c.tf.position - Player.tf.position).sqrMagnitude <= 80);
		Assert.True(Until(() => PowerUps.magnetOn));
		Assert.True(Flash);
		Assert.True(Audio.mag.isPlaying);
		Coin coin = null;
		Assert.True(Until(() => (coin = offLane()) != null, PlayerData.pupTimeArray[0]));
		Assert.True(Until(() => coin.collected, 1));
		// Once the magnet is off, a coin in another lane is flown past.
		Assert.True(Until(() => !PowerUps.magnetOn, PlayerData.pupTimeArray[0]));
		Assert.True(Until(() => (coin = offLane()) != null));
		Assert.True(Until(() => coin.tf.position.z < Player.tf.position.z - 2, 1));
		Assert.False(coin.collected);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J8_XFiresTheSelectedWeaponBurningFuel()
	{
		StartRun();
		FlyTo(80);
		float fuel = FuelBar.localScale.x;
		Play.Key(KeyCode.X, 0.1f);
		var shot = Bullets("PoolBulletSingle").bulletScript.Single(b => b.inUse);
		Assert.True(shot.go.activeInHierarchy && shot.tf.position.z > Player.tf.position.z + 10);
		Assert.True(Audio.sgun.isPlaying);
		Assert.Equal(fuel - 4 * PlayerData.burnAmt * Play.Dt, FuelBar.localScale.x, 4);
		Play.Key(KeyCode.X);
		Assert.Equal(2, Fired("PoolBulletSingle"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OtherWeaponsFireFromTheirPoolsWithTheirSounds()
	{
		foreach (var (weapon, bullets, sound) in new[] { (2, 3, "bgun"), (3, 3, "mgun"), (4, 0, "lgun") })
		{
			StartRun("CurWeapon=" + weapon);
			FlyTo(80);
			float fuel = FuelBar.localScale.x;
			Host.SetKey(KeyCode.X, true);
			Play.Wait(0.15f);
			Assert.Equal(bullets, Fired("PoolBulletFull"));
			Assert.Equal(0, Fired("PoolBulletSingle"));
			Assert.True(((AudioSource)typeof(Audio).GetField(sound).GetValue(null)).isPlaying, sound);
			Assert.Equal(weapon == 4, Go("BulletLaser") != null);
			Assert.True(FuelBar.localScale.x < fuel);
			// The laser burns a frame's fuel once per 0.04 s: in 9 frames on frames 1, 4 and 7.
			if (weapon == 4) Assert.Equal(fuel - 3 * PlayerData.burnAmt * Play.Dt, FuelBar.localScale.x, 4);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void NoFuelPlaysOnlyTheEmptySound()
	{
		StartRun("CurWeapon=3");
		Assert.True(HUD.noFuel);
		Play.Key(KeyCode.X, 0.2f);
		Assert.True(Audio.noAmmo.isPlaying);
		Assert.False(Audio.mgun.isPlaying);
		Assert.Equal(0, Fired("PoolBulletFull"));
		// Firing until the fuel runs out stops the gun with the empty sound.
		FlyTo(80);
		Audio.noAmmo.Stop(); // stand-in sounds play until stopped
		Host.SetKey(KeyCode.X, true);
		Assert.True(Until(() => HUD.noFuel, 2));
		Play.Wait(0.1f);
		Assert.Equal(0, FuelBar.localScale.x);
		Assert.True(Audio.noAmmo.isPlaying);
		Assert.False(Audio.mgun.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J7_ZUsesTheFullMeterOnTheSelectedPowerUp()
	{
		RunToFullMeter(false, "CurPup=4 PUP Boost=2");
		var cam = Get<Camera>("CameraPro/CameraGame");
		Assert.False(PowerUps.boostOn);
		float start = Time.time;
		Play.Key(KeyCode.Z);
		Assert.True(PowerUps.boostOn && HUD.pupOn);
		Assert.True(Until(() => Time.timeScale == 0.5f, 10));
		Assert.Equal(Camera2D.defFOV + 20, cam.fieldOfView);
		float meter = HUD.powerBar.localScale.x;
		Play.Wait(0.5f);
		Assert.InRange(HUD.powerBar.localScale.x, 0.01f, meter - 0.01f);
		// The meter empties in half the upgraded time; then the boost eases out.
		Assert.True(Until(() => !HUD.pupOn, 20));
		Assert.InRange(Time.time - start, PlayerData.pupTimeArray[2] / 2, PlayerData.pupTimeArray[2] / 2 + 0.1f);
		Assert.True(HUD.powerBar.localScale.x == 0 && !HUD.full);
		Assert.True(Until(() => !PowerUps.boostOn, 5));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Camera2D.defFOV, cam.fieldOfView);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShieldGrowsPulsesAndMakesEdgeScrapesHarmless()
	{
		RunToFullMeter(false, "CurPup=3 PUP Shield=1");
		var shield = Child("Player/Ship/PlayerShield").transform;
		// Up twice: to the top lane, then into the edge: a scrape that arms the next one to kill.
		Play.Key(KeyCode.UpArrow);
		Play.Key(KeyCode.UpArrow);
		Assert.True(Until(() => Player.scraped, 1));
		Assert.False(Player.dead);
		Play.Wait(0.5f);
		Assert.Equal(3, Director.playerScript.shiftNum);
		float start = Time.time;
		Play.Key(KeyCode.Z);
		Assert.True(PowerUps.shieldOn && shield.gameObject.activeInHierarchy);
		Assert.InRange(shield.localScale.x, 0.01f, 0.99f);
		Play.Wait(0.5f);
		Assert.InRange(shield.localScale.x, 1.01f, 2);
		// With the shield the edge only pushes the ship back.
		Play.Key(KeyCode.UpArrow);
		Assert.True(Until(() => Player.tf.position.y >= 7.5f, 1));
		Play.Wait(0.5f);
		Assert.Equal(3, Director.playerScript.shiftNum);
		Assert.False(Player.dead);
		Assert.True(Until(() => !PowerUps.shieldOn, 20));
		Assert.InRange(Time.time - start, PlayerData.pupTimeArray[1], PlayerData.pupTimeArray[1] + 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MobileTouchesShootAndUseThePower()
	{
		RunToFullMeter(true, "CurPup=1");
		float fuel = FuelBar.localScale.x;
		int coins = Coins.coins;
		// Bottom-left corner: the fuel power-up tops up the fuel at once and empties the meter.
		Play.Command("touch 10 10 0.1");
		Assert.Equal(Math.Min(1, fuel + PlayerData.pupTimeArray[0] / 30 + (Coins.coins - coins) * PlayerData.fuelAmt / 10000), FuelBar.localScale.x, 4);
		Assert.Equal(0, HUD.powerBar.localScale.x);
		Assert.False(HUD.full || HUD.pupOn);
		// Left half, above the bottom quarter: shoots.
		Play.Command("touch 10 " + Screen.height / 2 + " 0.1");
		Assert.Equal(1, Fired("PoolBulletSingle"));
		Assert.True(Audio.sgun.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J9_ShotsWearDownAnEnemyShipUntilItDies()
	{
		Boot();
		Play.Tap("Menu_Main/Buttons/ButPlay");
		var ship = Caves.caveSectionScripts[0].caves[2].transform.Find("EnemyShip").gameObject;
		var hp = ship.GetComponent<TakeDamage>();
		FlyTo(-1340); // past its cave's coins, for fuel
		ShootAt(ship);
		Assert.Equal(25, hp.HP);
		ShootAt(ship);
		Assert.False(hp.isDestroyed);
		ShootAt(ship);
		Assert.True(hp.isDestroyed && Audio.exp2.isPlaying && ship.layer == Layer("IgnoreAll"));
		Assert.True(ship.transform.Find("ExpLight").gameObject.activeInHierarchy);
		Assert.False(ship.transform.Find("ship_enemy").renderer.enabled);
		Play.Wait(0.3f);
		Assert.False(ship.GetComponent<EnemyShip>().enabled);
		Assert.False(ship.transform.Find("ExpLight").gameObject.activeInHierarchy);
		Assert.Empty(Host.Errors);
	}

	// Seed 2 lays a mine and a turret early in section 1, before the first core.
	[Fact]
	public void MinesTurretsAndCoreBeamsDieTheirOwnWay()
	{
		StartRun(seed: 2);
		var pieces = Caves.caveSectionScripts[1].caves;
		var mine = pieces.Select(c => c.transform.Find("Mine")).First(t => t != null).gameObject;
		var turret = pieces.Select(c => c.transform.Find("Turret")).First(t => t != null).gameObject;
		var beam = Child("CoreCave/Core/CoreBeam/CoreBeam1").GetComponent<CoreBeam>();
		var beamHp = DamageOf(beam.gameObject);
		float hp = beamHp.HP;
		// Core beams take no damage outside the core.
		FlyTo(80);
		ShootAt(beamHp.gameObject);
		Assert.Equal(hp, beamHp.HP);

		FlyTo(mine.transform.position.z - 20);
		var mineHp = DamageOf(mine);
		// As played: of the shots and mine colliders about, the nearest pair meets.
		for (int i = 0; i < 2; i++) { Play.Key(KeyCode.X); Play.Command("hit BulletSingle(Clone) Col_Mine"); }
		Assert.True(mineHp.isDestroyed && Audio.exp2.isPlaying && mineHp.gameObject.layer == Layer("IgnoreAll"));
		Assert.Equal(-500, mine.transform.Find("MineModel").localPosition.y);
		Play.Wait(0.3f);
		Assert.False(mine.GetComponent<Mine>().enabled);

		FlyTo(turret.transform.position.z - 30);
		var turretHp = DamageOf(turret);
		Audio.exp2.Stop();
		for (int i = 0; i < 3; i++) ShootAt(turretHp.gameObject);
		Assert.True(turretHp.isDestroyed && Audio.exp2.isPlaying && turretHp.gameObject.layer == Layer("IgnoreAll"));
		Assert.False(turret.GetComponent<Turret>().enabled);
		Assert.False(turret.transform.Find("turTop").rigidbody.isKinematic);

		Assert.True(Until(() => Player.inCore));
		ShootAt(beamHp.gameObject);
		Assert.Equal(hp - 15, beamHp.HP);
		while (!beamHp.isDestroyed) ShootAt(beamHp.gameObject);
		Assert.True(beam.isDestroyed && beamHp.gameObject.layer == Layer("IgnoreAll"));
		Assert.False(beam.transform.Find("CoreBeamCenter").gameObject.activeInHierarchy);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J10_HazardsTakeTheirPlacesAndActAsTheShipPasses()
	{
		Boot();
		var tut = Caves.caveSectionScripts[0];
		Func<int, string, Transform> piece = (i, name) => tut.caves[i].transform.Find(name);
		Func<int, string, Transform> col = (i, name) => tut.caveScripts[i].colliders.Find(name);
		// Obstacles take their heights (top 8, middle 4, bottom 0), then their afterSet messages.
		Assert.Equal(4, piece(0, "Mine").position.y);
		Assert.Equal(0, piece(1, "Turret").position.y);
		var stump = col(3, "Stump_W2");
		Assert.Equal(8, stump.position.y);
		Assert.Equal(Layer("IgnoreBullet"), stump.gameObject.layer);
		Assert.Equal(7, piece(7, "Beam_W4").position.y);

		Play.Tap("Menu_Main/Buttons/ButPlay");
		// The turret fires at the ship once it is within 150 ahead; its shots fly back at the ship.
		Assert.True(Until(() => Fired("PoolBulletTurret") > 0, 15));
		Assert.InRange(piece(1, "Turret").position.z - Player.tf.position.z, 0, 150);
		var shot = Bullets("PoolBulletTurret").bulletScript.First(b => b.inUse).tf;
		float z = shot.position.z;
		Play.Wait(0.2f);
		Assert.True(shot.position.z < z);
		// An enemy ship flies on ahead while shown.
		FlyTo(-1600);
		var ship = piece(2, "EnemyShip");
		z = ship.position.z;
		Play.Wait(0.2f);
		Assert.True(ship.position.z > z);

		// A stump closes in once the ship passes under it, and is back 10 s later.
		FlyTo(stump.position.z);
		Host.Hit(stump.gameObject, Player.player);
		Play.Wait(1);
		var body = stump.Find("Stump");
		Assert.InRange(body.position.y, 2.8f, 7);
		Assert.True(body.Find("Warning").GetComponent<Strobe>().enabled);

		// The opening-closing door and the laser column move while shown.
		FlyTo(-1000);
		var top = col(4, "Top");
		float y = top.localPosition.y;
		Play.Wait(0.3f);
		Assert.NotEqual(y, top.localPosition.y);
		FlyTo(-800);
		var laser = piece(5, "LaserColumn/LCLaser");
		y = laser.localPosition.y;
		Play.Wait(0.1f);
		Assert.NotEqual(y, laser.localPosition.y);

		Assert.True(Until(() => body.position.y == 8, 10));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TurretShotKillsTheShipOnContact()
	{
		Boot();
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Key(KeyCode.DownArrow);
		Assert.True(Until(() => Fired("PoolBulletTurret") > 0, 15));
		Host.Hit(Bullets("PoolBulletTurret").bulletScript.First(b => b.inUse).go, Player.player);
		Host.Frame(Play.Dt);
		Assert.True(Player.dead);
		Assert.Empty(Host.Errors);
	}
}
