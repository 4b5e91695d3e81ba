/*
 * Places an obstacle when SetPos is called. It sets a fixed height (top, mid, bot, or one picked
 * at random) and can tilt it to match the ground beneath. It can also push it to a side wall,
 * shift it along z, and then send a named message to its own object.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : MonoBehaviour
{
	public bool top;
	public bool mid;
	public bool bot;
	
	public bool random;
	public bool tilt;
	
	public bool onWall;
	public float shiftZ;
	public string afterSet;
	
	int ignoreObjects;
	
	Transform tf;
	RaycastHit hit;
	int floor;
	int ceiling;
	
	Quaternion targetRotation;
	
	int rand;
	string[] randArray;
	
	public virtual void Awake ()
	{
		ceiling = LayerMask.NameToLayer("Ceiling");
		floor = LayerMask.NameToLayer("Floor");
		// Fixed layer mask passed to the tilt raycast below.
		ignoreObjects = 1056768;
		tf = transform;
		
		randArray = new string[3];
		randArray[0] = ("top");
		randArray[1] = ("mid");
		randArray[2] = ("bot");
	}
	
	/// <summary>
	/// Random mode clears top, mid and bot and sets one of them, so each call, on reuse too, picks
	/// its height afresh.
	/// </summary>
	public virtual void SetPos ()
	{
		if(random)
		{
			rand = Random.Range(0, 3);
			top = mid = bot = false;
			
			if(randArray[rand] == "top")
				top = true;
			else if(randArray[rand] == "mid")
				mid = true;
			else if(randArray[rand] == "bot")
				bot = true;
		}
		
		// All three checks run, so if more than one flag is set, the later height wins: bot over
		// mid over top.
		if(top)
			SetPosTop();
		if(mid)
			SetPosMid();
		if(bot)
			SetPosBot();
		
		if(tilt)
		{
			// Casts down from 100 units above for up to 300 units. Only the x angle of the
			// rotation that turns up onto the hit normal is kept, so yaw and roll stay the same.
			if(Physics.Raycast(tf.position + new Vector3(0, 100, 0), -Vector3.up, out hit, 300, ignoreObjects))
			{
				targetRotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
				float tiltX = targetRotation.eulerAngles.x;
				Quaternion rotation = tf.rotation;
				Vector3 rot = rotation.eulerAngles;
				rot.x = tiltX;
				rotation.eulerAngles = rot;
				tf.rotation = rotation;
			}
		}
		
		if(onWall)
		{
			// The angle is rounded first, so a facing near 180, such as 179.99, still counts as
			// 180 and gives x = 15. Every other facing gives -15.
			int yRot = (int)Mathf.Round(tf.localEulerAngles.y);
			
			if(yRot == 180)
			{
				Vector3 pos = tf.localPosition;
				pos.x = 15;
				tf.localPosition = pos;
			}
			else
			{
				Vector3 pos = tf.localPosition;
				pos.x = -15;
				tf.localPosition = pos;
			}
		}
		
		if(shiftZ != 0)
		{
			Vector3 newPos = tf.position;
			newPos.z = tf.position.z + shiftZ;
			tf.position = newPos;
			
			// Children move by -shiftZ locally, which offsets the parent's move for them.
			foreach(Transform t in tf)
			{
				Vector3 newChildPos = t.localPosition;
				newChildPos.z = t.localPosition.z + (shiftZ * -1);
				t.localPosition = newChildPos;
			}
		}
		
		if(!string.IsNullOrEmpty(afterSet))
			gameObject.SendMessage(afterSet);
	}
	
	public virtual void SetPosTop ()
	{
		// Heights are world y values: 8 for top, 4 for mid, 0 for bot.
		int val = 8;
		Vector3 pos = tf.position;
		pos.y = val;
		tf.position = pos;
	}
	
	public virtual void SetPosMid ()
	{
		int val = 4;
		Vector3 pos = tf.position;
		pos.y = val;
		tf.position = pos;
	}
	
	public virtual void SetPosBot ()
	{
		int val = 0;
		Vector3 pos = tf.position;
		pos.y = val;
		tf.position = pos;
	}
	
}
