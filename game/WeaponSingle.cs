/*
 * Single-shot weapon. Shoot adds the frame time to nextFire and fires one bullet from the
 * single-shot pool once 0.3 seconds have built up. Each shot scales the bullet's damage by the
 * upgrade level, burns 4 fuel and plays the gun sounds, light pulse and muzzle flash.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponSingle : Weapon{
	
	//constructor
	override public void Awake(){
		player = GameObject.Find("Player").transform;
		pool = (BulletPool) GameObject.Find("PoolBulletSingle").GetComponent(typeof(BulletPool));
		fireRate = 0.3f;
		shootLight = (ShootLight) GameObject.Find("EchoLightShoot").GetComponent(typeof(ShootLight));
		shootFlash = (ShootFlash) GameObject.Find("Player").transform.Find("Ship").Find("ShootFlash").GetComponent(typeof(ShootFlash));
	}
	
	override public IEnumerator Shoot(){
		nextFire += Time.deltaTime;
		
		if(nextFire >= fireRate){
			// Setting nextFire to -6000 means about 6000.3 seconds of held fire would be needed
			// before another shot, so holding fire yields a single shot until nextFire is reset.
			nextFire = -6000;
			bullet = pool.GetFromPool();
			bullet.damage = bullet.origDamage + bullet.origDamage * PlayerData.weaponPower[PlayerData.weaponSingle];
			bullet.Shoot();
			HUD.BurnFuel(4);
			
			Audio.sgun.Play();
			Audio.sgun2.Play();
			StartCoroutine(shootLight.Shoot());
			
			shootFlash.enabled = true;
			shootFlash.alpha = 1f;
			shootFlash.size = Random.Range(0.6f,2.5f);
		}
		shooting = true;
		return new object[0].GetEnumerator();
	}
	
	override public void StopShoot(){
		shootLight.StopShoot();
	}		
}
