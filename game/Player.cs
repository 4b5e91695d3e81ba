using System.Collections;
using System.Collections.Generic;
using UnityEngine; // Import UnityEngine

/// <summary>
/// Drives the ship each frame: lane shifting, forward speed, scraping and death, and moving cave
/// sections, fog plates, siren and lighting ahead of it. Many fields are static, so only one Player
/// is expected in a scene.
/// </summary>
public class Player : MonoBehaviour
{
    public float inputX;
    public float inputY;
    public static float speedX;
    public float speedY;
    public float thrustSpeed;
    public bool scraping;
    public static bool scraped;
    public static int scrapCount;
    public static int scrapTime;
    public static int died;
    public static float defSpeedX;
    public Transform playerModel;
    public float accel;
    public float accelSpeed;
    public static float coreSpeed;
    public static float wantedSpeedX;
    public float wantedSpeedY;
    public Transform playerShad;
    public static GameObject player;
    public Vector3 rbSpeed;
    public float filter = 5f;
    private Weapon weapon;
    private float shiftSpeed;
    private float shiftAngle;
    public int shiftNum;
    public float invincAlpha;
    public static GameObject[] curEnv;
    private GameObject laserGO;
    private bool tryShoot;
    private int nextEnv;
    public static Transform playerTrans;

    private Transform fireBall;
    private CharacterController controller;
    private float wobbleAmt;
    private float wobbleSpeed;
    private Material thrustMat;
    private float shadScale;
    private float velX;
    private float velY;
    private float vel;
    private float maxAngle = 20;
    private float upAngle = 360 - 20;
    private Transform ps;
    private RaycastHit hit;
    private Vector3 acceler;
    private Vector3 targPos;
    private Vector3 dir;
    private Quaternion targetRot;
    private Vector3 playerRot;
    private Vector3 wallAngle;
    public Rigidbody rb;
    private Vector3 targetVelocity;
    private Director director;
    private float tarWobble;
    private float tarWob;
    private float wobSpeed;
    private float tarThruster;
    private float curThrustScale;
    private Transform thrustPar;
    private float xVelocity;
    private Renderer shadRend;
    public static bool control;
    public static bool coreSwitched;
    private Transform thruster;
    private int ceiling;
    private int floor;
    private int playerLayer;
    private int coreFloor;
    private int ignorePlayer;
    private int ignoreObjects;
    public static bool dead;
    public static bool invinc;
    public static bool absoluteDeath;
    private float grind;
    public float caveDist;
    public int caveNum;
    public int caveSectNum;
    public int curSect;
    public static GameObject siren;
    public static bool disabled;
    private bool firstPass;
    private GameObject oldCave;
    private GameObject newCave;
    public static float coreChangeZ;
    public static float inCoreZ;
    public static float envChangeZ;
    public static float regenNum;
    public static bool inCore;
    public static bool inWormhole;
    public static bool endingWormhole;
    public static bool canShoot;
    public GameObject invincGO;
    public Material invincMat;
    private ParticleSystem partDebris;
    private bool burningUp;
    private Transform coreCave;
    private float coreBufferZ;
    private Quaternion wallRotation;
    public static Transform tf;

    const int shiftArraySize = 5;

    float wantedY;
    float curY;
    public static float[] shiftArrayUp;
    Quaternion targetRotation;
    public static float startSpeed;
    public static float topSpeed;

