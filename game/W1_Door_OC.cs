using UnityEngine;

[System.Serializable]
public class W1_Door_OC : MonoBehaviour
{
	/// <summary>
	/// Settings used only in Awake; Update overrides positions once the doors move.
	/// </summary>
	public bool random = true; //Chose random spots for doors
	public bool openTop = false; //If the top door should remain open all game
	public bool openBot = false; //If the bottom door should remain open all game
	
	private Transform tf;
	private Transform top;
	private Transform bot;
	
	float openSpeed = 2;
	float topMost = 3.5f;
	float botMost = -3.5f;
	private float topOffset;
	private float botOffset;
	
	private Vector3 origTop = Vector3.zero;
	private Vector3 origBot = Vector3.zero;
	
	private Collider topCol;
	private Collider botCol;
	private Rigidbody topRb;
	private Rigidbody botRb;
	
	public virtual void Awake() 
	{
		tf = transform;
		top = tf.Find("Top");
		bot = tf.Find("Bottom");
		
		topCol = top.GetComponent(typeof(Collider)) as Collider;
		botCol = bot.GetComponent(typeof(Collider)) as Collider;
		topRb = top.GetComponent(typeof(Rigidbody)) as Rigidbody;
		botRb = bot.GetComponent(typeof(Rigidbody)) as Rigidbody;
		
		top.localPosition = new Vector3(top.localPosition.x, 0, top.localPosition.z); //Set default starting position
		bot.localPosition = new Vector3(bot.localPosition.x, 0, bot.localPosition.z); //Set default starting position
		
		if(random)
		{
			// Rounding gives whole-unit offsets: top 0 to 4, bottom -4 to 0, since 3.5 rounds to
			// 4.
			top.localPosition = new Vector3(top.localPosition.x, Mathf.Round(Random.Range(0, topMost)), top.localPosition.z);
			bot.localPosition = new Vector3(bot.localPosition.x, Mathf.Round(Random.Range(botMost, 0)), bot.localPosition.z);
		}

		if(openTop) top.localPosition = new Vector3(top.localPosition.x, topMost, top.localPosition.z); 	
		if(openBot) bot.localPosition = new Vector3(bot.localPosition.x, botMost, bot.localPosition.z); 	
			
		// Stays off until seen, so Update costs nothing while off screen.
		enabled = false;
	}
	
	public virtual void OnBecameVisible()
	{
		enabled = true;
		DoorEnabled();
	}
	
	/// <summary>
	/// Collisions are turned off while hidden, so doors off screen cannot hit anything.
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		DoorDisabled();
		enabled = false;
	}
		
	public virtual void DoorEnabled()
	{
		// Doors return to the centre when shown, dropping the random or open start.
		top.localPosition = new Vector3(top.localPosition.x, 0, top.localPosition.z); //Set default starting position
		bot.localPosition = new Vector3(bot.localPosition.x, 0, bot.localPosition.z); //Set default starting position
		
		topRb.detectCollisions = true;
		botRb.detectCollisions = true;
	}
	
	public virtual void DoorDisabled()
	{
		topRb.detectCollisions = false;
		botRb.detectCollisions = false;
	}
	
	
	public virtual void Update() 
	{
		// PingPong runs on global time, so every door moves together 0 to 3.5 units and back, one
		// way per 3.5 seconds.
		topOffset = Mathf.PingPong(Time.time, topMost); //Set speed to topMost seconds
		top.transform.localPosition = origTop + new Vector3(0, topOffset, 0); //Set the new posiion
		
		botOffset = Mathf.PingPong(Time.time, topMost); //Set speed to topMost seconds
		bot.transform.localPosition = origBot - new Vector3(0, botOffset, 0); //Set the new posiion
	}
}
