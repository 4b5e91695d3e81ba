/*
 * Registry and color-fade helper for the worlds. Awake fills slots 1–5 of a static array from
 * World components on the same object and leaves slot 0 null. Static methods disable every world,
 * reset to world 1, or start iTween value tweens on this object. Each tween step invokes
 * UpdateAmbColor or UpdateFogColor by name to write the color into render settings and the camera.
 * Awake must run before any static call, since those calls use GO, gameCam and world.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Worlds : MonoBehaviour {
	[System.NonSerialized] public static World[] world;
	[System.NonSerialized] public static int curWorld;
	[System.NonSerialized] public static int l;
	[System.NonSerialized] public static float changeTime = 0.3f;
	[System.NonSerialized] public static GameObject w3Bg;
	[System.NonSerialized] public static GameObject GO;
	[System.NonSerialized] private static Color fogColor1;
	[System.NonSerialized] private static Color fogColor2;
	[System.NonSerialized] private static Camera gameCam;
	
	public void Awake(){
		gameCam = GameObject.Find("CameraGame").camera;
		GO = gameObject;
		curWorld = 1;
		world = new World[6];
		world[1] = GetComponent(typeof(World1)) as World1;
		world[2] = GetComponent(typeof(World2)) as World2;
		world[3] = GetComponent(typeof(World3)) as World3;
		world[4] = GetComponent(typeof(World4)) as World4;
		world[5] = GetComponent(typeof(World5)) as World5;
		w3Bg = GameObject.Find("W3_Bg");
	}
	
	/// <summary>
	/// DisableAllWorlds runs here and again inside InstantReset; world 1 is then applied
	/// immediately, without fades.
	/// </summary>
	public static void ResetGame(){
		DisableAllWorlds();
		curWorld = 1;
		world[1].InstantReset();
	}

	public static void DisableAllWorlds(){
		gameCam.clearFlags = CameraClearFlags.Depth;
		// Cancels any color tweens still running on GO, including the endless fog ping-pong,
		// before a world applies new ones.
		iTween.Stop(GO);
		// The loop starts at index 1 because slot 0 is never filled.
		for (l = 1; l < world.Length; l++)  world[l].enabled = false;
	}
	
	//change ambient color
	public static void FadeAmbColor(Color _col){
		// Tweens from the current ambient light over changeTime (0.3 s); iTween calls the onupdate
		// method by name on GO, so UpdateAmbColor must stay public with a Color parameter.
		iTween.ValueTo(GO, new Hashtable {
			{"from", RenderSettings.ambientLight},
			{"to", _col},
			{"time", changeTime}, 
			{"easeType", "easeInSine"}, 
			{"onupdate", "UpdateAmbColor"}
		});
	}
	
	public void UpdateAmbColor(Color _color){
		RenderSettings.ambientLight = _color;
	}
	
	//pulsing fog color
	public static void FadeFogColorLoop(Color _col1, Color _col2){
		// Stored statically so that LoopFogColor, invoked by name on completion, knows both
		// endpoints.
		fogColor1 = _col1; fogColor2 = _col2;
		iTween.ValueTo(GO, new Hashtable {
			{"from", RenderSettings.fogColor},
			{"to", fogColor1},
			{"time", changeTime}, 
			{"easeType", "easeInSine"}, 
			{"onupdate", "UpdateFogColor"},
			{"oncomplete", "LoopFogColor"}
		});
	}

	public void LoopFogColor(){
		// After the first fade reaches fogColor1, this ping-pongs between the two colors every 0.5
		// s with no end of its own; DisableAllWorlds stops it.
		iTween.ValueTo(GO, new Hashtable {
			{"from", fogColor1},
			{"to", fogColor2},
			{"time", 0.5f}, 
			{"easeType", "easeInSine"},
			{"loopType", "pingPong"}, 
			{"onupdate", "UpdateFogColor"}
		});
	}
	
	public static void FadeFogColor(Color _col){
		iTween.ValueTo(GO, new Hashtable {
			{"from", RenderSettings.fogColor},
			{"to", _col},
			{"time", changeTime}, 
			{"easeType", "easeInSine"}, 
			{"onupdate", "UpdateFogColor"}
		});
	}

	public void UpdateFogColor(Color _color){
		RenderSettings.fogColor = _color;
		// The camera background follows the fog on every step, so the two change together.
		gameCam.backgroundColor = _color;
	}
	
	 public void Main(){
	 	
	 	}	//end Main
}
