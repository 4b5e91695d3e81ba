using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	static void Frame() { Host.Frame(Play.Dt); }
	static GameObject Fader(string name) { return Child("CameraFade/" + name); }
	static Vector4 MaterialVector(GameObject go, string prop) { return go.renderer.sharedMaterial.GetVector(prop); }
	static Vector4 MaterialVector(Transform t, string prop) { return MaterialVector(t.gameObject, prop); }
	static float Facing(Transform t, Vector3 target) { return Vector3.Dot(t.forward, (target - t.position).normalized); }

	// Follows a fader from the frame after it was shown until it is hidden: its value must move
	// steadily from `from` to exactly `to` over about `seconds`.
	static void AssertFade(GameObject fader, Func<float> value, float from, float to, float seconds)
	{
		Assert.True(fader.activeInHierarchy);
		Frame();
		var seen = new List<float>();
		for (int i = 0; i < 180 && fader.activeInHierarchy; i++) { seen.Add(value()); Frame(); }
		Assert.False(fader.activeInHierarchy);
		Assert.Equal(to, value(), 3);
		Assert.InRange(seen.Count, seconds * 60 - 3, seconds * 60 + 1);
		Assert.InRange(Math.Abs(seen[0] - from), 0, Math.Abs(to - from) * 0.1f);
		for (int i = 1; i < seen.Count; i++) Assert.True((seen[i] - seen[i - 1]) * (to - from) > 0);
	}

	[Fact]
	public void J21_BootCoversTheSetupInBlackThenFadesInFromBlackAndWhite()
	{
		Save("");
		Play.Boot(prefs);
		Frame(); // Scene_Preload loads Scene_Game at the end of this frame.
		Frame();
		var black = Fader("FaderTrans");
		Func<float> blackAlpha = () => MaterialVector(black, "_echoRGBA").w;
		Assert.True(black.activeInHierarchy && Get<Camera>("CameraFade").enabled);
		Assert.Equal(new Vector4(2, 2, 2, 2), MaterialVector(black, "_echoRGBA"));
		// The black stays up while the caves are set up (0.35 s), then fades out.
		Assert.True(Until(() => blackAlpha() < 2, 1));
		Assert.InRange(Time.time, 0.35f, 0.45f);
		AssertFade(black, blackAlpha, 2, 0, 0.75f);
		// The title menu then flashes in from white (the add quad at half tint).
		var white = Fader("FaderAdd");
		Assert.True(Until(() => white.activeInHierarchy, 2));
		AssertFade(white, () => MaterialVector(white, "_TintColor").w, 0.5f, 0, 0.65f);
		Assert.True(Menus.mainMenu.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J21_RunShakesTheCameraAndPickupsFlashTheVignetteAndBoost()
	{
		Boot("TutPlayed=1");
		Play.Tap("Menu_Main/Buttons/ButPlay");
		// The intro explosion shakes the game camera, and the shake dies away.
		var cam = Go("CameraPro/CameraGame").transform;
		var rest = cam.localPosition;
		Assert.True(Until(() => CameraShake.script.enabled, 1));
		float start = CameraShake.shake_intensity, moved = 0;
		for (int i = 0; i < 30; i++) { Frame(); moved = Math.Max(moved, (cam.localPosition - rest).magnitude); }
		Assert.InRange(moved, 0.01f, start);
		Assert.InRange(CameraShake.shake_intensity, 0.01f, start - 0.04f);
		Assert.True(Until(() => !CameraShake.script.enabled, 2));
		Assert.Equal(rest, cam.localPosition);
		Assert.Equal(Quaternion.identity, cam.localRotation);

		// A gem flashes the vignette green.
		var vin = Fader("FaderVin");
		Assert.True(Until(() => vin.activeInHierarchy, 30));
		AssertFade(vin, () => MaterialVector(vin, "_TintColor").w, 0.75f, 0, 0.35f);
		Assert.Equal(new Vector4(0.5f, 2, 0, 0), MaterialVector(vin, "_TintColor"));

		// A boost pickup slows time, widens the view and fades in its own vignette, then undoes it.
		var boostVin = Child("CameraPro/CameraGame/BoostVin");
		var gameCam = cam.GetComponent<Camera>();
		Assert.True(Until(() => PowerUps.boostOn, 30));
		Assert.True(Until(() => Time.timeScale == 0.5f, 8));
		Assert.True(boostVin.activeInHierarchy);
		Assert.Equal(Camera2D.defFOV + 20, gameCam.fieldOfView);
		Assert.InRange(MaterialVector(boostVin, "_TintColor").w, 0.7f, 0.75f);
		Assert.True(Until(() => !PowerUps.boostOn, 15));
		Assert.False(boostVin.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Camera2D.defFOV, gameCam.fieldOfView);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J21_TutorialDeathFadesToBlackAndShowsTheLoadScreen()
	{
		Boot();
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(4);
		Play.Hit("Player", "FireBall");
		Assert.True(Player.dead);
		var black = Fader("FaderTrans");
		var load = Fader("LoadScreen");
		Assert.True(Until(() => black.activeInHierarchy, 3));
		AssertFade(black, () => MaterialVector(black, "_echoRGBA").w, 0, 2, 0.75f);
		Assert.True(load.activeInHierarchy && Get<Camera>("CameraFade").enabled);
		// Behind the load screen the game resets and the intro starts again, fading in from black.
		Assert.True(Until(() => !load.activeInHierarchy, 0.5f));
		Assert.False(Player.dead);
		Assert.True(black.activeInHierarchy);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J22_SoundsOnePerClipMusicFadesAndStopsAll()
	{
		Boot("TutPlayed=1");
		var audio = Go("Audio").GetComponent<Audio>();
		var sources = Go("Audio").GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().ToList();
		var clips = typeof(Audio).GetFields().Where(f => f.FieldType == typeof(AudioClip)).Select(f => (AudioClip)f.GetValue(audio)).ToList();
		Assert.All(clips, c => Assert.Contains(sources, s => s.clip == c && !s.playOnAwake));
		Assert.Equal(clips.Count + 1, sources.Count); // the turret clip has two sources
		Assert.Same(audio.clip_m_title, Audio.m_title.clip);
		Assert.True(Audio.m_title.isPlaying && Audio.m_title.loop && Audio.m_game.loop);

		// Play fades the title music out, then stops it at its own volume again.
		Play.Tap("Menu_Main/Buttons/ButPlay");
		var volumes = new List<float>();
		while (Audio.m_title.isPlaying && volumes.Count < 60) { volumes.Add(Audio.m_title.volume); Frame(); }
		Assert.InRange(volumes.Count, 20, 40);
		for (int i = 1; i < volumes.Count; i++) Assert.True(volumes[i] < volumes[i - 1]);
		Assert.InRange(volumes.Last(), 0.01f, 0.02f);
		Assert.Equal(0.8f, Audio.m_title.volume);
		// The game music starts with the HUD.
		Assert.True(Until(() => Audio.m_game.isPlaying, 3));

		Play.Wait(1);

		// Quitting the run stops every sound in the scene.
		Play.Key(KeyCode.Escape);
		Play.Tap("Options/QuitScreen/ButYes");
		Play.Wait(1);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
		Assert.Equal(1, AudioListener.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J23_TitleSlidesInPlacesMenusSpinsIconsAndManagersSurviveALoad()
	{
		Save("HasPup2=1 CurPup=2");
		Play.Boot(prefs);
		Frame();
		Frame();
		// While the intro cave is shown during setup, PulseGlow brightens its glow from 0.5 to 4
		// over a second.
		var glow = Go("CaveIntro/Props/Glow");
		float bright = MaterialVector(glow, "_echoRGBA").x;
		Frame();
		Assert.Equal(bright + 3.5f * Play.Dt, MaterialVector(glow, "_echoRGBA").x, 4);
		Assert.InRange(bright, 0.5f, 0.7f);
		// The title's words slide in from 4 units aside to their scene places and stop.
		var razor = Go("Menu_Main/TitleRazor").transform;
		var slide = razor.GetComponent<AniMove>();
		Assert.True(Until(() => slide.enabled, 3));
		Frame();
		float x = razor.localPosition.x;
		Frame();
		Assert.InRange(x, -4, razor.localPosition.x - 0.01f);
		Assert.True(Until(() => !slide.enabled, 1));
		Play.Wait(1);
		Assert.Equal(new Vector3(0, 2, 0), razor.localPosition);
		// GUI_3D pins menus to screen corners through the GUI camera.
		var gui = Get<Camera>("CameraGUI");
		var corner = gui.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, gui.nearClipPlane));
		var options = Go("Options").transform.position;
		Assert.Equal(corner.x, options.x, 3);
		Assert.Equal(corner.y, options.y, 3);

		// The upgrades page spins the chosen power-up's icon only.
		Play.Tap("Menu_Main/Buttons/ButMenu");
		Play.Wait(1);
		var page = "MenuUpgrades/SideMenu/Menu_PowerUps/Page_PowerUps/";
		Transform chosen = Go(page + "Slot2/Icon").transform, other = Go(page + "Slot1/Icon").transform;
		float y = chosen.eulerAngles.y;
		Frame();
		Assert.Equal(250 * Play.Dt, Mathf.DeltaAngle(y, chosen.eulerAngles.y), 2);
		Assert.Equal(0, other.eulerAngles.y);

		// Managers is kept when another scene replaces this one.
		var managers = Go("Managers");
		Application.LoadLevel("Scene_Disclaimer");
		Frame();
		Assert.Null(Go("Director"));
		Assert.Same(managers, Go("Managers"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J23_RunEffectsAnimateTheirObjectsFrameByFrame()
	{
		StartRun();
		// The HUD bars slide in to the screen corners GUI_3D placed them at.
		var power = Go("HUD/PowerBar").transform;
		float x = power.localPosition.x;
		Frame();
		Assert.True(power.localPosition.x > x);
		Assert.True(Until(() => !power.GetComponent<AniMove>().enabled, 1));
		var gui = Get<Camera>("CameraGUI");
		var corner = gui.ScreenToWorldPoint(new Vector3(0, 0, gui.nearClipPlane));
		Assert.Equal(corner.x, power.position.x, 2);
		Assert.Equal(corner.y, power.position.y, 2);

		var props = Director.caveIntroScript.transform.Find("Props");
		Transform fan = props.Find("Fan"), sign = props.Find("Sign"), lava = props.Find("Lava"), steam = props.Find("Steam");
		Transform spinner = Go("CoreCave/CoreSiren/SirenSpinner").transform, siren = Go("SirenLight/Light").transform;
		var fog = Go("FogPlate");
		float fanY = fan.localEulerAngles.y, spinZ = spinner.localEulerAngles.z, sirenY = siren.localEulerAngles.y, lavaX = MaterialVector(lava, "_echoUV").x;
		Frame();
		Assert.Equal(250 * Play.Dt, Mathf.DeltaAngle(fanY, fan.localEulerAngles.y), 2); // SpinSet
		Assert.Equal(-300 * Play.Dt, Mathf.DeltaAngle(spinZ, spinner.localEulerAngles.z), 2); // CoreSirenLight
		Assert.Equal(0.5f * Play.Dt, MaterialVector(lava, "_echoUV").x - lavaX, 4); // AniOffset
		Assert.NotEqual(sirenY, siren.localEulerAngles.y); // SirenLight follows World1.lightRot
		Assert.Equal(0, Mathf.DeltaAngle(World1.lightRot * -360, siren.localEulerAngles.y), 2);
		// Billboard, LookAtCamera and SmoothLookAt keep their objects turned to their targets.
		Assert.InRange(Facing(props.Find("Flare"), Go("CameraPro/MainCamera").transform.position), 0.9999f, 1.0001f);
		Assert.InRange(Facing(props.Find("Beacon"), Go("CameraPro/CameraGame").transform.position), 0.999f, 1.0001f);
		Assert.InRange(Facing(props.Find("Watcher"), Player.tf.position), 0.99f, 1.0001f);

		// Over a second the sprite sheets step cell by cell.
		var signSteps = new List<float>();
		var steamSteps = new List<float>();
		Vector2 uv = sign.renderer.sharedMaterial.GetTextureOffset("_MainTex");
		Vector4 echoUV = MaterialVector(steam, "_echoUV");
		for (int i = 0; i < 60; i++)
		{
			Frame();
			var nextUV = sign.renderer.sharedMaterial.GetTextureOffset("_MainTex");
			if (!nextUV.Equals(uv)) signSteps.Add(Mathf.Repeat(nextUV.x - uv.x, 1));
			var nextEcho = MaterialVector(steam, "_echoUV");
			if (!nextEcho.Equals(echoUV)) steamSteps.Add(Mathf.Repeat(nextEcho.x - echoUV.x, 8));
			uv = nextUV;
			echoUV = nextEcho;
		}
		Assert.InRange(signSteps.Count, 19, 21);
		Assert.All(signSteps, d => Assert.Equal(0.125f, d, 4));
		Assert.InRange(steamSteps.Count, 24, 26);
		Assert.All(steamSteps, d => Assert.Equal(1, d, 4));

		// The fog plate comes back at each new cave piece and fades out in the world's fog colour;
		// its copy behind stays solid.
		Assert.True(Until(() => MaterialVector(fog, "_echoRGBA").w > 0.9f, 6));
		float fogAlpha = MaterialVector(fog, "_echoRGBA").w;
		Frame();
		var fogColor = Worlds.world[1].fogColor;
		Assert.Equal(new Vector4(fogColor.r, fogColor.g, fogColor.b, fogAlpha * (1 - 2.5f * Play.Dt)), MaterialVector(fog, "_echoRGBA"));
		Assert.Equal(new Vector4(fogColor.r, fogColor.g, fogColor.b, 1), MaterialVector(Go("FogPlate(Clone)"), "_echoRGBA"));

		// RotateAfterSet turned every rock once it was placed, then switched off.
		var rocks = Caves.allCaves.Select(c => c.transform.Find("Rock")).Where(r => r != null).ToList();
		Assert.NotEmpty(rocks);
		Assert.All(rocks, r => Assert.Equal(new Vector3(0, 45, 0), r.localEulerAngles));
		Assert.All(rocks, r => Assert.False(r.GetComponent<RotateAfterSet>().enabled));

		// A shot flashes the muzzle (fading, sized, turned side on) and lights the shot light for 0.2 s.
		var flash = Go("Player/Ship/ShootFlash").GetComponent<ShootFlash>();
		var shotLight = Child("EchoLights/EchoLightShoot");
		Assert.True(Until(() => Coins.coins > 0, 5));
		Host.SetKey(KeyCode.X, true);
		Assert.True(Until(() => flash.enabled, 1));
		Assert.True(shotLight.activeInHierarchy);
		float alpha = flash.alpha;
		Frame();
		Assert.True(flash.alpha < alpha);
		Assert.Equal(flash.alpha / 2, MaterialVector(flash.transform, "_TintColor").w, 4);
		Assert.Equal(Vector3.one * flash.size, flash.transform.localScale);
		Assert.Equal(new Vector3(0, 90, 0), flash.transform.eulerAngles);
		Play.Wait(0.3f);
		Assert.False(shotLight.activeInHierarchy);
		Assert.False(flash.enabled);
		Host.SetKey(KeyCode.X, false);

		// A stump the ship flies into opens and strobes its warning.
		var stump = UnityEngine.Object.FindObjectsOfType(typeof(Stump_W2)).Cast<Stump_W2>()
			.Where(st => st.transform.position.z > Player.tf.position.z).OrderBy(st => st.transform.position.z).First();
		var warning = stump.transform.Find("Stump/Warning");
		Assert.True(Until(() => stump.transform.position.z - Player.tf.position.z < 5, 30));
		Assert.False(warning.GetComponent<Strobe>().enabled);
		Host.Hit(stump.gameObject, Player.tf.gameObject);
		Frame();
		for (int i = 0; i < 3; i++)
		{
			float pulse = Mathf.PingPong(Time.time * 10, 0.56f) + 1;
			Assert.Equal(new Vector4(pulse, pulse, pulse, 1), MaterialVector(warning, "_echoRGBA"));
			Frame();
		}
		Assert.Empty(Host.Errors);
	}
}