    public void Awake()
    {
        wobSpeed = 6;
        laserGO = GameObject.Find("BulletLaser");

        // Set up layermask for ignoring raycasts in all worlds
        ignoreObjects = 1<<20 | 1<<12;

        // Set up the corridor array based on a constant 5f unit grid
        shiftArrayUp = new float[shiftArraySize];
        // Lane heights indexed by shiftNum 0 to 4. Lanes 0 and 4 are the cave edges where
        // MovePlayer scrapes; normal play uses lanes 1 to 3 and starts in lane 2 (height 4).
        shiftArrayUp[4] = 8;
        shiftArrayUp[3] = 6.5f;
        shiftArrayUp[2] = 4;
        shiftArrayUp[1] = 1.5f;
        shiftArrayUp[0] = 0;
        // Set up cameras that follow the player
        tf = transform;
        playerTrans = transform;
        // Gets the player model
        playerModel = this.transform.Find("Ship");
        // Get the invincibility child, turn it off, and set up the timer
        invincGO = playerModel.Find("PlayerInvinc").gameObject;
        invincMat = invincGO.renderer.material;
        invincGO.SetActive(false);
        coreBufferZ = 60;
        siren = GameObject.Find("SirenLight");
        siren.transform.parent = null;
        coreCave = GameObject.Find("CoreCave").transform;
        fireBall = GameObject.Find("FireBall").transform;
        // Grab the player's rigidbody
        rb = this.gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
        // The player cannot control the ship by default
        control = false;
        // Set up the player debris particle effect
        partDebris = (ParticleSystem)playerTrans.Find("PlayerDebris").GetComponent(typeof(ParticleSystem));
        // Grab the layer references for establishing the ground on all worlds
        ceiling = LayerMask.NameToLayer("Ceiling");
        floor = LayerMask.NameToLayer("Floor");
        coreFloor = LayerMask.NameToLayer("CoreFloor");
        playerLayer = LayerMask.NameToLayer("Player");
        // Sets the target rotation and gets the Director
        targetRot = Quaternion.identity;
        director = (Director) GameObject.Find("Director").GetComponent(typeof(Director));
        // Attaches the player and the player's shadow
        player = this.gameObject;
        playerShad = playerTrans.Find("PlayerShadow");
        ps = playerShad.Find("PlayerShadow");        
        thrustPar = playerTrans.Find("Ship").Find("ThrustPar"); // The particle system and thruster animation
        thruster = playerTrans.Find("Ship").Find("ThrustPar").Find("Thruster");
        // Sets the material component of the thrust for alpha purposes
        thrustMat = thruster.renderer.material;
        // Gets the reference to the shadow's renderer so it can be shut off for more upcoming cores
        shadRend = ps.renderer;
        GetWobbleTarget();
    }

    public void Regened()
    {
        StartCoroutine(Regenerating());
    }

    public IEnumerator Regenerating()
    {
        // Destroy any incoming Power Ups that haven't been picked up yet for balancing
        if(inCore)
        {
            Director.coreScript.noBonus = true;
            Director.coreScript.DestroyBeams();
        }
        // Turn on invincibility
        invincAlpha = 1;
        invincGO.SetActive(true);
        yield return new WaitForSeconds(4);
        invinc = false;
        invincGO.SetActive(false);
        // Mark the death and bump up the regen number that each regen is twice as expensive
        died++;
        // Each regen costs twice as much as the one before: 1, 2, 4, 8 and so on after reset.
        regenNum *= 2;
    }

    // Increase the speed of the player upon reaching speed milestones
    public void IncreaseSpeed()
    {
        // Get faster based on its accel value, no need to get any faster if capped already
        if(defSpeedX >= PlayerData.accelAmt || !PlayerData.tutPlayed)
            return;
        defSpeedX += 0.35f;
    }

    // Find where the last cave section in the list is located and place the next section after that 
    public void CheckCave()
    {
        // Call which cave you're in and place a new one if you've reached the last one in the set
        if(playerTrans.position.z >= caveDist + 30)
            PlaceCaves();
    }

    public void CheckCore()
    {
        /* Slows down the gameplay as the player is about to enter a core sector,
         * stops being able to shoot and sets up the core scrape timer for efficient
         * screen shaking. Stops the shadow movement so it doesn't screw everything up.
         */
        if(playerTrans.position.z >= inCoreZ - 5)
        {
            coreSpeed = 0.38f;
            shadRend.enabled = false;
        }
        if(playerTrans.position.z >= inCoreZ) // If the player is in range of point to hit first core center
        {
            // Put the fire ball on the same Z plane to keep it glued to the player
            Vector3 v = Director.fireBallScript.tf.position;
            v.z = inCoreZ;
            Director.fireBallScript.tf.position = v;
            // Moves the next core trigger one cave section plus one core section ahead, so this
            // block runs once per core.
            inCoreZ += Caves.sectLength + Caves.coreSectLength;
            inCore = true;
            scraped = false;
            canShoot = true;
            coreSwitched = false;
        }
        if(inCore) // For making fire ball lose contact with each core gradually
            if(playerTrans.position.z >= inCoreZ - Caves.sectLength - 5) 
                inCore = false;
        /* Beat the music down and turn off the halo effect when the player is getting close to the core
         * to cover a one-time fade state (but not for starting at the ending of the game)
         */
        if(playerTrans.position.z >= coreChangeZ - coreBufferZ)
        {
            SunCam.sunScript.enabled = true;
            SunCam.flicker.enabled = false;
            SunCam.startFade = true;
        }
        // Begin bringing the beacon down when the player is close to the first core usage
        if(playerTrans.position.z >= coreChangeZ - 12 && !EchoLights.changingCore)
            StartCoroutine(CoreCave.CoreChange());
        /* Change the core whenever it is needed to, stagnate the spinners, reset the beacon,
         * close the threshold and change the env.
         */
        if(playerTrans.position.z >= coreChangeZ)
            coreChangeZ += (Caves.caveLength * Caves.cavesPerSect) + Caves.coreSectLength;
        // Runs every frame once this distance is passed, until ChangeEnv raises envChangeZ by a
        // full section.
        if(playerTrans.position.z >= envChangeZ + Caves.coreSectLength - 35)
            ChangeEnv(); // Change the environment lighting and package
    }

