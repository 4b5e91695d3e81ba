/*
 * Drives one breakable beam of a core. SetSize resets the beam and fits its scale, collider and
 * flash to a stack of one, two or three beams. Damage moves and tints a hit flash, and BlowUp
 * knocks the two caps loose with explosion force and reports to Director.coreScript. Awake must
 * run first, since every other method uses the children and components it caches. SetSize keeps
 * the cap rigidbodies frozen, so the caps stay in place until BlowUp frees them.
 */
using UnityEngine;

[System.Serializable]
public class CoreBeam : MonoBehaviour {

    private Transform tf,coreBeam,coreBeamCenter,capT,capB;

    private Rigidbody capTrb,capBrb;

    private Spin spinTop,spinBot;
    private BoxCollider col;
    private GameObject beam;

    //take damage and stuff
    private float radius = 2000;
    /// <summary>
    /// Explosion radius and force that BlowUp passes to AddExplosionForce for both caps.
    /// </summary>
    private float power = 5100;
    private Vector3 explosionPosTop,explosionPosBot;
    private TakeDamage takeDamage;
    public bool isDestroyed;

    /// <summary>
    /// Same TakeDamage component on Beam as takeDamage; SetSize clears its isDestroyed flag.
    /// </summary>
    private TakeDamage td;

    private Transform flash;
    private float flashColor;

    private int ignoreLayer, defLayer;

	public virtual void Awake () {
	
        //Layers
        ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
        defLayer = LayerMask.NameToLayer("TakeDamage");

        //tf's
        tf = transform;
        coreBeamCenter = tf.Find("CoreBeamCenter");
        capT = tf.Find("CapTop");
        capB = tf.Find("CapBot");

        //real quick, set rigidbodies
        capTrb = (Rigidbody)capT.GetComponent(typeof(Rigidbody));
        capBrb = (Rigidbody)capB.GetComponent(typeof(Rigidbody));

        //beam
        beam = tf.Find("Beam").gameObject;
        td = (TakeDamage)beam.GetComponent(typeof(TakeDamage));

        //collar
        col = (BoxCollider)beam.GetComponent(typeof(BoxCollider));

        //take damage
        takeDamage = (TakeDamage)beam.GetComponent(typeof(TakeDamage));

        //flash
        flash = tf.parent.Find("BeamFlash");

        //get the top and bottom spinclocks
        spinTop = (Spin)capT.GetComponent(typeof(Spin));
        spinBot = (Spin)capB.GetComponent(typeof(Spin));
	}

    public virtual void Start() {
        //stop spinning the caps
        spinTop.enabled = false;
        spinBot.enabled = false;
    }

    public virtual void SetHP(float _HP) {
        takeDamage.HP = _HP;
    }

    public virtual void Damage() {
        //real quick, set the flash
        flash.position = new Vector3(flash.position.x, takeDamage.damagePos.y, flash.position.z);
        flash.LookAt(GameObject.Find("CameraGame").transform);
        //update color
        Director.coreScript.flashColor = Random.Range(.3f, 1f);
        Director.coreScript.flashSize = Random.Range(.3f, 1f);
    }

    public virtual void BlowUp() {

        //only do it if they are alive!
        //this is to prevent bugs with the ending
        if (!Player.dead) {
            //set the flash
            Director.coreScript.exp.position = new Vector3(Director.coreScript.exp.position.x, (tf.position.y + col.center.y), Director.coreScript.exp.position.z);
            Director.coreScript.expPart.Play();

            //sound
            Audio.exp3.Play();

            //blow up the caps
            explosionPosTop = tf.position + new Vector3(-10, 2, 32);
            explosionPosBot = tf.position + new Vector3(-16, -6, 45);

            //hide the beam and collar
            coreBeamCenter.gameObject.SetActive(false);

            //fix layer for fun
            beam.layer = ignoreLayer;

            //recontrain constraints
            capTrb.constraints = RigidbodyConstraints.None;
            capBrb.constraints = RigidbodyConstraints.None;

            //make them blow up!
            capTrb.AddExplosionForce(power,explosionPosTop,radius,20);
            capBrb.AddExplosionForce(power,explosionPosBot,radius,25);

            //destroy it
            isDestroyed = true;

            //tell the parent you're wrecked.
            Director.coreScript.CheckDestroyed();
        }
    }

