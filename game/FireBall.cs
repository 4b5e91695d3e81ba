/*
 * Runs a fireball that chases the player along world z at x 2 and height 4. ResetFireBall,
 * StartFireBall and Scraped each enable it at a start position, and Update chooses the movement
 * each frame. MoveFire runs while the player is level with or ahead of it, or after death. Once
 * the StartFireBall coroutine has waited 2 seconds, MoveFire slows the fireball until it drops 25
 * units behind and switches off. MoveScrape, used after a scrape, follows the player closely
 * instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireBall : MonoBehaviour {
    public Transform tf;
    Transform player;
    
    public float stopZ;
    bool startSlowDown;
    bool stopMove;
	float speedX;
	float velX;
		
	public virtual void Awake ()	{
		tf = transform;
		Vector3 pos = tf.position;
		pos.y = 4;
		tf.position = pos;
		player = GameObject.Find("Player").transform;
		// Stays idle until ResetFireBall, StartFireBall or Scraped enables it.
		enabled = false;
	}
	
	public virtual void Start () {
	
	}
	
	public virtual void ResetFireBall () {
		speedX = 1;
		gameObject.SetActive(true);
		enabled = true;
		// stopZ is written here and in no other line of this class.
		stopZ = Caves.sectLength;
		stopMove = false;
		Vector3 pos = tf.position;
		pos.x = 2;
		pos.z = player.position.z;
		pos.y = 4;
		tf.position = pos;
		startSlowDown = false;
	}
	
	public virtual void Update () {
		// Being scraped overrides the chase unless the player is dead.
		if(player.position.z >= tf.position.z && !Player.scraped) MoveFire();
		else if(Player.dead) MoveFire();
		else if(Player.scraped) MoveScrape();
	}
	
	public virtual void Scraped () {
		Vector3 pos = tf.position;
		// Starting 10 units behind lets MoveScrape catch up at up to 1.5 times the player's speed.
		pos.z = player.position.z - 10;
		tf.position = pos;
		gameObject.SetActive(true);
		enabled = true;
		speedX = 1f;
	}
			
	public virtual void MoveScrape () {
		Vector3 pos = tf.position;
		pos.y = 4;
		tf.position = pos;
		speedX = Mathf.SmoothStep(speedX, 1.5f, Time.deltaTime * 8);
		tf.Translate(Vector3.forward * Player.speedX * speedX * Time.deltaTime, Space.World);
		// The gap is held at 2 units, so the fireball trails the player and never passes.
		if(tf.position.z > player.position.z - 2) {
			pos = tf.position;
			pos.z = player.position.z - 2;
			tf.position = pos;
		}
	}
	
	// coroutine functions
	
	public virtual IEnumerator StartFireBall () {
		Vector3 pos = tf.position;
		pos.z = player.position.z;
		tf.position = pos;
		speedX = 1f;
		enabled = true;
		
		yield return new WaitForSeconds(2f);
		startSlowDown = true;
	}
	
	public virtual void MoveFire () {
		Vector3 pos = tf.position;
		pos.x = 2;
		tf.position = pos;
		// With a 5-second smooth time, speedX falls from 1 toward 0, so the player pulls away.
		if(startSlowDown) speedX = Mathf.SmoothDamp(speedX, 0, ref velX, 5f);
		tf.Translate(Vector3.forward * Player.speedX * speedX * Time.deltaTime, Space.World);
		if(tf.position.z <= (player.position.z - 25)) {
			enabled =  false; 
			// Outside Director.playingGame the object stays active and only this component stops.
			if(Director.playingGame) gameObject.SetActive(false);
		}
	}
}
