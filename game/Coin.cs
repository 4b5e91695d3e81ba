/*
 * A pooled coin that spins, checks pickup distance against the player each frame, and flies toward
 * a camera-local target once collected. Magnet mode widens the pickup range and pulls the coin
 * toward the player. When its shine object falls 20 units behind the player, the coin resets
 * itself and returns to its ObjectPool. Collection unparents the shine, so the return test is
 * measured from the pickup spot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Coin : MonoBehaviour {
	
	public bool collected;
	Transform coin;
	
	GameObject prefab;
	public Transform tf;
	[System.NonSerialized]
	public static ArrayList coinArray;
	public int id;
	
	Vector3 dist;
	float sqr;
	float collectDist = 1.25f;
	bool attract;
	float randDelay;

	public Vector3 origPos;
	Renderer coinRend;
	Renderer shineRend;
	public Transform shine;
	float shineScale;
	Vector3 coinTarg;
	
	Transform caves;
	
	public Transform coinString;
	
	public bool inUse;
	public ObjectPool pool;
	public GameObject go;
	public Coin script;
	public Transform cam;
	
    public virtual void Awake () {
    	cam = GameObject.Find("CameraGame").transform;
    	caves = GameObject.Find("Caves").transform;
    	tf = transform;
 		go = gameObject;
		script = go.GetComponent(typeof(Coin)) as Coin;
 		coinRend = tf.renderer;
 		shine = tf.Find("Shine");
 		shineRend = shine.renderer;
 		shineRend.enabled = false;
		shineScale = 4;
 		// The target is in camera-local space, which is why collected coins move in localPosition
 		// after being parented to the camera.
 		coinTarg = cam.Find("CoinTarget").localPosition;
    }

    public virtual void ResetObject () {
		collected = false;
		coinRend.enabled = true;
		tf.parent = null;
		shine.parent = tf;
		shine.localPosition = Vector3.zero;
		shineScale = 4;
 		shine.localScale = new Vector3(shineScale, shineScale, shineScale);
		shineRend.enabled = false;
		attract = false;
		collectDist = 1.25f;
		tf.localRotation = Quaternion.identity;
		randDelay = Random.Range(0.1f, 1.5f);
	}

	public virtual void ResetCoin () {
		collected = false;
		coinRend.enabled = true;
		tf.parent = null;
		shine.parent = tf;
		shine.localPosition = Vector3.zero;
		shineScale = 4;
 		shine.localScale = new Vector3(shineScale, shineScale, shineScale);
		shineRend.enabled = false;
		attract = false;
		collectDist = 1.25f;
		tf.localRotation = Quaternion.identity;
		randDelay = Random.Range(0.1f, 1.5f);
	}
	
	public virtual void RotateCoin () {
		tf.Rotate((Vector3.up * Time.deltaTime) * 300);
	}
	
	public virtual void Update () {
		RotateCoin();
		if (!Player.disabled) {
			if (!collected) {
				CheckCollect();
			}
		}
		if (collected) {
			tf.localPosition = Vector3.MoveTowards(tf.localPosition, coinTarg, 80 * Time.deltaTime);
		}
		// The shine stays where the coin was picked up, so collected coins are recycled once the
		// player has passed that point.
		if (shine.position.z < (Player.tf.position.z - 20)) {
			ResetCoin();
			pool.BackToPool(script);
		}
	}
	
	public virtual void CheckCollect () {
		dist = Player.tf.position - tf.position;
		sqr = dist.sqrMagnitude;
			// 80 is a squared distance, about 8.9 units; once attract is set it stays on until a
			// reset.
			if (PowerUps.magnetOn && sqr <= 80) {
				attract = true;
				collectDist = 6;
			}
			else {
				collectDist = 1.25f;
			}
		if (attract) {
			tf.position = Vector3.MoveTowards(tf.position, Player.tf.position, (Player.speedX * 1.1F) * Time.deltaTime);
		}
		// The squared distance is compared with collectDist directly, so the default 1.25 collects
		// a coin within about 1.12 units.
		if (!(sqr > collectDist)) {
			Collect();
		}
	}
	
	public virtual void Collect () {
		// The guard stops a second collection from adding another coin to the HUD.
		if (!collected) {
			tf.parent = cam;
			collected = true;
			shine.parent = null;
			attract = false;
			
			Director.hudScript.GotCoin();
		}
	}
}
