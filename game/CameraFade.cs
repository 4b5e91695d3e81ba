/*
 * Controls full-screen fades and the loading screen through static methods, using child fader
 * planes seen by this camera. Awake finds the child faders FaderTrans, FaderAdd and FaderVin,
 * their shared materials and an AniColor component. Each fade coroutine turns on the camera and
 * one fader and sets up AniColor to animate a colour property from start to end over fadeTime. It
 * then waits that long and calls ResetDefaults. ResetDefaults restores the colours and fadeTime,
 * hides the faders, and acts on one-shot flags set before the fade: show black, load a level
 * additively, or show the loading screen. Callers run the fades with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraFade : MonoBehaviour
{	// This script must be set onto the camera -- and not only the camera -- but the camera will cover our faders little plane
	// so forcing sort of black fade till things are loaded for a bit.
	static GameObject GO;
	static GameObject faderTrans;
	static GameObject faderAdd;
	static GameObject faderVin;
	static GameObject loadScreen;
	static public Camera cam;
	static Material faderTransMat;
	static Material faderAddMat;
	static Material faderVinMat;
	
	static public string colorProp="_TintColor";
	static public Color blackZero;
	static public Color blackOne;
	static public Color whiteZero;
	static public Color whiteOne ;
	static public Color vinZero ;
	static public Color vinOne ;
	/// <summary>
	/// These three flags are read once by ResetDefaults and then cleared, so they must be set
	/// before the fade starts.
	/// </summary>
	static public bool showBlackAfterFade;
	static public bool showLoadAfterFade;
	static public bool loadLevelAfterFade;
	static public string level;
	static public bool dontShowLoad=false;
	/// <summary>
	/// This goes back to 0.75 after every fade, so a custom time has to be set again before each
	/// fade.
	/// </summary>
	static public float fadeTime=0.75f;
	static Material faderMat;
	static public AniColor aniColor;
	void Awake () {
		GO=gameObject;
		aniColor=(AniColor)GO.GetComponent(typeof(AniColor));
		loadScreen=transform.Find("LoadScreen").gameObject;
		camera.enabled=true;
		cam=camera;
		faderTrans=transform.Find("FaderTrans").gameObject;
		faderAdd=transform.Find("FaderAdd").gameObject;
		faderVin=transform.Find("FaderVin").gameObject;
		faderTransMat=faderTrans.renderer.sharedMaterial;
		faderAddMat=faderAdd.renderer.sharedMaterial;
		faderVinMat=faderVin.renderer.sharedMaterial;
	}
	void Start()
	{
		ResetDefaults();
		HideLoad();
	}
	static public void ShowBlack()
	{
		faderTransMat.color=blackOne;
		// Multiplying the colour by 2 sends (2,2,2,2) to _echoRGBA.
		faderTransMat.SetVector("_echoRGBA", blackOne * 2 );
		faderTrans.SetActive(true);
		cam.enabled=true;
	}
	static public void HideBlack()
	{
		// Turning the camera off also hides the loading screen, since this camera draws it.
		cam.enabled=false;
		faderTrans.SetActive(false);
	}
	static public void ShowLoad()
	{
		cam.enabled=true;
		loadScreen.SetActive(true);
	}
	static public void HideLoad()
	{
		cam.enabled=false;
		loadScreen.SetActive(false);
	}	
	static public IEnumerator FadeFromBlack()
	{
		cam.enabled=true;
		faderTrans.SetActive(true);
		// We want our black squad to be full black so wtf fading from black start with full alpha then we fade to alpha 0. to_to black we do opposite
		aniColor.startColor=blackOne;
		aniColor.endColor=blackZero;
		aniColor.aniTime=fadeTime;
		aniColor.colorProp="_echoRGBA";
		aniColor.aniMat=faderTransMat;
		aniColor.AniPlay();
		// Waiting exactly fadeTime lets ResetDefaults run when the animation ends.
		yield return new WaitForSeconds(fadeTime);
		ResetDefaults();
	}
	static public IEnumerator FadeToBlack()
	{
		cam.enabled=true;
		faderTrans.SetActive(true);
		aniColor.startColor=blackZero;
		aniColor.endColor=blackOne;
		aniColor.aniTime=fadeTime;
		aniColor.colorProp="_echoRGBA";
		aniColor.aniMat=faderTransMat;
		aniColor.AniPlay();
		yield return new WaitForSeconds(fadeTime);
		ResetDefaults();
	}
	static public IEnumerator FadeFromWhite()
	{
		cam.enabled=true;
		faderAdd.SetActive(true);
		aniColor.startColor=whiteOne;
		aniColor.endColor=whiteZero;
		aniColor.aniTime=fadeTime;
		// White and vignette fades animate _TintColor on their own materials. Their highest alpha
		// is 0.5, not 1.
		aniColor.colorProp="_TintColor";
		aniColor.aniMat=faderAddMat;
		aniColor.AniPlay();
		yield return new WaitForSeconds(fadeTime);
		ResetDefaults();
	}
	static public IEnumerator FadeFromVin()
	{
		cam.enabled=true;
		faderVin.SetActive(true);
		aniColor.startColor=vinOne;
		aniColor.endColor=vinZero;
		aniColor.aniTime=fadeTime;
		aniColor.colorProp="_TintColor";
		aniColor.aniMat=faderVinMat;
		aniColor.AniPlay();
		yield return new WaitForSeconds(fadeTime);
		ResetDefaults();
	}
	void CompleteFunc()
	{
		ResetDefaults();
	}
	static public void ResetDefaults()
	{
		// The black fader colours are white in RGB. Only the alpha differs between start and end.
		blackZero=new Color(1,1,1,0);
		blackOne=new Color(1,1,1,1);
		whiteZero=new Color(1,1,1,0);
		whiteOne=new Color(1,1,1,0.5f);
		vinZero=new Color(0.5f,0.5f,0.5f,0);
		vinOne=new Color(0.5f,0.5f,0.5f,0.5f);	
		faderTrans.SetActive(false);
		faderAdd.SetActive(false);
		faderVin.SetActive(false);
		fadeTime=0.75f;
		if(showBlackAfterFade)
		{
			ShowBlack();
			showBlackAfterFade=false;
		}
		if(loadLevelAfterFade)
		{
			// FaderTrans is hidden a few lines up, so it is turned on again here to keep the
			// screen covered while the level loads.
			faderTrans.SetActive(true);
			if(!dontShowLoad)ShowLoad();
			loadLevelAfterFade=false;
			dontShowLoad=false;
			// The level is added to the scenes already loaded rather than replacing them.
			Application.LoadLevelAdditive(level);
		}
		// showLoadAfterFade is cleared whether or not it was set.
		if(showLoadAfterFade)ShowLoad();
		showLoadAfterFade=false;
	}
}