    public void ChangeEnv()
    {
        EchoLights.changingCore = false;
        // Closes the first opening for center access
        Director.doorIntroScript.OpenCoreDoor();
        // Increase the game world 
        Worlds.changeTime = 0.2f;
        // curSect indexes Caves.caveWorld, so the world list must have an entry for each section
        // reached.
        curSect++;
        envChangeZ += (Caves.caveLength * Caves.cavesPerSect) + Caves.coreSectLength;
        Worlds.curWorld = Caves.caveWorld[curSect];
        // setup the next world based on a list created in Caves
        Worlds.world[Worlds.curWorld].Setup();
        Director.coreScript.NextCore();
    }

    // Each time a new cave needs to be instantiated, place it to keep the cavelength
    public void PlaceCaves()
    {
        // oldCave is read only when there is a previous piece in this set; on the first piece it
        // keeps its last value.
        if(caveNum != 0)
            oldCave = Caves.caveSectionScripts[caveSectNum].caves[caveNum - 1];
        // Avoid checking if it is the first cave, no need to work hard if it isn't there
        if(firstPass)
            ;
        else if(Director.showHide)
            oldCave.SetActive(false);
        // When several of the caves have placed in a set, turn on the rest of the core elements
        if(caveNum < Caves.cavesPerSect - 1)
        {
            if(firstPass)
                ;
            else if(!coreSwitched)
            {
                coreSwitched = true;
                // Moves the core cave to the next core
                Vector3 coreP = coreCave.position;
                coreP.z = coreCave.position.z + Caves.sectLength + Caves.coreSectLength;
                coreCave.position = coreP;
            }
            // Point to next cave piece in the set of caves
            newCave = Caves.caveSectionScripts[caveSectNum].caves[caveNum + 1];
            if(Director.showHide)
                newCave.SetActive(true);
            // Throws in the obstacles, fuel and power up items to play with
            Caves.caveSectionScripts[caveSectNum].caveScripts[caveNum + 1].PlaceCoins();
            Caves.caveSectionScripts[caveSectNum].caveScripts[caveNum + 1].PlacePowerUps();
            caveNum++;
            Director.fogPlateScript.alpha = 1;
            // Places the new cave so it stays inline with where it should go
            float v = newCave.transform.position.z;
            Vector3 p = Director.fogPlateScript.tf.position;
            p.z = v;
            Director.fogPlateScript.tf.position = p;
            v = Director.fogPlateScript.tf.position.z + Caves.caveLength;
            Vector3 p2 = Director.fogPlateScript.fogPlateBack.position;
            p2.z = v;
            Director.fogPlateScript.fogPlateBack.position = p2;
            // Make sure the siren is turned off in upcoming worlds
            if(Caves.caveWorld[caveSectNum] != 1)
                siren.SetActive(false);
            v = Director.fogPlateScript.fogPlateBack.position.z - Caves.caveLength; // Move up the platform one caveLength
            Vector3 p3 = curEnv[nextEnv].transform.position;
            p3.z = v;
            curEnv[nextEnv].transform.position = p3;
            curEnv[nextEnv].SetActive(true); // Turn on the next environment object to refresh it
            // Switch between objects in the environment to avoid EXTEME LAG
            if(nextEnv == 0)
                nextEnv = 1;
            else
                nextEnv = 0;
        }
        else // Once all the piece has been placed in a set, change it up accordingly
        {
            oldCave = Caves.caveSectionScripts[caveSectNum].caves[caveNum];
            Director.doorIntroScript.CloseDoor(); // Close off the section with the debris blocker
            Director.coreScript.StartCore();
            // Reset the cave back to 0th piece
            caveNum = 0;
            caveSectNum++;
            // Reset back to the first set to create a seamless loop
            if(caveSectNum >= Caves.sectTotal)
            {
                // Looping starts again at set 1, not 0; ResetPlayer also starts at set 1.
                caveSectNum = 1;
                curSect = 0;
                Director.coreScript.makeLoop = true;
            }
            // Points to the first cave piece of the next set
            newCave = Caves.caveSectionScripts[caveSectNum].caves[caveNum];
            if(Director.showHide)
                newCave.SetActive(true);
            // Places the coins and power ups for the upcoming segment
            Caves.caveSectionScripts[caveSectNum].caveScripts[caveNum].PlaceCoins();
            // Power-ups go on piece 1 of the new set while coins go on piece 0, so each set needs
            // at least two pieces.
            Caves.caveSectionScripts[caveSectNum].caveScripts[caveNum + 1].PlacePowerUps();
            // The core section adds to caveDist on top of the usual caveLength below.
            caveDist += Caves.coreSectLength;
            // Make sure the siren doesn't show in the upcoming world
            if(Caves.caveWorld[caveSectNum] != 1)
                siren.SetActive(false);
            // Place the siren down to the last point in the sector creating a seamless loop
            if(!Director.coreScript.makeLoop)
            {
                Vector3 p = siren.transform.position;
                p.z = siren.transform.position.z + Caves.coreSectLength;
                siren.transform.position = p;
            }
            else // Put the siren at the beginning of the level to refresh it
            {
                Director.sirenScript.ResetSiren();
                float v = siren.transform.position.z - Caves.caveLength;
                Vector3 p = siren.transform.position;
                p.z = v;
                siren.transform.position = p;
                v = newCave.transform.position.y + 8;
                Vector3 sirenP = siren.transform.position;
                sirenP.y = v;
                siren.transform.position = sirenP;
            }
            Director.fogPlateScript.alpha = 1;
            // Sets the positions for the fog plates so they can be properly illuminated
            float u = Director.fogPlateScript.tf.position.z + Caves.caveLength;
            Vector3 p5 = Director.fogPlateScript.fogPlateBack.position;
            p5.z = u;
            Director.fogPlateScript.fogPlateBack.position = p5;
            u = newCave.transform.position.z - Caves.coreSectLength;
            Vector3 p3 = Director.fogPlateScript.tf.position;
            p3.z = u;
            Director.fogPlateScript.tf.position = p3;
            u = Director.fogPlateScript.tf.position.z + (Caves.caveLength + Caves.coreSectLength);
            Vector3 p4 = Director.fogPlateScript.fogPlateBack.position;
            p4.z = u;
            Director.fogPlateScript.fogPlateBack.position = p4;
            // Label the next set of core caves to be the same based on the currently loaded light pack
            if(Worlds.curWorld == 1)
                curEnv = Caves.caveEnv3;
            else if(Worlds.curWorld == 2)
                curEnv = Caves.caveEnv1;
            else if(Worlds.curWorld == 3)
                curEnv = Caves.caveEnv2;
            if(PlayerData.playTut) // Reset the tutorial world to the first one if done
            {
                curEnv = Caves.caveEnv1;
                PlayerData.playTut = false;
                curSect = 0;
            }
            u = Director.fogPlateScript.fogPlateBack.position.z - Caves.caveLength; // Move the platform up a caveLength
            Vector3 p2 = curEnv[nextEnv].transform.position;
            p2.z = u;
            curEnv[nextEnv].transform.position = p2;
            curEnv[nextEnv].SetActive(true); // Turn on the next set of core caves
            // Switch between the core objects to avoid LAG
            if(nextEnv == 0)
                nextEnv = 1;
            else
                nextEnv = 0;
        }
        caveDist += Caves.caveLength; // Increase the length of the caves to avoid more setup calls
        // Position the siren up one caveLength
        float v2 = siren.transform.position.z + Caves.caveLength;
        Vector3 p6 = siren.transform.position;
        p6.z = v2;
        siren.transform.position = p6;
        v2 = newCave.transform.position.y + 8;
        Vector3 p7 = siren.transform.position;
        p7.y = v2;
        siren.transform.position = p7;
        firstPass = false;
    }

