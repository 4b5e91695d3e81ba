/*
 * Builds the full run of cave sections at load and repositions the player for tutorial starts and
 * loops. Awake finds scene objects by name and detaches the environment models to the origin.
 * Setup fixes the sizes, calls PlaceCaves, and then destroys the source groups. PlaceCaves fills
 * one CaveSection per slot through CreateCaves, then on reloads calls ArrangeCaves, which lays the
 * caves out, collects the coin strings, mines and power-ups, and resets them. Most state is static
 * and is read by the Player, HUD and pickup classes. SetTut and LoopSections shift the core cave,
 * player, camera and fireball to fixed Z values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Caves : MonoBehaviour {
	
	static Transform coreCave;
	static Transform player;
	public static float coreSectLength = 300f;
	[NonSerialized]
	public static GameObject[] caveSection;
	[NonSerialized]
	public static int[] caveWorld;
	[NonSerialized]
	public static GameObject[] caveSections;
	[NonSerialized]
	public static CaveSection[] caveSectionScripts;
	[NonSerialized]
	public static float caveLength;
	[NonSerialized]
	public static int cavesPerSect;
	[NonSerialized]
	public static int sectTotal;
	[NonSerialized]
	public static float sectLength;
	[NonSerialized]
	public static GameObject caves;
	int randNum;
	[NonSerialized]
	public static Transform fogPlate;
	[NonSerialized]
	public static Material fogPlateMat;
	
	[NonSerialized]
	public static GameObject[] caveEnv1;
	[NonSerialized]
	public static GameObject[] caveEnv2;
	[NonSerialized]
	public static GameObject[] caveEnv3;
	[NonSerialized]
	public static GameObject[] caveEnv4;
	[NonSerialized]
	public static GameObject[] caveEnv5;

	int caveNum;
	Transform nextCave;
	int createNum;
	
	float sectShiftZ;
	int world = 1;
	GameObject genCaves;
	GameObject caveShapes;
	static Transform sections;
	int caveSectNum;
	
	/// <summary>
	/// Holds the world order for sections 2 onward; index 0 is never read, because createNum cycles
	/// through 1–3 only.
	/// </summary>
	int[] createArray;
	bool firstSect = true;

	public static float top = 7;
	public static float mid = 4;
	public static float bot = 1;
	public static float trackShift = 3;
	
	[NonSerialized]
	public static Cave[] cavesScriptArray;
	[NonSerialized]
	public static Cave[] allCaves;
	[NonSerialized]
	public static int scriptNum;
	[NonSerialized]
	public static bool tutLoop;
	
    public virtual void Awake() {
		caveEnv1 = new GameObject[2];
		caveEnv2 = new GameObject[2];
		caveEnv3 = new GameObject[2];
		
		// Cycling createNum from 1 gives the worlds 1, 3, 2, 1, 3, 2 to sections 1 through 6,
		// while section 0 uses group World0.
		createArray = new int[4];
		createArray[1] = 1;
		createArray[2] = 3;
		createArray[3] = 2;

    	caves = GameObject.Find("Caves");
    	sections = GameObject.Find("Sections").transform;
    	coreCave = GameObject.Find("CoreCave").transform;
    	player = GameObject.Find("Player").transform;
    	genCaves = GameObject.Find("GeneratedCaves");
    	caveShapes = GameObject.Find("CaveShapes");

    	fogPlate = GameObject.Find("FogPlate").transform;
    	fogPlateMat = fogPlate.renderer.material;

    	caveEnv1[0] = GameObject.Find("CW1-1");
		caveEnv1[1] = GameObject.Find("CW1-2");
		caveEnv2[0] = GameObject.Find("CW2-1");
		caveEnv2[1] = GameObject.Find("CW2-2");
		caveEnv3[0] = GameObject.Find("CW3-1");
		caveEnv3[1] = GameObject.Find("CW3-2");


		// The models are unparented and zeroed so that the Z offsets later set in PlaceCaves are
		// plain world positions.
		caveEnv1[0].transform.parent = null;
		caveEnv1[1].transform.parent = null;
		caveEnv2[0].transform.parent = null;
		caveEnv2[1].transform.parent = null;
		caveEnv3[0].transform.parent = null;
		caveEnv3[1].transform.parent = null;
		caveEnv1[0].transform.position = Vector3.zero;
		caveEnv1[1].transform.position = Vector3.zero;
		caveEnv2[0].transform.position = Vector3.zero;
		caveEnv2[1].transform.position = Vector3.zero;
		caveEnv3[0].transform.position = Vector3.zero;
		caveEnv3[1].transform.position = Vector3.zero;
    }

 	public virtual void Setup () { 
    	caveLength = 195;
    	cavesPerSect = 8;
		sectTotal = 7;
    	// Gives 195 × 8 = 1560, the length of one section of caves.
    	sectLength = caveLength * cavesPerSect;
   		// FindObjectsOfType returns active objects only, so this list covers the caves that are
   		// active when Setup runs.
   		allCaves = (Cave[]) FindObjectsOfType(typeof(Cave));
   		caveWorld = new int[sectTotal];
   		
    	// Must come before the Destroy calls, because CreateCaves finds its caves through the
    	// Sections hierarchy and detaches the chosen ones before the groups go.
    	PlaceCaves();
	
 	    Destroy(genCaves);
    	Destroy(caveShapes);
    }

    public static void ResetCaves() {
    	for (int _a = 0; _a < allCaves.Length; _a++) {
    		allCaves[_a].ResetCave();
    	}
    }

    public virtual void PlaceCaves () {
		// Sized for 7 × 8 = 56 scripts; section 1 adds seven, because its intro cave is not stored
		// here.
		cavesScriptArray = new Cave[(sectTotal * cavesPerSect)];
		
		HideCaveModels();
		caveEnv1[0].SetActive(true);
		if (PlayerData.createTut) {
			// In the tutorial the first model sits at Z −(1560 + 300) = −1860, and the second one
			// cave further on, at −1665.
			caveEnv1[0].transform.position = new Vector3(caveEnv1[0].transform.position.x, 
															caveEnv1[0].transform.position.y, 
															-(sectLength + coreSectLength));
			caveEnv1[1].SetActive(true);
			caveEnv1[1].transform.position = new Vector3(caveEnv1[1].transform.position.x, 
															caveEnv1[1].transform.position.y, 
															(caveEnv1[0].transform.position.z + caveLength));
		}
		else {
			caveEnv1[0].transform.position = Vector3.zero;
			caveEnv1[1].SetActive(true);
			caveEnv1[1].transform.position = new Vector3(caveEnv1[1].transform.position.x, 
															caveEnv1[1].transform.position.y, 
															(caveEnv1[0].transform.position.z + caveLength));
		}
		// Sections must be active while CreateCaves searches them and while ArrangeCaves collects
		// objects with FindObjectsOfType.
		sections.gameObject.SetActive(true);
		Director.caveIntroScript.gameObject.SetActive(true);
		caveSections = new GameObject[sectTotal];
		caveSectionScripts = new CaveSection[sectTotal];
		// These counters are reset so that a repeat call rebuilds the sections from slot 0.
		caveNum = 0;
		sectShiftZ = 0;
		scriptNum = 0;
		caveSectNum = 0;
		createNum = 1;
		
		if (Director.notFirstLoad) {
			ResetCaves();
		}

		for (int i = 0; i < 1; i++) {
			CreateCaves(0);
		}

		for (int j = 1; j < sectTotal; j++) {
			// firstSect is never reset, but createArray[1] is also 1, so on any later call section
			// 1 still gets world 1.
			if (firstSect) {
				firstSect = false;
				CreateCaves(1);
			}
			else {
				CreateCaves(createArray[createNum]);
			}
			createNum++;
			if (createNum > 3) {
				createNum = 1;
			}
		}
		if (Director.notFirstLoad) {
			ArrangeCaves();
		}
	}
	
	public static void HideCaveModels() {
		caveEnv1[0].SetActive(false);
		caveEnv1[1].SetActive(false);
		caveEnv2[0].SetActive(false);
		caveEnv2[1].SetActive(false);
		caveEnv3[0].SetActive(false);
		caveEnv3[1].SetActive(false);
	}

    public virtual void ArrangeCaves () {
		//set objects
		for (int i = 0; i < caveSectionScripts.Length; i++) {
			// ParentCaves must come first, so that PlaceCaves positions each cave relative to its
			// own section.
			caveSectionScripts[i].ParentCaves();
			caveSectionScripts[i].PlaceCaves();
		}
		// Collected while the sections are active, so that the pickups inside the caves are found.
		CoinStrings.coinStringArray = (CoinString[]) FindObjectsOfType(typeof(CoinString));
		Mines.mineArray = (Mine[]) FindObjectsOfType(typeof(Mine));
		PowerUps.powerUps = (PowerUp[]) FindObjectsOfType(typeof(PowerUp));

		PlaceSections();
		SetAllObs();
		if(Director.showHide) {
			HideCaves();
		}
		// Deactivating the Sections group after collection hides whatever source caves remain
		// there.
		sections.gameObject.SetActive(false);
	}
	
	public virtual void SetTut () {
		if (PlayerData.createTut) {
			PlayerData.createTut = false;
			// All tutorial offsets are moved back by one section plus one core length, 1560 + 300
			// = 1860.
			Director.playerScript.caveDist = -(coreSectLength + sectLength);
			Director.playerScript.caveSectNum = 0;
			Director.playerScript.caveNum = 0;
			Director.playerScript.curSect = -1;

			Director.fireBallScript.stopZ = 0;

			Player.coreChangeZ = -coreSectLength;
    		Player.inCoreZ =  -coreSectLength + 5;
    		Player.envChangeZ = -coreSectLength;
			// The player, camera and fireball are parented to the core cave, moved with it, and
			// then released, which shifts them by the same amount and keeps their offsets.
			player.parent = coreCave;
			GameObject.Find("CameraPro").transform.parent = coreCave;
			Director.fireBallScript.tf.parent = coreCave;
			coreCave.position = new Vector3(coreCave.position.x,
												coreCave.position.y,
												-(sectLength + coreSectLength + (coreSectLength / 2)));
			player.parent = null;
			GameObject.Find("CameraPro").transform.parent = null;
			Director.fireBallScript.tf.parent = null;
			player.position = new Vector3(player.position.x, player.position.y, -1890);
			GameObject.Find("CameraPro").transform.position = new Vector3(GameObject.Find("CameraPro").transform.position.x, 
																			GameObject.Find("CameraPro").transform.position.y, 
																			-1835);
			HUD.lastDist = Player.playerTrans.position.z;

			Director.doorIntroScript.transform.position = new Vector3(Director.doorIntroScript.transform.position.x, 
																		Director.doorIntroScript.transform.position.y, 
																		-(sectLength + coreSectLength));
			Director.sirenScript.tf.position = new Vector3(Director.sirenScript.tf.position.x, 
															Director.sirenScript.tf.position.y, 
															Director.sirenScript.tf.position.z - (sectLength + coreSectLength));
		}
	}
	
	public virtual void SetAllObs () {
		// Coin strings compute their coin positions before the caves run GetCoinStrings on them.
		for (int i = 0; i < CoinStrings.coinStringArray.Length; i++) {
			CoinStrings.coinStringArray[i].SetCoinPos();	
		}
		for (int l = 0; l < Mines.mineArray.Length; l++) {
			Mines.mineArray[l].ResetMine();
		}
		for (int m = 0; m < PowerUps.powerUps.Length; m++) {
			PowerUps.powerUps[m].ResetPowerUp();
		}
		for (int j = 0; j < allCaves.Length; j++) {
			allCaves[j].SetAllObjects();
			allCaves[j].MoveColliders();
			allCaves[j].GetCoinStrings();
			allCaves[j].GetPowerUps();
		}
	}
	
	public static void HideCaves() {
		for (int _i = 0; _i < sectTotal; _i++) {
			caveSectionScripts[_i].HideCaves();
		}
		// After hiding everything, only the first cave of section 1, which is the intro cave, is
		// left active.
		caveSectionScripts[1].caves[0].SetActive(true);
	}

    public virtual void CreateCaves (int _world) {
		GameObject[] _caveArray = new GameObject[cavesPerSect];
		Cave[] _caveScriptArray = new Cave[cavesPerSect];
		
		// Section 1 reserves slot 0 for the intro cave at the origin, so its random picks start at
		// slot 1.
		if (caveSectNum == 1) {
			nextCave = Director.caveIntroScript.transform;
			nextCave.position = Vector3.zero;
			_caveArray[0] = nextCave.gameObject;
			_caveScriptArray[0] = nextCave.gameObject.GetComponent(typeof(Cave)) as Cave;
			_caveArray[0] = nextCave.gameObject;
			nextCave.parent = caves.transform;
		}

		// World 0 is a group name only; the section is recorded as world 1.
		if (_world == 0) {
			caveWorld[caveSectNum] = 1;
		}
		else {
			caveWorld[caveSectNum] = _world;
		}
		
		int _randomCave = 0;
		Transform _sect = null;
		int _caveStart = 0;
		
		if (caveSectNum == 1) {
			_caveStart = 1;
		}
		else {
			_caveStart = 0;
		}
		
		for (int i = _caveStart; i < cavesPerSect; i++) {
			// The child list is rebuilt on every pass because unparenting a pick removes it from
			// the group, so the picks are distinct. The group therefore needs enough children for
			// every section drawn from it, or the empty array makes the index fail.
			int _sectTotal = sections.transform.Find("World" + _world).childCount;
			Transform[] _sectArray = new Transform[_sectTotal];
					
			int _sectNum = 0;
			foreach (Transform _child in sections.transform.Find("World" + _world).transform) {
				_sectArray[_sectNum] = _child;
				_sectNum++;
			}
			if (PlayerData.sortTutCaves) {
				// In the sorted mode the caves are taken by their names Cave0, Cave1 … in slot
				// order.
				_sect = sections.transform.Find("World" + _world).Find("Cave" + i);
			}
			else {
				_randomCave = UnityEngine.Random.Range(0, _sectArray.Length);
				_sect = _sectArray[_randomCave];
			}
			_sect.position = Vector3.zero;
			_sect.parent = null;
			_caveArray[i] = _sect.gameObject;
			_caveScriptArray[i] = _sect.gameObject.GetComponent(typeof(Cave)) as Cave;
			_caveScriptArray[i].world = _world;
			cavesScriptArray[scriptNum] = _caveScriptArray[i];
			scriptNum++;
		}
		// Cleared after the first section is built, so only section 0 can use the sorted order.
		PlayerData.sortTutCaves = false;
		
		// Each slot's CaveSection is found by its name, CaveSection0 to CaveSection6, so those
		// objects must exist in the scene.
		GameObject _caveSection = GameObject.Find("CaveSection" + caveSectNum);
		CaveSection _caveSectionScript = _caveSection.GetComponent(typeof(CaveSection)) as CaveSection;
		caveSectionScripts[caveSectNum] = _caveSectionScript;
		_caveSectionScript.sectNum = caveSectNum;
		_caveSectionScript.caves = _caveArray;
		_caveSectionScript.caveScripts = _caveScriptArray;
		caveSections[caveSectNum] = _caveSection;
		caveSectNum++;
	}

    public static void LoopSections () {
		Director.playerScript.caveDist = 0;
		Director.playerScript.caveSectNum = 1;
		Director.playerScript.caveNum = 0;
		Director.playerScript.curSect = 0;

		Director.fireBallScript.stopZ = 0;

		// Core change moves to the end of section 1's caves, 1560, with inCore 5 units past it.
		Player.coreChangeZ = caveLength * cavesPerSect;
    	Player.inCoreZ = (caveLength * cavesPerSect) + 5;
    	Player.envChangeZ = -(0 + coreSectLength);
		player.parent = coreCave;
		GameObject.Find("CameraPro").transform.parent = coreCave;
		Director.fireBallScript.tf.parent = coreCave;
		coreCave.position = Vector3.zero;
		// Leaves the core cave at Z −150, half a core length before the origin, and the parented
		// objects move with it.
		coreCave.position = new Vector3(0, 0, (coreCave.position.z) - (coreSectLength / 2));
		player.parent = null;
		GameObject.Find("CameraPro").transform.parent = null;
		Director.fireBallScript.tf.parent = null;
		CoinStrings.ResetCoins();
		Mines.ResetMine();
		PowerUps.ResetPowerUps();
		HUD.lastDist = Player.playerTrans.position.z;
	}

    public virtual void PlaceSections () {
		caveSections[0].transform.parent = caves.transform;
		caveSections[0].transform.position = new Vector3(caveSections[0].transform.position.x, 
															caveSections[0].transform.position.y, 
															-(sectLength + coreSectLength));
		for (int i = 1; i < sectTotal; i++) {
			caveSections[i].transform.localPosition = new Vector3(caveSections[i].transform.localPosition.x, 
																	caveSections[i].transform.localPosition.y, 
																	sectShiftZ);
			caveSections[i].transform.parent = caves.transform;
			// Each later section is offset by 1560 + 300 = 1860, giving Z 0, 1860, 3720 and so on.
			sectShiftZ += caveLength * cavesPerSect;
			sectShiftZ += coreSectLength;
		}
	}
}
