/*
 * Flies an enemy ship forward at a fixed speed while its "ship_enemy" child rolls toward random
 * angles and slides sideways against each roll. Awake caches the child parts, Start sets 40 HP and
 * nudges the height, and Update drives both motions each frame. The Die coroutine plays the
 * explosion, moves the object onto the "IgnoreAll" layer and hides the hull, then turns the
 * component off 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyShip : MonoBehaviour {
	Transform tf;
	Transform ship;
	float speed;
	float tarWobble;
	float tarWob;
	float wobSpeed;
	float xVelocity;
	
	TakeDamage takeDamage;
	
	GameObject go;
	int ignoreLayer;
	GameObject expLight;
	ParticleSystem exp;
	Renderer shipRend;

	public virtual void Awake () {
		tf = transform;
		ship = tf.Find("ship_enemy");
		go = gameObject;
		speed = 30f;
		wobSpeed = 6f;
		
		takeDamage = (TakeDamage)gameObject.GetComponent(typeof(TakeDamage));
		ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
		expLight = tf.Find("ExpLight").gameObject;
		exp = (ParticleSystem) tf.Find("Exp").GetComponent(typeof(ParticleSystem));
		shipRend = ship.renderer;
	}
		
	public virtual void Start () {
		takeDamage.SetHP(40);
		SetPos();
	}
	
	public virtual IEnumerator Die () {
		Audio.exp2.Play();
		exp.Play ();		
		// The "IgnoreAll" layer takes the dying ship out of later layer-based hits while its
		// explosion plays.
		go.layer = ignoreLayer;
		expLight.SetActive(true);
		shipRend.enabled = false;
		
		yield return new WaitForSeconds(0.20f);
		enabled = false;
		expLight.SetActive(false);
	}
	
	public virtual void SetPos () {
		Vector3 pos = tf.localPosition;
		// Random.Range with float arguments gives a shift between -0.5 and 0.5.
		pos.y = tf.localPosition.y + Random.Range(-.5f, .5f);
		tf.localPosition = pos;
	}

	public virtual void Update () {
		tf.Translate( Vector3.forward * speed * Time.deltaTime );
		ship.localRotation = Quaternion.Lerp(ship.localRotation, Quaternion.Euler(0, 0, tarWobble), wobSpeed * Time.deltaTime);
			
		Vector3 shipPos = ship.localPosition;
		// The child slides against the signed roll, for example a roll of -10 gives a target x of
		// 0.25; xVelocity carries the damping state between frames.
		shipPos.x = Mathf.SmoothDamp(ship.localPosition.x, -tarWob * 0.025f, ref xVelocity, 0.4f);
		ship.localPosition = shipPos;
		// eulerAngles.z reads 0 to 360, so tarWobble is stored in that range. tarWobble starts at
		// 0, so the first target is drawn as soon as the roll rounds to 0.
		if(Mathf.Round(ship.eulerAngles.z) == tarWobble) GetWobbleTarget();
	}
	
	public virtual void Shoot() {
	
	}
	
	public virtual void GetWobbleTarget () {
		// The int overload returns -25 to 24. For example, -10 is kept in tarWob and wrapped to
		// 350 in tarWobble.
		tarWobble = Random.Range(-25, 25);
		tarWob = tarWobble;
		if(tarWobble < 0) tarWobble = tarWobble + 360;
	}
}
