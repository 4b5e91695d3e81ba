/*
 * Reads touches each frame into static flags. down is set by a touch in the left half above the
 * bottom quarter, and powerOn by a touch in the bottom-left corner a quarter of the screen wide
 * and high. swipeDir records a vertical swipe on the right half.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SwipeControl : MonoBehaviour {
	float startTime;
	Vector2 startPos;
	bool couldBeSwipe;
	float comfortZone;
	float minSwipeDist;
	float maxSwipeTime;
	Touch touch;
	float swipeTime;
	float swipeDist;
	
	[NonSerialized]
	public static bool down;
	
	[NonSerialized]
	public static bool powerOn;
	
	[NonSerialized]
	public static int swipeDir;
	int i;
	int t;
	public string butLayer;
	int butLayerInt;
	RaycastHit hit;
	Ray ray;
	Camera cameraGUI;

	public SwipeControl ()
	{
		comfortZone = 10000;
		minSwipeDist = 20f;
		maxSwipeTime = 1f;
	}

	public virtual void Awake ()
	{
		butLayerInt = LayerMask.NameToLayer(butLayer);
		cameraGUI = GameObject.FindWithTag("GUICamera").camera;
	}

	public static void ClearSwipe ()
	{
		// swipeDir is only reset here, so it holds the last swipe until a caller clears it.
		swipeDir = 0;
	}

	public virtual void CheckSwipe (){
		// Both flags are rebuilt from the current touches each frame, so they stay true only while
		// a matching touch is held.
		down = false;
		powerOn = false;
		if ( Input.touchCount > 0 ) { 
			t = 1;
			while (t <= Input.touchCount) {
				touch = Input.touches[(t - 1)];
				if (!(touch.position.x > Screen.width / 2))
				if (!(touch.position.y < Screen.height / 4))
					down = true;

				if (!(touch.position.x > Screen.width / 4))
				if (!(touch.position.y > Screen.height / 4))
					powerOn = true;

				if (touch.phase == TouchPhase.Began) {
					couldBeSwipe = true;
					startPos = touch.position;
					startTime = Time.time;
				}
				else if (touch.phase == TouchPhase.Moved) {
					if (!(touch.position.x <= Screen.width /2)) {
						if (couldBeSwipe) {
							if (!(Mathf.Abs(touch.position.y-startPos.y) <= 5))
							{
							// Once a moving right-half touch has drifted more than 5 pixels
							// vertically, the signed pixel offset is stored, positive for upward.
							// couldBeSwipe then blocks further readings until a new touch begins.
							swipeDir = (int)(touch.position.y - startPos.y);
							couldBeSwipe = false;
							}
						}
					}
				}
				t ++;
			}
		}
	}

	public virtual void Update ()
	{
		CheckSwipe();
	}

	public virtual void Main ()
	{
	}
}
