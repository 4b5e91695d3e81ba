/*
 * Runs one menu button. Press shows a highlight over the button and Out hides it again. Pressed
 * plays the button sound and sends the method name in func to a target object. Nothing happens in
 * any of these unless the Menu component found on menu is enabled.
 */
using UnityEngine;
[System.Serializable]
public class ButtonMouse: MonoBehaviour
{
	public GameObject menu;
	public GameObject goFunc;
	public string func;
	/// <summary>
	/// -999999 means there is no argument, so Pressed sends func with no parameter.
	/// </summary>
	public int param=-999999;
	public bool disableMenuOnPress;
	public Transform hl;
	public bool scaleHL;
	public bool hideOnPressed;
	[HideInInspector]
	public bool down;
	Menu menuScript;
	RaycastHit hit;
	Ray ray;
	int i;
	Transform tf;
	Touch touch;
	[HideInInspector]
	public bool overPlayed;
	void Awake()
	{
		tf=transform;
		// menu must be assigned and carry a Menu component, or every later call fails.
		menuScript=(Menu)menu.GetComponent(typeof(Menu));
	}
	void Over()
	{
		if(menuScript.enabled)
		{
			if(!overPlayed)overPlayed=true;
			if(hl)
			{
				hl.position=tf.position;
				Vector3 pos=hl.position;
				// The highlight goes to the button's position, moved 0.25 along z.
				pos.z+=0.25f;
				hl.position=pos;
				hl.gameObject.SetActive(true);
				if(scaleHL)hl.localScale=tf.localScale;
			}
		}
	}
	public void Out()
	{
		if(menuScript.enabled&&hl)
		{
			Vector3 pos=hl.position;
			// The highlight is moved 100 units down before it is hidden.
			pos.y-=100;
			hl.position=pos;
			hl.gameObject.SetActive(false);
		}
	}
	public void Press()
	{
		Over();
	}
	public void Pressed()
	{
		if(menuScript.enabled)
		{
			if(hideOnPressed)hl.gameObject.SetActive(false);
			Audio.butpress.Play();
			// goFunc, when set, gets the message instead of menu.
			if(goFunc)
			{
				if(param!=-999999)goFunc.SendMessage(func,param);
				else goFunc.SendMessage(func);
			}
			else
			{
				if(param!=-999999)menu.SendMessage(func,param);
				else menu.SendMessage(func);
			}
			if(disableMenuOnPress)menuScript.Disable();
		}
	}
}
