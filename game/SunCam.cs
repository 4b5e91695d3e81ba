/*
 * Controls a sun sprite through static fields, so other code can call SetSun and Hide without
 * holding a reference. Awake fills those fields, and Start hides the object until SetSun shows it.
 * In world 3, Update ties the sun's alpha to the player's height. In world 4, a Flicker component
 * animates the sun instead. Setting startFade makes Update fade the sun out and hide it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SunCam : MonoBehaviour
{
	
	[NonSerialized]
	public static GameObject sun;
	
	[NonSerialized]
	private static Material sunMat;
	
	[NonSerialized]
	public static
	Color sunColor;
	
	[NonSerialized]
	public static bool startFade;
	
	[NonSerialized]
	public static SunCam sunScript;
	
	[NonSerialized]
	private static Transform tf;
	
	[NonSerialized]
	private static GameObject go;
	
	[NonSerialized]
	public static Flicker flicker;
	
	public SunCam ()
	{
	}

	/// <summary>
	/// Because these references are static, they belong to whichever instance ran Awake last.
	/// </summary>
	public virtual void Awake ()
	{
		tf = transform;
		go = gameObject;
		flicker = (Flicker)tf.GetComponent (typeof(Flicker));
		sun = GameObject.Find ("SunCam");
		sunScript = (SunCam)gameObject.GetComponent (typeof(SunCam));
		sunColor = new Color (0.5f, 0.5f, 0.5f, 0.7f);
		sunMat = sun.renderer.material;
	}

	public virtual void Start ()
	{
		flicker.enabled = false;
		enabled = false;
		gameObject.SetActive(false);
	}

	public static void Hide ()
	{
		go.SetActive(false);
		sunScript.enabled = false;
		flicker.enabled = false;
	}

	public static void SetSun ()
	{
		sun.SetActive(true);
		startFade = false;
		sunColor.a = 0.7f;
		if (Worlds.curWorld == 3) { 
			sunScript.enabled = true;
			tf.localPosition = new Vector3 (-1.145855f, 0.56934f, 9.5126f);
			tf.localEulerAngles = new Vector3 (3.4007f, 173.1312f, 359.7892f);
			tf.localScale = new Vector3 (8.928373f, 8.928373f, 8.928373f);
			sunMat.SetColor ("_TintColor", sunColor);
		}
		else if (Worlds.curWorld == 4) {
			flicker.enabled = true;
			flicker.origScale = 17.91793f;
			sunScript.enabled = false;
			tf.localPosition = new Vector3 (-0.04510222f, 4.701703f, 10.75097f);
			tf.localEulerAngles = new Vector3 (3.4007f, 173.1312f, 359.7892f);
			tf.localScale = new Vector3 (17.91793f, 17.91793f, 17.91793f);
			sunMat.SetColor ("_TintColor", sunColor);
		} 
	}

	public virtual void Update ()
	{
		// Without a fade, alpha follows player height: at y 1.5 it is 1.7, and it reaches 0 at y
		// 5.75.
		if (startFade) {
			// From an alpha of 0.7, a fade lasts about 0.14 seconds.
			sunColor.a -= 5 * Time.deltaTime;
			if (!(sunColor.a > 0)) {
				startFade = false;
				enabled = false;
				gameObject.SetActive(false);
			}
		} else
		sunColor.a = (6.5f - Player.playerTrans.position.y) / 2.5f - 0.3f;
		sunMat.SetColor ("_TintColor", sunColor);
	}

	public virtual void Main ()
	{
	}
}