    /// <summary>
    /// Restores a beam to whole and fits it to a stack of _size beams. Example for size 2: scale y
    /// 5, top cap at 4.2, collider height 5 - 1.5 = 3.5 centered at 1.75, and the beam raised to
    /// 0.7. Sizes other than 1 to 3 get only the reset and the flash doubling. Size 1 does not set
    /// the beam's local position, so it keeps whatever value it had before.
    /// </summary>
    public virtual void SetSize(int _size) {

        td.isDestroyed = false;

        isDestroyed = false;

        //reconstrain the rigidbodies
        capTrb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        capBrb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;

        beam.layer = defLayer;

        //un-hide the beam and collar
        coreBeamCenter.gameObject.SetActive(true);

        //reset rotation
        capT.localRotation = Quaternion.identity;
        capB.localRotation = Quaternion.identity;

        //reset positions
        capT.localPosition = Vector3.zero;
        capB.localPosition = Vector3.zero;

        //then set the core beam scale
        if (_size == 1) {
            coreBeamCenter.localScale = new Vector3(coreBeamCenter.localScale.x,10f,coreBeamCenter.localScale.z);
            capT.localPosition = new Vector3(0,9.2f,0);
            col.size = new Vector3(col.size.x,coreBeamCenter.localScale.y,col.size.z);
            col.center = new Vector3(col.center.x,col.size.y/2,col.center.z);

            flash.localScale = Vector3.one * 10;
            flash.localPosition = new Vector3(flash.localPosition.x,coreBeamCenter.localScale.y,flash.localPosition.z);

        } else if (_size == 2) {
            coreBeamCenter.localScale = new Vector3(coreBeamCenter.localScale.x,5,coreBeamCenter.localScale.z);
            capT.localPosition = new Vector3(0,4.2f,0);
            col.size = new Vector3(col.size.x,coreBeamCenter.localScale.y - (coreBeamCenter.localScale.y * .3f),col.size.z);
            col.center = new Vector3(col.center.x,col.size.y/2,col.center.z);
            beam.transform.localPosition = new Vector3(beam.transform.localPosition.x,(0.7f),beam.transform.localPosition.z);

            flash.localScale = Vector3.one * 10;
            flash.localPosition = new Vector3(flash.localPosition.x,flash.localScale.y/2,flash.localPosition.z);


        } else if (_size == 3) {
            coreBeamCenter.localScale = new Vector3(coreBeamCenter.localScale.x,3.333333f,coreBeamCenter.localScale.z);
            capT.localPosition = new Vector3(0,2.933333f,0);
            col.size = new Vector3(col.size.x,coreBeamCenter.localScale.y - ((coreBeamCenter.localScale.y * .3f)),col.size.z);
            col.center = new Vector3(col.center.x,col.size.y/2,col.center.z);
            beam.transform.localPosition = new Vector3(beam.transform.localPosition.x,(0.5f),beam.transform.localPosition.z);

            flash.localScale = Vector3.one * 10;
            flash.localPosition = new Vector3(flash.localPosition.x,flash.localScale.y/2,flash.localPosition.z);
        }

        // The flash always ends at twice its branch scale, 20 for sizes 1 to 3, and centered at
        // half the beam height (5, 2.5 or about 1.67), overriding the y set in the branches.
        flash.localScale *= 2;
        flash.localPosition = new Vector3(flash.localPosition.x,coreBeamCenter.localScale.y/2,flash.localPosition.z);
    }
	
	public virtual void Main () {
	}
}
