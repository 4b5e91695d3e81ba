/*
 * Rapid-fire weapon. Each Shoot call adds the frame time to nextFire, and once 0.04 seconds have
 * built up it fires one bullet from the full-auto pool. That shot also scales the bullet's damage
 * by the upgrade level, burns 2 fuel and pulses the light and muzzle flash. StopShoot stops the
 * light and the machine-gun sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponFull : Weapon{
	
	//constructor
	override public void Awake(){
		player = GameObject.Find("Player").transform;
		pool = (BulletPool) GameObject.Find("PoolBulletFull").GetComponent(typeof(BulletPool));
		fireRate = 0.04f;
		shootLight = (ShootLight) GameObject.Find("EchoLightShoot").GetComponent(typeof(ShootLight));
		
		shootFlash = (ShootFlash) GameObject.Find("Player").transform.Find("Ship").Find("ShootFlash").GetComponent(typeof(ShootFlash));
	}
	
	override public IEnumerator Shoot(){
		nextFire += Time.deltaTime;
		
		if(nextFire >= fireRate){
			StartCoroutine(shootLight.Shoot());
			nextFire = 0;
			bullet = pool.GetFromPool();
	 		// Damage grows linearly with the weaponPower entry p as origDamage × (1 + p); for
	 		// example, origDamage 10 with p = 2 gives 10 + 20 = 30.
	 		bullet.damage = bullet.origDamage + bullet.origDamage * PlayerData.weaponPower[PlayerData.weaponFull];
			bullet.Shoot();
			
			HUD.BurnFuel(2);
			
			shootFlash.size = Random.Range(0.6f,2.5f);
		}
		// The gun sound starts only on the first Shoot call while shooting is still false.
		if(!shooting) Audio.mgun.Play();
		shooting = true;
		// Returns an empty enumerator, so all work happens synchronously and nothing is yielded.
		return new object[0].GetEnumerator();
	}
	
	override public void StopShoot(){
		shootLight.StopShoot();
		Audio.mgun.Stop();
	}		
}
