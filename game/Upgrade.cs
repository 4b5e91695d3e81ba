using UnityEngine;

/// <summary>
/// Base for the upgrade menu pages; upgradeCat picks the behaviour: 1 is power-ups, 3 is weapons, 4
/// is the stat upgrade page.
/// </summary>
[System.Serializable]
public class Upgrade : MonoBehaviour
{
	public Transform tf;
	public Transform hl;
	public Transform hlBuy;
	
	public int upgradeCat;
	public bool showHL;
	/// <summary>
	/// slot, bslot and pup are indexed 1 to 4, so each array needs at least five elements and index
	/// 0 is never read.
	/// </summary>
	public GameObject[] slot;
	public Transform[] pup;
	public GameObject[] bslot;
	/// <summary>
	/// Indexed by the same slot number as slot[] and bslot[], so price[2] is the cost of item 2.
	/// </summary>
	public int[] price;
	
	public GameObject menuUpgrades;
	
	/// <summary>
	/// Finds objects by scene name, so renaming "MenuUpgrades", "HL_Slot_Selected" or "HLBuy"
	/// leaves these fields null.
	/// </summary>
	public virtual void Awake() 
	{
		menuUpgrades = GameObject.Find("MenuUpgrades");	
		
		tf = transform;
		
		hl = GameObject.Find("HL_Slot_Selected").transform; //Find the highlight that hovers over the selected power up or weapon
		hlBuy = GameObject.Find("HLBuy").transform; //Find the highlight to buy the upgrade
	}
	
	//Check if the player has enough coins to buy the power up or weapon
	public virtual void BuyUpgrade(int _num) 
	{
		// A purchase with too few coins changes nothing and gives no feedback.
		if(upgradeCat == 1) //If buying a power-up
		{
			if(PlayerData.totalCoins >= price[_num])
			{
				// Ownership is recorded before the coins are taken; both happen in the same call,
				// so nothing runs between them.
				PlayerData.SetHasPup(_num); //Set True in PlayerData hasPup[] array for the power up you now have
				PlayerData.GetHasPup(); //Retrive the PlayerData hasPup[] array so you know if you have the power up
				
				slot[_num].SetActive(true); //Enable the power-up
				bslot[_num].SetActive(false); //Disable ghosted power-up 
				
				PlayerData.totalCoins -= price[_num]; //Subtract coins to pay for the power-up
				PlayerData.SetCoins(); //Update coins
				
				menuUpgrades.SendMessage("SetCoins"); //Update displayed coins in menu
				
				// The purchase also selects the bought item, so buying replaces the current
				// selection.
				SetPowerUp(_num); //Set the new power-up as selected
				
				//Move the BuyHL off the screen until a upgrade option is hovered
				const int Y_OFF = -100;
				// Vector3 is a struct, so the position is copied, edited and assigned back.
				var hlBuyPos = hlBuy.position;
				hlBuyPos.y = Y_OFF;
				hlBuy.position = hlBuyPos;
			}
		}
		
		if(upgradeCat == 3) //If buying a weapon
		{
			if(PlayerData.totalCoins >= price[_num])
			{
				PlayerData.SetHasWeapon(_num); //Set True in PlayerData hasWeapon[] array for the weapon you now have
				PlayerData.GetHasWeapon(); //Retrive the PlayerData hasWeapon[] array so you know if you have the weapon
				
				slot[_num].SetActive(true); //Enable the weapon
				bslot[_num].SetActive(false); //Disable ghosted weapon 
				
				PlayerData.totalCoins -= price[_num]; //Subtract coins to pay for the weapon
				PlayerData.SetCoins(); //Update coins

				menuUpgrades.SendMessage("SetCoins"); //Update displayed coins in menu
				
				SetPowerUp(_num); //Set the new weapon as selected
				
				//Move the BuyHL off the screen until a upgrade option is hovered
				const int Y_OFF = -100;
				var hlBuyPos = hlBuy.position;
				hlBuyPos.y = Y_OFF;
				hlBuy.position = hlBuyPos;
			}
		}
	}
	
	//Display power ups player has
	public virtual void ShowPups()
	{
		// Starts at 1 to match the 1-based slot arrays.
		for(int i=1; i<=4; i++)
		{
			if(PlayerData.hasPup[i] == 1) //If the player does have the power-up
			{
				slot[i].SetActive(true); //Enable the power-up icon
				bslot[i].SetActive(false); //Disable ghosted icon
			}
			else //If the player doesn't have the power-up
			{
				slot[i].SetActive(false); //Disable power-up icon
				bslot[i].SetActive(true); //Enable ghosted icon to buy
			}
		}
	}
	
