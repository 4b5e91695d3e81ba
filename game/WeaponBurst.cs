using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponBurst : Weapon
{
	public virtual void Awake() 
	{
		player = GameObject.Find("Player").transform;
		pool = GameObject.Find("PoolBulletFull").GetComponent(typeof(BulletPool)) as BulletPool;
		
		// 0.04 seconds between shots in a burst.
		fireRate = .04f; 
		shotNum = 1; //How many shots have happened so far in the burst star at 1
		shootLight = GameObject.Find("EchoLightShoot").GetComponent(typeof(ShootLight)) as ShootLight;
		shootFlash = GameObject.Find("Player").transform.Find("Ship").Find("ShootFlash").GetComponent(typeof(ShootFlash)) as ShootFlash;

	}
	
	public override IEnumerator Shoot() 
	{
		// Counts time built up over frames, so Shoot must be called every frame while firing.
		nextFire += Time.deltaTime;
		
		//Check if Fire Rate has elapsed
		if(nextFire >= fireRate) 
		{
			StartCoroutine( shootLight.Shoot() );
			nextFire = 0;
			
			bullet = pool.GetFromPool(); //Get a fullpower bullet from the pool
			// Damage grows with the burst weapon's upgrade level; at power 0.5 a base of 10 gives
			// 15.
			bullet.damage = bullet.origDamage + bullet.origDamage * PlayerData.weaponPower[PlayerData.weaponBurst];
			bullet.Shoot(); //Set active and into motion
			shotNum += 1; //Increase the number of burst shots
			
			// After three shots the counter resets and nextFire drops to -6000, so the next burst
			// needs 6000 more seconds of firing.
			if(shotNum == 4) //if Burst is done 
			{
				shotNum = 1; //Reset burst counter
				nextFire = -6000; //Pause 
			}
			
			HUD.BurnFuel(2); //Burn extra fuel so it's not exploited
			shootFlash.size = Random.Range(.6f, 2.5f);
		}
		
		// Sound starts only on the first call; shooting is never reset here, so it plays just
		// once.
		if(!shooting) Audio.bgun.Play();
		shooting = true;

		yield break
			;
	}
	
	public override void StopShoot() 
	{
		shootLight.StopShoot();
		Audio.bgun.Stop();
	}
}
