using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour 
{
	public Camera menuCamera; 			// Camera reference to turn on or off for menus
	public bool notFirstOpen;			// To check if the menu has been opened once before
	
	// Menu Next Button
	bool setDepth = true;
	float zDepth = -1000;
	Transform curMenu;
	
	// Mobile Input
	int i;
	RaycastHit hit;
	Ray ray;
	int butLayer = 19;
	ButtonMouse butScript;
	Touch touch;
		
	// Menu Display		
	public virtual void Show()
	{
		gameObject.SetActive(true);
		menuCamera.enabled = true;		// for Menus that are over the game rendered objects
		enabled = true; 
	}
	
	public virtual void Hide()
	{
		gameObject.SetActive(false);
		menuCamera.enabled = false;	
		this.enabled = false;
	}
	
	public virtual void Open()
	{
	}
	public virtual void Close()
	{
		
	}
	
	public virtual void ResetMenu()
	{
	}
	
	// Hooks the menus override; ButtonMouse reaches them by SendMessage.
	public virtual void Awake() {}
	public virtual void Start() {}
	public virtual void Update() {}
	public virtual void ShowButtons() {}
	public virtual void HideButtons() {}
	public virtual void OpenUpgrades() {}
	public virtual void MenuExtro() {}
	public virtual void ShowUpgrades() {}
	public virtual void PauseGame() {}
	public virtual void QuitGame() {}
	public virtual void QuitNo() {}
	public virtual void MuteGame() {}
	public virtual IEnumerator StartIntro() { yield break; }
	public virtual IEnumerator Replay() { yield break; }
	public virtual IEnumerator Back() { yield break; }
	public virtual IEnumerator MenuIntro() { yield break; }
	public virtual IEnumerator PlayGame() { yield break; }
	public virtual IEnumerator QuitYes() { yield break; }
	
	
	public virtual void Disable()
	{	 
		this.enabled = false;
	}
	
	public virtual void Enable()
	{
		this.enabled = true;
	}
	
	public virtual void MobilePress() //For FixedUpdate on iPhone
	{
			// Allows for multi-touch
			if(OS.platform == 1) {
				// The loop is one-based, so touches are read at i-1.
				for(i = 1; i <= Input.touchCount; i++)
				{
					ray = menuCamera.ScreenPointToRay(Input.touches[i-1].position);
					
					if(Physics.Raycast(ray, out hit)) {
						// Select Button
						if(hit.transform.gameObject.layer == butLayer) {
							// The touch is kept only when a button is hit. The Ended check below
							// then tests the last button touch, which may come from an earlier
							// call.
							touch = Input.touches[i-1];
							butScript = (ButtonMouse)hit.transform.GetComponent(typeof(ButtonMouse));
							if(!butScript.down) butScript.Press();
							butScript.down = true;
						}
												
						// CLick
						if(touch.phase == TouchPhase.Ended) {
							// Pressed fires only when this same call has just set the button down.
							if(butScript && butScript.down == true) {
									if(butScript.param != -999999) butScript.Pressed();
									else butScript.Pressed();
							}
						}
					}
				}
				
				// Reset Button
				if(butScript) {
					// Out runs only once every finger is lifted. The down flag is cleared on every
					// call, so each call starts from unpressed.
					if(Input.touchCount == 0) {
						butScript.down = false;
						butScript.Out();
					}
					butScript.down = false;
					butScript.overPlayed = false;
				}
				
			}
			
	}
}
