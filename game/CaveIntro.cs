/*
 * Plays the cave intro. It sets off an explosion sound and a camera shake. After 0.85 seconds it
 * opens the door, starts the player and the fireball. One second later it shows and starts the
 * HUD.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CaveIntro : MonoBehaviour {
	HUD hudScript;
	DoorIntro doorScript;
	Player playerScript;
	void Awake () {
		hudScript=(HUD)GameObject.Find("HUD").GetComponent(typeof(HUD));
		doorScript=(DoorIntro)transform.Find("DoorIntro").GetComponent(typeof(DoorIntro));
		playerScript=(Player)GameObject.Find("Player").GetComponent(typeof(Player));
	}
	public void  StartIntro () {
		// The sequence runs on this component, so turning this object off stops it partway.
		StartCoroutine(Intro());
	}
	
	 IEnumerator Intro () {
		Audio.exp1.Play();
		CameraShake.Shake(0.0009f,0.15f);
		yield return new WaitForSeconds(0.85f);
		doorScript.OpenDoor();
		playerScript.StartPlayer();
		StartCoroutine(Director.fireBallScript.StartFireBall());
		yield return new WaitForSeconds(1f);
		hudScript.gameObject.SetActive(true);
		hudScript.StartHud();
	}
}
