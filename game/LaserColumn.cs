/*
 * Builds one of two obstacle layouts at random on Awake. Type 0 keeps a laser that ping-pongs
 * between local heights 0 and 8 at a speed from 4 to 11. Type 1 keeps up to two fixed beams placed
 * at heights picked from randArray.
 */
using UnityEngine;

[System.Serializable]
public class LaserColumn : MonoBehaviour 
{
	Transform tf;
	Rigidbody laser;
	Transform laserTF;
	Transform beam1;
	Transform beam2;
	Vector3 origTop;
	Vector3 parentPos;
	float rand1Pos;
	float rand2Pos;
	float topOffset;
	int randSpeed;
	int randType;
	float [] randArray;
	float ts;
	float lerp;
	
	public virtual void Awake()
	{
		ts = 0;
		randArray = new float [3];
		randArray[0] = 5.33f;		
		randArray[1] = 2.67f;	
		randArray[2] = 0;		
			
		// The int Random.Range excludes its max, so this yields 0 or 1 and the calls below yield 4
		// to 11 and 0 to 2.
		randType = Random.Range(0,2);
		tf = transform;
		parentPos = tf.position;
		laserTF = tf.Find("LCLaser");
		beam1 = tf.Find("LCBeamTop");
		beam2 = tf.Find("LCBeamBot");
		origTop = Vector3.zero;
		
		
		if(randType == 0) {
			Destroy(beam1.gameObject);
			Destroy(beam2.gameObject);
			randSpeed = Random.Range(4,12);
		} else {
			Destroy(laserTF.gameObject);
			rand1Pos = randArray[Random.Range(0,3)];
			beam1.localPosition = new Vector3(beam1.localPosition.x, rand1Pos, beam1.localPosition.z);
			rand2Pos = randArray[Random.Range(0,3)];
			// If both beams draw the same height, only one is shown.
			if(rand1Pos == rand2Pos) beam2.gameObject.SetActive(false);
			else beam2.localPosition = new Vector3(beam2.localPosition.x, rand2Pos, beam2.localPosition.z);
		}
	}
	
	public virtual void Update() 
	{
		if(randType == 0)
			laserTF.localPosition = new Vector3(laserTF.localPosition.x, Mathf.PingPong(Time.time*randSpeed, 8), laserTF.localPosition.z);
	}
}