    /* Wobbles the ship in the abyss like standing in the ocean mixed with some ship
     * banking to give the game some 'bank'.
     */
    public void Wobble()
    {
        shiftAngle = wantedY - curY;        
        playerModel.localRotation = Quaternion.Lerp(playerModel.localRotation, 
				Quaternion.Euler (-shiftAngle*18, 0, tarWobble), wobSpeed * Time.deltaTime);
        /* Wobbles up and down based on the direction the player is currently moving in. For example, moving up
         * will have a slight increase on how much the ship wobbles up and down as it turns. Uses a same interpolation
         * technique as the render tailing to avoid a sudden break.
         */
        Vector3 p = playerModel.localPosition;
        p.x = Mathf.SmoothDamp(playerModel.localPosition.x, -tarWob * 0.015f, ref xVelocity, 0.4f);
        playerModel.localPosition = p;
        // A new wobble target is picked only when the rounded roll angle equals the target
        // exactly. Targets are stored in the 0..360 range to match eulerAngles.
        if(Mathf.Round(playerModel.eulerAngles.z) == tarWobble)
            GetWobbleTarget();
    }

    /* Sets the ships target angle adjustment and a straight mirroring of the wobble
     * in order to bring the ship back to the center when it comes time later
     */
    public void GetWobbleTarget()
    {
        // The integer overload returns -35 to 34. tarWob keeps the signed value for the sideways
        // drift.
        tarWobble = Random.Range(-35, 35);
        tarWob = tarWobble;
        // Flips the angle to avoid the ship just spinning completely around
        if(tarWobble < 0)
            tarWobble += 360;
    }

