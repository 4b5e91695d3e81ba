using UnityEngine;

/// <summary>
/// Upgrade shop. Side tabs 1 to 4 map to menus[] and button[] at the same index; index 0 is not
/// used by the tabs.
/// </summary>
[System.Serializable]
public class MenuUpgrades : Menu
{
	GameObject menu;
	public GameObject[] menus;
	
	TextMesh text_coins;
	TextMesh text_gems;
	
	GameObject menuPowerUps;
	
	Transform butSide1;
	Transform butSide2;
	Transform butSide3;
	Transform butSide4;
	
	public Transform[] button;
	
	Transform hl;
	
	GameObject menuGameOver;
	
	bool gameOver;
	
	GameObject go;
	public override void Awake ()
	{
		go = gameObject;
		
		menu = transform.Find("SideMenu").gameObject;
		
		menuPowerUps = menu.transform.Find("Menu_PowerUps").gameObject;
		hl = menu.transform.Find("HL_Side");

		butSide1 = menu.transform.Find("ButSide1");
		((TextMesh)butSide1.Find("text_side").GetComponent(typeof(TextMesh))).text = "Power Ups";

		butSide2 = menu.transform.Find("ButSide2");
		((TextMesh)butSide2.Find("text_side").GetComponent(typeof(TextMesh))).text = "Weapons";

		butSide3 = menu.transform.Find("ButSide3");
		((TextMesh)butSide3.Find("text_side").GetComponent(typeof(TextMesh))).text = "Upgrades";
		
		butSide4 = menu.transform.Find("ButSide4");
		((TextMesh)butSide4.Find("text_side").GetComponent(typeof(TextMesh))).text = "Get Coins";
		
		text_coins = (TextMesh)menu.transform.Find("text_coinsug").GetComponent(typeof(TextMesh));
		text_gems = (TextMesh)menu.transform.Find("text_gems").GetComponent(typeof(TextMesh));
		
		//set positions
		((GUI_3D)go.GetComponent(typeof(GUI_3D))).SetPos();
		((GUI_3D)menu.transform.Find("ButBack").GetComponent(typeof(GUI_3D))).SetPos();

	}
	public override void Show ()
	{
		menuCamera.enabled = true;
		enabled = true;
		go.SetActive(true);
	}
	public override void Hide ()
	{
		menuCamera.enabled = false;
		enabled = false;
		go.SetActive(false);
	}
	public override void Start ()
	{
	
	}
	public override void Update ()
	{
		MobilePress();
		
#if UNITY_EDITOR || DEVELOPMENT_BUILD
		if(Input.GetKeyDown(KeyCode.Alpha8))
		{
			PlayerData.totalCoins += 10000;
			PlayerData.SetCoins();
			
			text_coins.text = PlayerData.totalCoins + "";
			text_gems.text = PlayerData.totalGems + "";
			
		}
		if(Input.GetKeyDown(KeyCode.Alpha9))
		{
			PlayerData.totalGems += 10;
			PlayerData.SetGems();
			
			text_coins.text = PlayerData.totalCoins + "";
			text_gems.text = PlayerData.totalGems + "";
		}
		if(Input.GetKeyDown(KeyCode.Alpha0))
		{
			PlayerPrefs.DeleteAll();
		}
#endif
	}
	public void SwitchMenu (int _num)
	{
		// Tab 4 loads the in-app store scene only when no "storeobject" exists yet. Otherwise it
		// opens like any other tab.
		if(_num == 4 && !GameObject.Find("storeobject"))
		{
			Application.LoadLevelAdditive("inapp");
		}
		else
		{
			HideMenus();
			menus[_num].SetActive(true);
			((Upgrade)menus[_num].GetComponent(typeof(Upgrade))).ShowMenu();
			// The highlight takes the tab button's x and y and keeps its own z.
			Vector3 hlPos = hl.transform.position;
			hlPos.x = button[_num].transform.position.x;
			hl.transform.position = hlPos;
			hlPos = hl.transform.position;
			hlPos.y = button[_num].transform.position.y;
			hl.transform.position = hlPos;
		}
	}
	public void	HideMenus ()
	{
		// Only indices 1 to 4 are hidden, so menus and button need at least 5 entries.
		for (	int i = 1; i <= 4; i++)
		{
			menus[i].SetActive(false);
		}
	}
	public override void Open ()
	{
		// Clears the run's coin and gem counters on entering the shop.
		Coins.coins = 0;
		Coins.gems = 0;

		if(!notFirstOpen)
		{
			((GUI_3D)gameObject.GetComponent(typeof(GUI_3D))).SetPos();
			notFirstOpen = true;
		}
		
		// Remembers whether the shop was entered from game over, so that Close returns there
		// instead of the main menu.
		if(Menus.gameOver.enabled) gameOver = true;
		
		Menus.mainMenu.Hide();
		Menus.gameOver.Hide();
		
		menu.SetActive(true);
		
		text_coins.text = PlayerData.totalCoins + "";
		text_gems.text = PlayerData.totalGems + "";
		
		menuPowerUps.SetActive(true);
		
		HideMenus();
		menus[1].SetActive(true);
		((Upgrade)menus[1].GetComponent(typeof(Upgrade))).ShowMenu();
		Vector3 hlPos = hl.transform.position;
		hlPos.x = button[1].transform.position.x;
		hl.transform.position = hlPos;
		hlPos = hl.transform.position;
		hlPos.y = button[1].transform.position.y;
		hl.transform.position = hlPos;
	}
	public override void Close ()
	{
		Hide();
		if(gameOver) Menus.gameOver.Show();
		else Menus.mainMenu.Show();
		
		// Cleared so the next opening from the main menu does not return to game over.
		gameOver = false;
	}
	public void SetCoins ()
	{
		text_coins.text = PlayerData.totalCoins + "";
	}
	
}
