/*
 * Awake finds the five menus and five highlight transforms by object name and stores them in
 * static fields, so other scripts can reach them without a reference. All five highlights start
 * hidden. The statics stay null until Awake has run. The static Hide therefore needs Awake to have
 * found every menu first. Hide closes all five menus through their own Hide methods.
 */
using UnityEngine;
[System.Serializable]
public class Menus : MonoBehaviour
{
	
	public static bool inMenu;
	
	public static Menu mainMenu;
	public static Menu optionsMenu;
	public static Menu regenMenu;
	public static Menu gameOver;
	public static Menu upgrades;
	
	public static Transform hlBack;
	public static Transform hlMain;
	public static Transform hlOptions;
	public static Transform hlQuit;
	public static Transform hlRegen;
	
	public void Awake ()
	{
		mainMenu = (Menu)GameObject.Find("Menu_Main").GetComponent(typeof(Menu));
		optionsMenu = (Menu)GameObject.Find("Options").GetComponent(typeof(Menu));
		regenMenu = (Menu)GameObject.Find("MenuRegen").GetComponent(typeof(Menu));
		gameOver = (Menu)GameObject.Find("Menu_GameOver").GetComponent(typeof(Menu));
		upgrades = (Menu)GameObject.Find("MenuUpgrades").GetComponent(typeof(Menu));

		hlBack = GameObject.Find("HL_Back").transform;
		hlMain = GameObject.Find("HL_Main").transform;
		hlOptions = GameObject.Find("HL_Options").transform;
		hlQuit = GameObject.Find("HL_Quit").transform;
		hlRegen = GameObject.Find("HL_Regen").transform;

		hlBack.gameObject.SetActive(false);
		hlMain.gameObject.SetActive(false);
		hlOptions.gameObject.SetActive(false);
		hlQuit.gameObject.SetActive(false);
		hlRegen.gameObject.SetActive(false);
	}
	public static void Hide()
	{
		mainMenu.Hide();
		optionsMenu.Hide();
		regenMenu.Hide();
		gameOver.Hide();
		upgrades.Hide();
	}
	public void Main ()
	{

	}
}
