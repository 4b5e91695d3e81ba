/*
 * Places a door's top and bottom panels once on Awake, using posY. Each layout leaves a gap at the
 * top, center or bottom between the panels.
 */
using System;
using UnityEngine;


[Serializable]
public class Door_W1 : MonoBehaviour
{

	public coinY posY;
	
	Transform tf;
	
	Transform top;
	Transform bot;
	
	Collider topCol;
	Collider botCol;
	

	bool opening;
	
	
	float openSpeed = 2;
	
	float topMost = 4.2f;
	float botMost = -4.2f;
	
	float topOffset;
	float botOffset;
	
	Vector3 origTop = Vector3.zero;
	Vector3 origBot = Vector3.zero;
	
	int randInt;
	RaycastHit	hit;
	int floorLayer;
	
	/// <summary>
	/// localPosition returns a Vector3 struct by value, so it is copied, edited and assigned back.
	/// </summary>
	static void SetLocalY (Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}
	
	public void Awake ()
	{
		floorLayer = LayerMask.NameToLayer("Floor");
		tf = transform;
		top = tf.Find("Top");
		bot = tf.Find("Bottom");
		
		SetLocalY(top, 0);
		SetLocalY(bot, 0);
		
		topCol = (Collider)top.GetComponent(typeof(Collider));
		botCol = (Collider)bot.GetComponent(typeof(Collider));
		
		switch(posY){
		case coinY.random: //random
			// The integer Range excludes its maximum, so randInt is 0, 1 or 2. These give the
			// center, bottom-gap and top-gap layouts, matching the fixed cases below.
			randInt = UnityEngine.Random.Range(0, 3);
			if(randInt == 0){
				SetLocalY(top, 1);
				SetLocalY(bot, -1);
			} else if(randInt == 1){
				SetLocalY(top, topMost);
				SetLocalY(bot, -1.5f);
			} else if(randInt == 2){
				SetLocalY(top, 1.5f);
				SetLocalY(bot, botMost);
			}
		break;
		case coinY.top: // top
			SetLocalY(top, 1.5f);
			SetLocalY(bot, botMost);
		break;
		case coinY.center: //center
			SetLocalY(top, 1);
			SetLocalY(bot, -1);
		break;
		case coinY.bottom:// bot
			SetLocalY(top, topMost);
			SetLocalY(bot, -1.5f);
		break;
		}
	}
}
