/*
 * Animates the intro door's top and bottom panels apart with AniMove over one second each. It
 * closes them by stopping both animations and snapping the panels to local zero.
 */
using System;
using UnityEngine;


[Serializable]
public class DoorIntro : MonoBehaviour
{

	Transform tf;
	
	Transform top;
	Transform bot;
	
	float tween;
	float timeStamp;
	
	Vector3 newPosTop;
	Vector3 newPosBot;
	
	Vector3 topStart;
	Vector3 botStart;
	Vector3 topEnd;
	Vector3 botEnd;
	
	bool opening;
	
	AniMove aniTop;
	AniMove aniBot;
	
	public void Awake ()
	{
		tf = transform;
		top = tf.Find("Top");
		bot = tf.Find("Bottom");
		aniTop = (AniMove)top.GetComponent(typeof(AniMove));
		aniBot = (AniMove)bot.GetComponent(typeof(AniMove));
		aniTop.aniTime = 1f;
		aniBot.aniTime = 1f;
		
		topStart = top.localPosition;
		botStart = bot.localPosition;
		topEnd = topStart + new Vector3(0,3,0);
		botEnd = topStart + new Vector3(0,-3,0);
		
	}
	
	public void Start ()
	{
		// Parented in Start because coreScript is filled during Director's Awake, and every scene
		// Awake runs before any Start.
		tf.parent = Director.coreScript.tf;
	}
	
	
	public void OpenDoor ()
	{
		aniTop.startPos = topStart;
		aniTop.endPos = topEnd;
		aniTop.AniPlay();
		
		aniBot.startPos = botStart;
		aniBot.endPos = botEnd;
		aniBot.AniPlay();
	}
	
	/// <summary>
	/// The opening flag keeps repeated calls from restarting the animation until CloseDoor clears
	/// it.
	/// </summary>
	public void OpenCoreDoor (){
		if(!opening){
			opening = true;
			OpenDoor();
		}
	}
	
	public void CloseDoor (){
		opening = false;
		aniTop.AniStop();
		aniBot.AniStop();
		top.localPosition = Vector3.zero;
		bot.localPosition = Vector3.zero;
	}
}
