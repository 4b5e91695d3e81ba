/*
 * Pins an object to a screen edge, corner or centre of the GUI camera. The posX and posY choices
 * become pixel coordinates, which are projected at the camera's near clip plane. Only world x and
 * y are changed.
 */
using UnityEngine;

[System.Serializable]
public class GUI_3D : MonoBehaviour {
	public X posX;
	public Y posY;
		
	float setX;
	float setY;
	
	public bool manualSet;
	public Camera cameraGUI;
	float origZ;

	
	public virtual void Awake () {
	}
	
	public virtual void Start () {
		// With manualSet, placement waits until another caller invokes SetPos.
		if(!manualSet) SetPos();
	}
	
	public virtual void SetPos () {
		switch(posX) {
		case X.none:
			setX = 0;
			break;
		case X.left:
			setX = 0;
			break;
		case X.center:
			// This is integer division, so a width of 1025 gives 512.
			setX = Screen.width / 2;
			break;
		case X.right:
			setX = Screen.width;
			break;
		}
		
		switch(posY) {
		case Y.none:
			setY = 0;
			break;
		case Y.bottom:
			setY = 0;
			break;
		case Y.center:
			setY = Screen.height / 2;
			break;
		case Y.top:
			setY = Screen.height;
			break;
		}
		
		Vector3 pos = transform.position;
		// Only the projected x is kept here and the projected y below, so the object's z stays
		// unchanged.
		pos.x = cameraGUI.ScreenToWorldPoint(new Vector3(setX, setY, cameraGUI.nearClipPlane)).x;
		transform.position = pos;
		pos = transform.position;
		pos.y = cameraGUI.ScreenToWorldPoint(new Vector3(setX, setY, cameraGUI.nearClipPlane)).y;
		transform.position = pos;
	}
}
