/*
 * On Start, loads "Scene_Game" additively, so it runs on top of the current scene without
 * replacing it.
 */
using UnityEngine;

[System.Serializable]
public class Preload : MonoBehaviour {

	void Start(){
		Application.LoadLevelAdditive("Scene_Game");
	}

}
