/*
 * Places a gem and keeps it or hides it at random. The gem spins and is collected when the player
 * comes close. Awake snaps the height from gemPosY and keeps about one gem in four active unless
 * alwaysActive is set. While the player is enabled, Update spins the gem and tests the distance.
 * Collect runs its effects once: it plays a sound, fades a green vignette, adds to the saved gem
 * total and hides the gem.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gem : MonoBehaviour {
	public bool alwaysActive;
	public bool collected;
	
	Transform coin;
	[System.NonSerialized]
	public static ArrayList coinArray;
	GameObject prefab;
	public Transform tf;
	
	public int id;
	[System.NonSerialized]
	public static float top = 6.5f;
	[System.NonSerialized]
	public static float mid = 4f;
	[System.NonSerialized]
	public static float bot = 1.5f;
	
	Vector3 dist;
	float sqr;
	float collectDist = 1.5f;
	bool attract;
	
	public Vector3 origPos;
	
	public gemY gemPosY; 
	
	int randNum;
	GameObject gemLight;
		
	public virtual void Awake () {
		tf = transform;	
		gemLight = tf.Find("GemLight").gameObject;
		origPos = tf.localPosition;
		PlaceY();
		
		// Range(0,4) yields 0 to 3, so a quarter of gems survive.
		randNum = Random.Range(0,4);
		if(randNum == 0 || alwaysActive) return;
		gameObject.SetActive(false);
	}
	
	public virtual void PlaceY () {
		switch(gemPosY) {
			case gemY.random:
				// A random gem keeps the height it was placed at.
				return;
			case gemY.top:
				Vector3 topPos = tf.localPosition;
				topPos.y = Gem.top;
				tf.localPosition = topPos;
				break;
			case gemY.center:
				Vector3 midPos = tf.localPosition;
				midPos.y = Gem.mid;
				tf.localPosition = midPos;
				break;
			case gemY.bottom:
				Vector3 botPos = tf.localPosition;
				botPos.y = Gem.bot;
				tf.localPosition = botPos;
				break;
		}
	}
	
	public virtual void RotateGem () { 
		tf.Rotate(Vector3.up * Time.deltaTime * 300f);
	}
	
	public virtual void Update () {	
		if(!Player.disabled) CheckCollect();	
	}
	
	public virtual void CheckCollect () {
		RotateGem();
		dist = Player.tf.position - tf.position;
		sqr = dist.sqrMagnitude;
		// This compares a squared distance with 1.5, so the pickup radius is about 1.22 units.
		if(sqr <= collectDist) Collect();
	}
	
	public virtual void Collect () {
		if(!collected) {
			gemLight.SetActive(false);
			collected = true;
			Audio.gem.Play();
			
			CameraFade.vinZero = new Color(0.5f, 2f, 0f, 0f);
			CameraFade.vinOne = new Color(0.5f, 2f, 0f, 0.75f);
			CameraFade.fadeTime = 0.35f;
			StartCoroutine(CameraFade.FadeFromVin());
			
			PlayerData.totalGems++;
			
			// The object stays active and keeps spinning, and collected blocks any repeat.
			tf.renderer.enabled = false;
		}
	}
}
