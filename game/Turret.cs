/*
 * Runs a turret that fires pooled bullets while the player is within 150 units behind it on Z, and
 * that breaks apart when Die is called. Update counts time and starts a Shoot coroutine every 1.65
 * seconds. Shoot plays sounds, waits, flashes the light, then launches a bullet from just above
 * the turret. Die scatters the three parts with explosion forces and disables the component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Turret : MonoBehaviour
{
	Transform tf;
	float shootTime;
	float shootTimer;
	Bullet bullet;
	BulletPool pool;
	ShootLight shootLight;
	float radius1;
	float power1;
	float radius2;
	float power2;
	Transform turTop;
	Transform turLeft;
	Transform turRight;
	Vector3 blastArea1;
	Vector3 blastArea2;
	Rigidbody turTopRB;
	Rigidbody turLeftRB;
	Rigidbody turRightRB;
	TakeDamage takeDamage;
	ParticleSystem exp;
	int ignoreLayer;
	GameObject col;

	public Turret ()
	{
		shootTime = 1.65f;
		// Starting far above shootTime makes the first shot fire as soon as the player comes into
		// range.
		shootTimer = 50;
		radius1 = 1000f;
		power1 = 150f;
		radius2 = 800f;
		power2 = 200f;
	}

	public virtual void Awake ()
	{
		tf = transform;
		ignoreLayer = LayerMask.NameToLayer ("IgnoreAll");
		exp = (ParticleSystem)tf.Find ("Exp").GetComponent (typeof(ParticleSystem));
		col = tf.Find ("TurretCol").gameObject;
		takeDamage = (TakeDamage)tf.Find ("TurretCol").GetComponent (typeof(TakeDamage));
		shootLight = (ShootLight)tf.Find ("TurretLight").GetComponent (typeof(ShootLight));
		pool = (BulletPool)GameObject.Find ("PoolBulletTurret").GetComponent (typeof(BulletPool));
		turTop = tf.Find ("turTop");
		turLeft = tf.Find ("turLeft");
		turRight = tf.Find ("turRight");
		turTopRB = (Rigidbody)turTop.GetComponent (typeof(Rigidbody));
		turLeftRB = (Rigidbody)turLeft.GetComponent (typeof(Rigidbody));
		turRightRB = (Rigidbody)turRight.GetComponent (typeof(Rigidbody));
	}

	public virtual void Start ()
	{
		// Sets the turret's collider to 40 HP, which also becomes the value ResetDamage restores.
		takeDamage.SetHP (40);
	}

	public virtual void Update ()
	{
		shootTimer += 1 * Time.deltaTime;
		// The turret must be ahead of the player by more than 0 and at most 150 units on Z.
		if (!(tf.position.z <= Player.tf.position.z))
		if (!(tf.position.z > Player.tf.position.z + 150))
		if (!Player.inCore)
		if (!Player.dead)
		if (!(shootTimer < shootTime)) {
			shootTimer = 0;
			StartCoroutine (Shoot ());
		}
		// Once the player reaches or passes the turret, the timer is primed again.
		if (!(Player.tf.position.z < tf.position.z))
			shootTimer = 50;
	}

	public virtual void Damage ()
	{
	}

	public virtual void Die ()
	{
		Audio.exp2.Play ();
		exp.Play ();
		// Integer Random.Range excludes its upper bound, so Y offsets run from -10 to -1 and from
		// -20 to -1, placing the blast centres below the turret.
		blastArea1 = new Vector3 (Random.Range (-10, 10), Random.Range (-10, 0), Random.Range (-10, 10));
		blastArea2 = new Vector3 (Random.Range (-20, 20), Random.Range (-20, 0), Random.Range (-20, 20));
		turTopRB.isKinematic = false;
		turLeftRB.isKinematic = false;
		turRightRB.isKinematic = false;
		turTopRB.AddExplosionForce (power1, tf.position + blastArea1, radius1, 20f);
		turLeftRB.AddExplosionForce (power1, tf.position + blastArea1, radius1, 25f);
		turRightRB.AddExplosionForce (power1, tf.position + blastArea1, radius1, 25f);
		turTopRB.AddExplosionForce (power2, tf.position + blastArea2, radius2, 20f);
		turLeftRB.AddExplosionForce (power2, tf.position + blastArea2, radius2, 25f);
		turRightRB.AddExplosionForce (power2, tf.position + blastArea2, radius2, 25f);
		col.layer = ignoreLayer;
		enabled = false;
	}

	public virtual IEnumerator Shoot ()
	{
		Audio.turret.Play ();
		Audio.turret2.Play ();
		yield return new WaitForSeconds (0.35f);
		// A turret killed during the 0.35-second wind-up has been disabled by Die, so no bullet is
		// fired.
		if (!enabled) yield break;
		StartCoroutine (shootLight.Shoot ());
		bullet = pool.GetFromPool ();
		bullet.tf.position = tf.position;
		Vector3 tempPos = bullet.tf.position;
		tempPos.y = bullet.tf.position.y + 1.945799f;
		bullet.tf.position = tempPos;
		bullet.Shoot ();
	}

	public virtual void Main ()
	{
	}
}