	//Display weapons player has
	public virtual void ShowWeapons()
	{
		for(int i=1; i<=4; i++)
		{
			if(PlayerData.hasWeapon[i] == 1) //If the player does have the weapon
			{
				slot[i].SetActive(true); //Enable the weapon icon
				bslot[i].SetActive(false); //Disable ghosted icon
			}
			else //If the player doesn't have the weapon
			{
				slot[i].SetActive(false); //Disable weapon icon
				bslot[i].SetActive(true); //Enable ghosted icon to buy
			}
		}
	}
	
	//Show the power ups and weapons the player has when the menu is opened
	public virtual void ShowMenu() 
	{
		// The highlight renderer follows showHL; its GameObject is switched on or off further down
		// by category.
		if(!showHL) //If the upgrade menu highlight (HL) shouldn't be shown
		{
			hl.renderer.enabled = false; //Hide the hightlight 			
		}
		else //If the HL should be shown
		{
			hl.renderer.enabled = true; //Show the hightlight 			
		}
		
		for(int i=1; i<=4; i++) //Power-ups and weapons 1-4
		{
			// Every icon and ghost starts enabled; ShowPups or ShowWeapons then hides one of each
			// pair.
			slot[i].SetActive(true); //Enable the icons 
			
			if(upgradeCat == 1 || upgradeCat == 3) //Check power ups and weapons
				bslot[i].SetActive(true); //Enable the ghost icons to buy
		}
		
		// Each slot refreshes its own notches and text from PlayerPrefs.
		slot[1].SendMessage("GetSlotValues"); //Set selected values
		slot[2].SendMessage("GetSlotValues");
		slot[3].SendMessage("GetSlotValues");
		slot[4].SendMessage("GetSlotValues");
		
		if(upgradeCat == 1) //If power ups
		{
			ShowPups(); //Display the power ups needed
			hl.gameObject.SetActive(true);
			
			//Set custom highlight (HL) that hovers over selected power up
			var hlPos = hl.position;
				hlPos.x = slot[PlayerData.curPup].transform.position.x;
				hl.position = hlPos;
			
			hlPos = hl.position;
				hlPos.y = slot[PlayerData.curPup].transform.position.y;
				hl.position = hlPos;
			
			//Start rotating the selected power up and weapon
			if(pup[PlayerData.curPup])
				pup[PlayerData.curPup].gameObject.GetComponent<Spin>().enabled = true;
		}
		
		if(upgradeCat == 3) //If weapons
		{
			ShowWeapons(); //Display the weapons needed
			hl.gameObject.SetActive(true);
			
			//Set custom highlight (HL) that hovers over selected weapon
			var hlPos = hl.position;
				hlPos.x = slot[PlayerData.curWeapon].transform.position.x;
				hl.position = hlPos;
			
			hlPos = hl.position;
				hlPos.y = slot[PlayerData.curWeapon].transform.position.y;
				hl.position = hlPos;
		}
			
		// Category 4 has no single selection, so the highlight is hidden.
		if(upgradeCat == 4) //If the upgrade menu
			hl.gameObject.SetActive(false);
	}

	//Set the power up or weapon as selected 
	public virtual void SetPowerUp(int _pup)
	{
		if(upgradeCat == 1) //If setting a power up
		{
			PlayerData.curPup = _pup; //Set in PlayerData current power up 
			
			//Set custom highlight (HL) that hovers over selected power up
			var hlPos = hl.position;
				hlPos.x = slot[_pup].transform.position.x;
				hl.position = hlPos;
			
			hlPos = hl.position;
				hlPos.y = slot[_pup].transform.position.y;
				hl.position = hlPos;
			
			//Start rotating the selected power up and stop rotating for others
			if(pup[PlayerData.curPup])
			{
				for(int i=1; i<=4; i++)
				{
					// Spin is switched off and reset on every icon, so only the chosen one turns.
					pup[i].gameObject.GetComponent<Spin>().enabled = false;
					pup[i].gameObject.GetComponent<Spin>().SetOrigState();
				}
				
				pup[PlayerData.curPup].gameObject.GetComponent<Spin>().enabled = true;
			}
			
			PlayerData.SetPup(); //Update selected power up in player prefs
			
			// Outside a game no HUD exists, so it is only updated in game.
			if(Director.inGame) //If in game, update HUD to show power up icon
				Director.hudScript.GetHudPup();
		}
		
		if(upgradeCat == 3) //If setting a weapon
		{
			PlayerData.curWeapon = _pup; //Set in PlayerData current weapon
			
			//Set custom highlight (HL) that hovers over selected weapon
			var hlPos = hl.position;
				hlPos.x = slot[_pup].transform.position.x;
				hl.position = hlPos;
			
			hlPos = hl.position;
				hlPos.y = slot[_pup].transform.position.y;
				hl.position = hlPos;
			
			PlayerData.SetWeapon();	//Update selected weapon in player prefs
				
			if(Director.inGame) //If in game, update player script's weapon
				Director.playerScript.SetWeapon();
		}
	}
}
