using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoreCave : MonoBehaviour {

    public Color coreAmb;
    [System.NonSerialized]
    private static Color coreFogColorStart;
    [System.NonSerialized]
    private static Color coreFogColorEnd;
    [System.NonSerialized]
    private static Color coreAmbColor;

    /// <summary>
    /// Rows 0 to 11 are core levels; column 0 is the beam count and column 1 the HP per beam.
    /// </summary>
    private int[,] coreTier = new int[12,2];
    /// <summary>
    /// Sized 4 so the beams can be indexed 1 to 3; slot 0 stays empty.
    /// </summary>
    private CoreBeam[] beamScripts = new CoreBeam[4];
    private GameObject[] beams = new GameObject[4];
    private Core coreScript;
    public int coreNum;

    public bool noBonus;
    public bool makeLoop;
    public int numOfBeams;

    //let's name globals
    public bool isDestroyed;
    public Transform tf;
    public GameObject coreEnergy;
    public GameObject coreEnergyCol;
    public GameObject coreBeam;
    private Material beamMat, energMat;
    private float beamOffset;
    private ParticleSystem coreDebris;
    public int bonus;

    //layers
    private int ignoreLayer, defLayer;

    public ParticleSystem expPart;
    public Transform exp;

    public float flashColor;
    public float flashSize;
    private Material flashMat;
    private Transform flash;
    private GameObject flashGO;

    public bool devDestroy;


	public virtual void Awake () {
	
        //Layers
        ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
        defLayer = LayerMask.NameToLayer("Default");

        //tf's
        tf = transform;

        exp = tf.Find("Exp");
        expPart = (ParticleSystem)exp.GetComponent(typeof(ParticleSystem));
        //colors
        coreFogColorStart = new Color(0.51953125f, 0.70703125f, 0.83984375f,0);
        coreFogColorEnd = new Color(0.266f, 0.45f, 0.578f,0);
        coreAmbColor = coreAmb;

        //find the local energy (was coreEnergy, but that is global now
        coreEnergy = GameObject.Find("CoreEnergy");
        coreEnergyCol = GameObject.Find("CoreEnergyCol");

        //find local beam and set the core
        coreBeam = tf.Find("Core").Find("CoreBeam").gameObject;
        coreScript = (Core)tf.Find("Core").GetComponent(typeof(Core));

        //init some junk
        InitCoreTier();

        for (int i = 1; i <= 3; i++) {
            // Beams are found by global name, so only one set named CoreBeam1 to CoreBeam3 may
            // exist in the scene.
            beams[i] = GameObject.Find("CoreBeam" + i);
            //beam script variable
            beamScripts[i] = ((CoreBeam)GameObject.Find("CoreBeam" + i).GetComponent(typeof(CoreBeam)));
        }

        //beam finder
        beamMat = GameObject.Find("CoreBeamMat").renderer.sharedMaterial;

        //find energy mat
        energMat = GameObject.Find("CoreEnergyMat").renderer.sharedMaterial;

        //coredebuis
        coreDebris = (ParticleSystem)tf.Find("Core").Find("CoreDebris").GetComponent(typeof(ParticleSystem));

        //flash
        flash = tf.Find("Core").Find("CoreBeam").Find("BeamFlash");
        flashGO = flash.gameObject;
        flashMat = flash.renderer.material;
    }

    public virtual void StartCore() {
        //energy flasher
        beamOffset = 0;

        //make flash material invisible
        flashColor = 0;
        flashMat.SetColor("_TintColor", new Color(.5f,.5f,.5f,0));
        flashGO.SetActive(true);

        //update beams
        for (int i = 1; i <= 3; i++) beamScripts[i].isDestroyed = false;
        isDestroyed = false;

        //enable scripts
        coreScript.enabled = true;
        this.enabled = true;
    }

    public virtual void Update() {

        if (Player.inCore && devDestroy) {
            for (int i = 1; i <= 3; i++) beamScripts[i].BlowUp();
        }

        //energy flasher
        beamOffset += 1*Time.deltaTime;
        // The offset grows without bound; the shader takes it as a UV scroll amount.
        beamMat.SetVector("_echoUV", new Vector4(0.0f, beamOffset, 0.0f, 0.0f));
        energMat.SetVector("_echoUV", new Vector4(beamOffset, beamOffset, 0.0f, 0.0f));

        //make the flash go away if it's visible
        if (flashColor > 0) {
            flashColor -= 5 * Time.deltaTime;
            flashMat.SetColor("_TintColor", new Color(.5f,.5f,.5f,flashColor));
            flash.localScale = new Vector3(flashSize * 50, flashSize * 50, flashSize * 90);
        }
    }

    public virtual void CheckDestroyed() {
        // Begins as destroyed and clears on any live beam, so an empty loop counts as destroyed.
        isDestroyed = true;

        //check it
        for (int i = 1; i <= coreTier[coreNum-1,0]; i++) {
            //if that beam is not destroyed, set it to false!
            if (!beamScripts[i].isDestroyed) isDestroyed = false;
        }

        //if destroyed,destroy it!
        if (isDestroyed) DestroyCore();
    }

    public virtual void DestroyBeams() {
        for (int i = 1; i <= coreTier[coreNum-1,0]; i++) if (!beamScripts[i].isDestroyed) beamScripts[i].BlowUp();
    }

    public virtual void DestroyCore() {

        // Reaching here while dead revives the player instead of doing the first-run tutorial
        // step.
        if (Player.dead) {
            Player.dead = false;
            Player.invinc = false;
        } else {

            if (!PlayerData.tutPlayed) {
                PlayerData.SetTutPlayed();

                //destroy the tuts
                GameObject.Find("CameraTutorial").SendMessage("HideAllTuts");
                GameObject.Find("CameraTutorial").SetActive(false);
            }
        }

        //kill mainPoint light
        EchoLights.mainPoint.SetActive(false);


        //sound
        Audio.exp1.Play();

        flashGO.SetActive(false);

        //reset player core speed
        Player.coreSpeed = 1;

        //set energy
        coreDebris.Play();

        coreEnergy.SetActive(false);
        coreEnergyCol.layer = ignoreLayer;

        //set the firestarter bonus prize
        Director.fireBallScript.tf.position = tf.position;
        // Places the fireball at the core's x and z and at a fixed height of 4.
        Director.fireBallScript.tf.position = new Vector3(Director.fireBallScript.tf.position.x, 4, Director.fireBallScript.tf.position.z);
        Director.fireBallScript.gameObject.SetActive(true);



        //destroy
        isDestroyed = false;

        //shake dat camera good...
        CameraShake.Shake(.00055f,.1f);

        //stop updating
        coreScript.enabled = false;

        //when there are only 2 caves, a loop is made, so sections would never be
        //made this might be a little buggy (maybe) with > 2....see how it goes
        if (makeLoop) {
            Caves.LoopSections();
            makeLoop = false;
        }

        //run a little outrun music
        if (!noBonus) {
            StartCoroutine(Director.outrunScript.OpenMenu());
        }

        noBonus = false;

        //increase bonus by 50%
        bonus = (int)(bonus * 1.5f);

        //limit to 100,00 - I am serious about that one.
        if (bonus >= 100000) bonus = 100000;

        //lastly, stop running this script
        this.enabled = false;
    }

	public static IEnumerator CoreChange () {
        
        Worlds.DisableAllWorlds();
        Worlds.changeTime = 1.25f;

        //fade!
        Worlds.FadeFogColorLoop(coreFogColorStart,coreFogColorEnd);
        Worlds.FadeAmbColor(coreAmbColor);

        yield return new WaitForSeconds(.5f);

        EchoLights.SetCore();
    }

    public virtual void ResetCore() {
        //set start location based from above
        tf.position = new Vector3(tf.position.x,tf.position.y,0 - Caves.coreSectLength/2);

        //destroy the core script
        coreScript.enabled = false;

        noBonus = false;

        flashGO.SetActive(true);
        flashColor = 0;
        flashMat.SetColor("_TintColor", new Color(.5f,.5f,.5f,flashColor));
        // Starting bonus; DestroyCore grows it from here.
        bonus = 500;

        makeLoop = false;

        //destroy script
        this.enabled = false;
        isDestroyed = false;

        //set the center to true
        coreNum = 1;

        NextCore();

        gameObject.SetActive(true);
    }

    public virtual void NextCore() {

        //enable collider so the person can dig "into" it
        coreEnergy.SetActive(true);
        coreEnergyCol.layer = defLayer;

        //call the beam script func
        SetBeams(coreNum);

        //add a core number
        if (coreNum < 11) coreNum++;
    }

    /// <summary>
    /// _coreNum must be 0 to 11, a valid coreTier row.
    /// </summary>
    public virtual void SetBeams(int _coreNum) {

        //disable ALL beams
        for (int i = 1; i <= 3; i++) beams[i].SetActive(false);

        //set the number of beams
        numOfBeams = coreTier[_coreNum,0];

        for (int i = 1; i <= numOfBeams; i++) {
            //enable the correct beams
            beams[i].SetActive(true);

            //set the healthpoints of the beam
            beamScripts[i].SetHP(coreTier[_coreNum,1]);

            //set the size of the thing, and in the process, reset it
            beamScripts[i].SetSize(numOfBeams);
        }

        // Beams are stacked in steps of 10 divided by the beam count, matching the heights set in
        // SetSize.
        if (numOfBeams == 1) {
            beams[1].transform.localPosition = new Vector3(beams[1].transform.localPosition.x,0,beams[1].transform.localPosition.z);

        } else if (numOfBeams == 2) {
            beams[1].transform.localPosition = new Vector3(beams[1].transform.localPosition.x,0,beams[1].transform.localPosition.z);
            beams[2].transform.localPosition = new Vector3(beams[2].transform.localPosition.x,5,beams[2].transform.localPosition.z);
        } else if (numOfBeams == 3) {
            beams[1].transform.localPosition = new Vector3(beams[1].transform.localPosition.x,0,beams[1].transform.localPosition.z);
            beams[2].transform.localPosition = new Vector3(beams[2].transform.localPosition.x,3.3333333f,beams[2].transform.localPosition.z);
            beams[3].transform.localPosition = new Vector3(beams[3].transform.localPosition.x,6.6666665f,beams[3].transform.localPosition.z);
        }
    }

    /// <summary>
    /// HP rises within each tier, and each new tier starts lower but with more beams.
    /// </summary>
    public virtual void InitCoreTier() {
        //tier one: 1 beam each
        coreTier[0,0] = 1;
        coreTier[0,1] = 50;

        coreTier[1,0] = 1;
        coreTier[1,1] = 100;

        coreTier[2,0] = 1;
        coreTier[2,1] = 150;

        coreTier[3,0] = 1;
        coreTier[3,1] = 200;

        //tier two: 2 beams each
        coreTier[4,0] = 2;
        coreTier[4,1] = 100;

        coreTier[5,0] = 2;
        coreTier[5,1] = 150;

        coreTier[6,0] = 2;
        coreTier[6,1] = 200;

        coreTier[7,0] = 2;
        coreTier[7,1] = 250;

        //tier three: 3 beams each
        coreTier[8,0] = 3;
        coreTier[8,1] = 150;

        coreTier[9,0] = 3;
        coreTier[9,1] = 200;

        coreTier[10,0] = 3;
        coreTier[10,1] = 250;

        coreTier[11,0] = 3;
        coreTier[11,1] = 300;
    }

    public virtual void Main() {

    }
}
