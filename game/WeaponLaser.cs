/*
 * Continuous beam weapon. Each Shoot call recomputes damage from the upgrade level, shows the beam
 * object at the ship and casts a ray along +z from the player. The range is 150 units, or 300
 * inside the core. The beam is stretched to the hit distance or to full range, and a collider on
 * the TakeDamage layer receives the damage and the hit point. Fuel burn and the light pulse are
 * throttled by fireRate, while the beam itself updates on every call. StopShoot hides the beam.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponLaser : Weapon{
	private GameObject laserGO;
	private Transform laser;
	private RaycastHit hit;
	private int damageLayer;
	private float damage;
	private float origDamage;
	private float shootDist;
	private int ignoreLayer;
	public LayerMask ignorePlayer;
	public LayerMask hitThisLayer;
	
	//constructor
	override public void Awake(){
		origDamage = 7.5f;
		damageLayer = LayerMask.NameToLayer("TakeDamage");
		ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
		player = GameObject.Find("Player").transform;
		ship = player.Find("Ship").transform;
		pool = (BulletPool) GameObject.Find("PoolBulletFull").GetComponent(typeof(BulletPool));
		shootFlash = (ShootFlash) GameObject.Find("Player").transform.Find("Ship").Find("ShootFlash").GetComponent(typeof(ShootFlash));
		fireRate = 0.04f;
		
		laserGO = GameObject.Find("BulletLaser");
		laser = laserGO.transform;
		// The beam stays hidden until the first Shoot call activates it.
		laserGO.SetActive(false);
		shootLight = (ShootLight) GameObject.Find("EchoLightShoot").GetComponent(typeof(ShootLight));
	}
	
	override public IEnumerator Shoot(){
		// Damage is origDamage × (1 + p) for the laser's weaponPower entry p; at p = 1 that gives
		// 7.5 + 7.5 = 15 per call.
		damage = origDamage + origDamage * PlayerData.weaponPower[PlayerData.weaponLaser];
		if(!shooting){
			Audio.lgun.Play();
			Audio.lgun2.Play();
		}
		nextFire += Time.deltaTime;
		
		// Fuel and the light pulse come once per fireRate; nextFire restarts from 0 after each.
		if(nextFire >= fireRate){
			nextFire = 0;
			HUD.BurnFuel(1);
			StartCoroutine(shootLight.Shoot());
		}
		shooting = true;
		
		// The range doubles while the player is in the core.
		if(Player.inCore) shootDist = 300;
		else shootDist = 150;
		
		//show the laser
		laserGO.SetActive(true);
		laser.position = ship.position;
		Vector3 laserPos = laser.position;
		laserPos.z = ship.position.z;
		laser.position = laserPos;
		laserPos = laser.position;
		laserPos.y = ship.position.y;
		laser.position = laserPos;
		Quaternion laserRot = laser.localRotation;
		laserRot.z = 0;
		laser.localRotation = laserRot;
		shootFlash.enabled = true;
		shootFlash.alpha = 1f;
		shootFlash.size = Random.Range(0.6f,2.5f);
		
		//find and scale to the end point of the laser, send out damage message
		if (Physics.Raycast(Player.tf.position, Vector3.forward, out hit, shootDist, hitThisLayer)){
			Vector3 laserScale = laser.localScale;
			// The beam's z scale equals the hit distance, so a hit at 42 units gives a local z
			// scale of 42.
			laserScale.z = hit.distance;
			laser.localScale = laserScale;
			if(hit.collider.gameObject.layer == damageLayer){
					if(Player.inCore){
						// In the core, only hits closer than envChangeZ + coreSectLength take
						// damage; a target beyond that boundary still stops the beam but is not
						// hurt.
						if(hit.point.z < Player.envChangeZ + Caves.coreSectLength){
							((TakeDamage) hit.collider.gameObject.GetComponent(typeof(TakeDamage))).Hit(damage);
							((TakeDamage) hit.collider.gameObject.GetComponent(typeof(TakeDamage))).damagePos = hit.point;
						}			
					}else{
						((TakeDamage) hit.collider.gameObject.GetComponent(typeof(TakeDamage))).Hit(damage);
						((TakeDamage) hit.collider.gameObject.GetComponent(typeof(TakeDamage))).damagePos = hit.point;
					}
			} 	
		}else{
			// With no hit, the beam extends to the full range of 150 or 300.
			Vector3 laserScale = laser.localScale;
			laserScale.z = shootDist;
			laser.localScale = laserScale;
		}
		
		return new object[0].GetEnumerator();
	}
	
	override public void	StopShoot(){
		Audio.lgun2.Stop();
		shootLight.StopShoot();
		laserGO.SetActive(false);
	}		
}