    public void SetWeapon()
    {
        if(PlayerData.curWeapon == 1) // If the single shot is chosen
            weapon = (WeaponSingle)GameObject.Find("Weapons").GetComponent(typeof(WeaponSingle));
        else if(PlayerData.curWeapon == 2) // Burst Fire
            weapon = (WeaponBurst)GameObject.Find("Weapons").GetComponent(typeof(WeaponBurst));
        else if(PlayerData.curWeapon == 3) // Full Auto
            weapon = (WeaponFull)GameObject.Find("Weapons").GetComponent(typeof(WeaponFull));
        else if(PlayerData.curWeapon == 4) // Laser Blaster
            weapon = (WeaponLaser)GameObject.Find("Weapons").GetComponent(typeof(WeaponLaser));
    }

    /* Resets all the variables necessary for the player to start the game, including
     * placing them in the center place, turning off any special effects, and switching
     * to the proper environment.
     */
    public void ResetPlayer()
    {
        wantedSpeedX = 0;
        speedX = 0;
        EchoLights.playerExp.SetActive(false);
        playerModel.gameObject.SetActive(true);
        playerShad.gameObject.SetActive(true);
        nextEnv = 1;
        curEnv = Caves.caveEnv1;
        tryShoot = false;
        absoluteDeath = false;
        died = 0;
        regenNum = 1;
        SetWeapon();
        scrapTime = 12;
        scraped = false;
        CancelInvoke("IncreaseSpeed");
        coreSwitched = false;
        accelSpeed = 20;
        shiftSpeed = 0.07f;
        shiftNum = 2;
        // curY and wantedY begin equal, so the ship does not glide between lanes when the game
        // starts.
        curY = shiftArrayUp[shiftNum];
        wantedY = shiftArrayUp[shiftNum];
        startSpeed = 35;
        topSpeed = PlayerData.upAccelArray[PlayerData.upAccel];
        defSpeedX = startSpeed;
        playerModel.gameObject.SetActive(true);
        playerShad.gameObject.SetActive(true);
        canShoot = false;
        grind = 1;
        accel = 0;
        coreSpeed = 1;
        wantedSpeedX = 0;
        speedX = 0;
        dir = new Vector3(shiftArrayUp[shiftNum], 0, 0);
        thrustSpeed = 4;
        burningUp = false;
        // The rigidbody is frozen and has no gravity; the ship moves only through the transform
        // changes in MovePlayer.
        rb.constraints = RigidbodyConstraints.FreezeAll;
        rb.useGravity = false;
        oldCave = Caves.caveSectionScripts[1].caves[0];
        curSect = 1;
        caveDist = 0;
        // The first core and environment change come after one full set of caves; the core entry
        // point is 5 units further.
        coreChangeZ = Caves.caveLength * Caves.cavesPerSect;
        inCoreZ = (Caves.caveLength * Caves.cavesPerSect) + 5;
        envChangeZ = Caves.caveLength * Caves.cavesPerSect;
        inCore = false;
        inWormhole = false;
        endingWormhole = false;
        caveSectNum = 1;
        caveNum = 0;
        firstPass = true;
        // Make sure there's nothing else is making the player move
        CancelInvoke();
        Input.ResetInputAxes();
        inputX = 0;
        inputY = 0;
        dir.x = shiftArrayUp[shiftNum];
        playerTrans.eulerAngles = Vector3.zero;
        playerTrans.position = new Vector3(0, shiftArrayUp[shiftNum], -30);
        playerTrans.rotation = Quaternion.identity;
        targPos = playerTrans.position;
        dead = false;
        control = false;
        // Update does not run until StartPlayer enables the script.
        enabled = false;
    }

