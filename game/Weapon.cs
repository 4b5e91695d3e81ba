/*
 * Base weapon whose virtual Setup, Shoot and StopShoot do nothing; subclasses such as WeaponBurst
 * override Shoot and StopShoot and fill these fields for pooled bullets, fire timing and effects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Weapon : MonoBehaviour
{
	public int ammoType; //Type of ammo for each weapon
	public Bullet bullet;
	public Transform player;
	public Transform ship;
	public Bullet bulletScript;
	public BulletPool pool;
	public float fireRate;
	public float nextFire;
	public float fireTimer;
	public bool shooting;
	public ShootLight shootLight;
	public ShootFlash shootFlash;
	public int shotNum;
		
	public virtual void Awake() {}
	
	public virtual void Setup()
	{
		
	}
	
	public virtual IEnumerator Shoot()
	{
		yield break
			;
	}
	
	public virtual void StopShoot()
	{
		
	}
}