    // Allows the player to start moving and with input
    public void StartPlayer()
    {
        enabled = true;
        InvokeRepeating("IncreaseSpeed", 4, 1);
    }

    public void ControlMobile()
    {
        if(!control)
            return;
        // A swipe only moves the lane while dir.x is inside lanes 1..3. This keeps shiftNum within
        // 0..4, so shiftArrayUp is never indexed out of range.
        if(SwipeControl.swipeDir > 0 && dir.x <= shiftArrayUp[3]) // Slight issue with returning to the center
            shiftNum++;
        if(SwipeControl.swipeDir < 0 && dir.x >= shiftArrayUp[1])
            shiftNum--;
        dir.x = shiftArrayUp[shiftNum];
        SwipeControl.ClearSwipe();
        
        if(SwipeControl.powerOn && HUD.full)
            UsePower();
    }

    public void ControlMobileLate()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
            Director.optionsScript.QuitGame();
        if(SwipeControl.down)
        {
            if(!HUD.noFuel)
                Shoot();
            else if(!tryShoot)
                Audio.noAmmo.Play(); // Play the Empty sound ONLY ONCE rather than every LateUpdate
            tryShoot = true;
        }
        if(!SwipeControl.down)
        {
            StopShoot();
            weapon.shooting = false;
            weapon.shotNum = 1;
            tryShoot = false;
        }
        if(weapon.shooting && HUD.noFuel) // Have the player continue shooting
        {
            StopShoot(); // Otherwise the gun sound will die
            Audio.noAmmo.Play();
        }
    }

    public void ControlDesktop()
    {
        if(!control)
            return;
        inputX = Input.GetAxis("Horizontal");
        inputY = Input.GetAxis("Vertical");
        // Same bound as on mobile: a key press can only step the lane from inside 1..3 to at most
        // 0 or 4.
        if(Input.GetKeyDown(KeyCode.UpArrow) && dir.x <= shiftArrayUp[3])
                shiftNum++;
        if(Input.GetKeyDown(KeyCode.DownArrow) && dir.x >= shiftArrayUp[1])
                shiftNum--;
        dir.x = shiftArrayUp[shiftNum];
    }

    public void ControlDesktopLate()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
            Director.optionsScript.QuitGame();
        if(Input.GetKeyDown(KeyCode.P))
            Director.dirScript.PauseGame();
        if(Input.GetKey(KeyCode.X))
        {
            if(!HUD.noFuel)
                Shoot();
            else if(!tryShoot)
                Audio.noAmmo.Play(); // Play the Empty sound ONLY ONCE rather than every LateUpdate
            tryShoot = true;
        }
        // Use the power up once the meter is full
        if(Input.GetKey(KeyCode.Z) && HUD.full)
            UsePower();
        if(Input.GetKeyUp(KeyCode.X))
        {
            StopShoot();
            weapon.shooting = false;
            weapon.shotNum = 1;
            tryShoot = false;
        }
        if(weapon.shooting && HUD.noFuel) // Have the player continue shooting
        {
            Audio.noAmmo.Play();
            StopShoot(); // Otherwise the gun sound will die
        }
    }

    /* Moves the player's ship around inside the gameplay to where they have
     * plotted their location and direction to be as well as doing all other time
     * based calculations to make the game state consistent.
     */
    public void MovePlayer()
    {
        // Worked example: defSpeedX 35, accel 0, grind 1 and coreSpeed 0.38 give a target speed of
        // 13.3. Near a core, coreSpeed is what slows the ship.
        wantedSpeedX = (defSpeedX + accel) * grind * coreSpeed;
        // SmoothDamp eases speedX toward the target over about 0.3 seconds, so changes of speed
        // never jump.
        speedX = Mathf.SmoothDamp(speedX, wantedSpeedX, ref velX, 0.3f);
        // In a core the lane is clamped to 1..3, so the edge lanes cannot be reached and no scrape
        // happens there.
        if(inCore)
        {
            if(shiftNum <= 1)
                shiftNum = 1;
            if(shiftNum >= 3)
                shiftNum = 3;
        }
        // Moves the ship around the final direction chosen twice above
        wantedY = dir.x;
        // curY chases the lane height; shiftSpeed is set to 0.07 at reset, so a lane change
        // completes within a few frames.
        curY = Mathf.SmoothDamp(curY, wantedY, ref velY, shiftSpeed);
        tf.position = new Vector3(
            tf.position.x,
            curY,
            tf.position.z);
        tf.Translate(new Vector3(0, 0, speedX) * Time.deltaTime);
        /* Scrape the player's ship when they hit the borders to prevent climbing/going 
         * around the edges, but don't scrape the player off if they're in the core
         */
        if(!inCore && Mathf.Round(curY) == shiftArrayUp[0])
        {
            if(!invinc && !PowerUps.shieldOn)
                Scrape();
            shiftNum = 1;
        }
        if(!inCore && Mathf.Round(curY) == shiftArrayUp[4])
        {
            if(!invinc && !PowerUps.shieldOn)
                Scrape();
            shiftNum = 3;
        }
        // Make the player glow when in invincible mode
        if(invinc)
            invincMat.SetVector("_echoRGBA", new Vector4(1, 1, 1, 
                Mathf.PingPong(Time.time * 4, invincAlpha)));
        // Set the reference y point in each world's main light to be the same as the player's
        if(Worlds.curWorld == 1)
        {
            Vector3 p = EchoLights.mainPointTF.position;
            p.y = 5.5f;
            EchoLights.mainPointTF.position = p;
        }
        else if(Worlds.curWorld == 3)
        {
            Vector3 p = EchoLights.mainPointTF.position;
            p.y = 33.7f;
            EchoLights.mainPointTF.position = p;
        }
        else if(Worlds.curWorld == 4)
        {
            Vector3 p = EchoLights.mainPointTF.position;
            p.y = 21.45312f;
            EchoLights.mainPointTF.position = p;
        }
        else if(Worlds.curWorld == 5)
        {
            Vector3 p = EchoLights.mainPointTF.position;
            p.y = -2.264053f;
            EchoLights.mainPointTF.position = p;
        }
    }

    public void CheckDev()
    {
        if(Input.GetKey(KeyCode.Alpha1))
            defSpeedX = startSpeed;
        if(Input.GetKey(KeyCode.Alpha2))
            defSpeedX = topSpeed;
        if(Input.GetKey(KeyCode.Alpha3))
            defSpeedX = topSpeed - (topSpeed * 0.25f);
        if(Input.GetKeyDown(KeyCode.Alpha4))
            if(invinc)
                invinc = false;
            else
                invinc = true;
        if(Input.GetKey(KeyCode.Alpha5))
            defSpeedX = topSpeed * 8;
        if(Input.GetKeyDown(KeyCode.Alpha6))
            if(Director.coreScript.devDestroy == false)
                Director.coreScript.devDestroy = true;
            else
                Director.coreScript.devDestroy = false;
    }

    public void Shoot()
    {
        // A fresh burst sets nextFire to 10 before the coroutine starts. A continuing burst keeps
        // its own timing.
        if(!weapon.shooting)
            weapon.nextFire = 10;
        StartCoroutine(weapon.Shoot());
    }

    public void StopShoot()
    {
        weapon.StopShoot();
    }

    public void UsePower()
    {
        // Only one power-up can be active; a full meter is ignored while one is running.
        if(HUD.pupOn != true)
        {
            StartCoroutine(PowerUps.pupScript[PlayerData.curPup].PowerUp());
            HUD.hudScript.UsePowerUp();
        }
    }

    public void Update()
    {
        // The fire ball is restarted once the ship passes it inside a core, so the ship never gets
        // stuck ahead of it.
        if(inCore) // Move up the fire ball once the player passes its position to avoid getting stuck ahead of fire ball
            if(fireBall.position.z <= tf.position.z)
                StartCoroutine(Director.fireBallScript.StartFireBall());
        if(!dead && !Director.paused && !Menus.inMenu)
        {
            if(OS.platform == 0)
                ControlDesktop();
            else if(OS.platform == 1)
                ControlMobile();
            MovePlayer();
        }
        // Thruster, shadow, wobble and the distance checks still run while dead or paused, so
        // caves and cores keep working.
        SetThruster();
        SetShadow();
        Wobble();
        CheckCore();
        CheckCave();
    }

    public void LateUpdate()
    {
        if(OS.platform == 0)
            ControlDesktopLate();
        else if(OS.platform == 1)
            ControlMobileLate();
    }

    public void Die()
    {
        // The ship dies only once. Invincibility blocks death outside a core unless absoluteDeath
        // (the core energy) is set; inside a core any hit that is not already fatal kills.
        if((!dead && (!invinc || absoluteDeath)) || (!dead && inCore))
        {
            Director.playingGame = false;
            Menus.optionsMenu.Hide();
            weapon.StopShoot();
            GameObject.Find("CameraGame").camera.fieldOfView = Camera2D.defFOV;
            absoluteDeath = false;
            HUD.pupOn = false;
            HUD.full = false;
            Director.hudScript.CancelInvoke("UsingPowerUp");
            laserGO.SetActive(false);
            Director.hudScript.SetEmpty();
            Audio.audioScript.FadeOut(Audio.m_game);
            Audio.exp3.Play();
            Audio.mgun.Stop();
            Audio.lgun2.Stop();
            dead = true;
            enabled = false;
            partDebris.Play(true);
            // Hiding the model and shadow leaves the debris effect at the spot where the ship
            // died.
            playerModel.gameObject.SetActive(false); // Turn off the player's model when jettisoning to stay on spawn and prevent wobble issues
            playerShad.gameObject.SetActive(false);
            CameraShake.Shake(0.001f, 0.15f);
            EchoLights.playerExp.SetActive(true);
            PowerUps.StopAll(); // Turn off anything that might be running
            StartCoroutine(Director.dirScript.Die());
        }
    }

    public void SetThruster()
    {
        Quaternion q = thrustPar.rotation;
        Vector3 eu = q.eulerAngles;
        eu.z = 0;
        q.eulerAngles = eu;
        thrustPar.rotation = q;
    }

    public void GetThrusterTarget()
    {
        tarThruster = Random.Range(0.1f, 1.5f);
    }

    // Moves the shadow under the player based on their height and scales it up and down with predictable movement
    public void SetShadow()
    {
        float v = 0.01f;
        Vector3 p = playerShad.position;
        p.y = v;
        playerShad.position = p;
        
        // Adds movement to the shadow so that it moves up and down independently of the ship to make the game feel more dynamic
        shadScale = 0.65f + (tf.position.y * 0.1f);
        // The shadow's local offset grows with the ship's height: at lane height 4 it sits 6.6
        // along x and -0.8 along z.
        v = (tf.position.y * 1.65f);
        Vector3 ev = playerShad.localPosition;
        ev.x = v;
        playerShad.localPosition = ev;
        v = (tf.position.y * -0.2f);
        Vector3 ev2 = playerShad.localPosition;
        ev2.z = v;
        playerShad.localPosition = ev2;
        if(inCore || inWormhole)
            shadRend.enabled = false;
        else
            shadRend.enabled = true;
    }

    /* Player is colliding with something on the borders, meaning they're taking damage. Shakes
     * the camera so the player knows they're being hurt and checks to see if the player has any lives
     * left over to see if they have to jettison or the entire game is over
     */
    public void Scrape()
    {
        Director.fireBallScript.Scraped();
        // A second scrape while scraped is still set destroys the ship, but only if the current
        // lane is an edge lane. The first scrape only arms the flag.
        if(scraped)
            if(shiftNum == 0 || shiftNum == 4)
                Die();
        scraped = true;
        if(!scraping)
            CameraShake.Shake(0.002f, 0.05f);
        // Each scrape restarts the leeway count. ScrapTimer clears scraped after scrapTime ticks
        // of one second (12 seconds after reset).
        scrapCount = 0;
        // The IsInvoking check stops a second repeating timer from being started; the running one
        // keeps ticking.
        if(!IsInvoking("ScrapTimer"))
            InvokeRepeating("ScrapTimer", 0.01f, 1);
    }

    /* Make sure the player can be safe after a leeway scraping period and no longer has
     * to worry about instantly jettisoning
     */
    public void ScrapTimer()
    {
        scrapCount++;
        if(scrapCount >= scrapTime)
            scraped = false;
    }

    // Handles running into the main environment when necessary
    public void OnCollisionEnter(Collision collider)
    {
        // While a wormhole is ending, all collisions are ignored.
        if(!endingWormhole)
        {
            // Hitting the core energy sets absoluteDeath before Die runs.
            if(collider.gameObject.name == "CoreEnergyCol")
                absoluteDeath = true;
            // With shield or invincibility active, atmosphere, fire and mine colliders do no harm
            // and mines are destroyed. Any other collider still calls Die, which then decides by
            // its own flags.
            if(PowerUps.shieldOn || invinc)
                if(collider.gameObject.name == "Col_Atmo" || collider.gameObject.name == "Col_Fire" || collider.gameObject.name == "Col_Mine")
                {
                    if(collider.gameObject.name == "Col_Mine")
                        collider.gameObject.SendMessage("Destroyed");
                }
                else
                    Die();
            else
            {
                if(collider.gameObject.name == "Col_Mine")
                    collider.gameObject.SendMessage("Destroyed");
                Die();
            }
        }
    }
}
