using UnityEngine;

/// <summary>
/// One stat upgrade with five notches; the level is stored in PlayerPrefs under the key in value.
/// </summary>
[System.Serializable]
public class UpgradeSlot : MonoBehaviour
{
	private Transform tf;
	private GameObject menuUpgrades;
	private GameObject butPlus;
	private GameObject coin;
	private Renderer[] notches;
	private int nextNotch;
	private int curUpgrade;
	private TextMesh text_percent;
	private TextMesh text_price;
	public string value;
	public string description;
	
	/// <summary>
	/// percents and cost are indexed by level 0 to 5, so each needs six elements.
	/// </summary>
	public string[] percents; //Strings for notch display
	public int[] cost; //Array of costs for upgrades
	
	public virtual void Awake() 
	{
		menuUpgrades = GameObject.Find("MenuUpgrades");	
		
		tf = transform;
		coin = tf.Find("slot_coin").gameObject;
		butPlus = tf.Find("ButPlus").gameObject;
		
		// Size 6 so notches 1 to 5 can be used directly by level number.
		notches = new Renderer[6];
		notches[1] = tf.Find("up_notch_1").renderer;
		notches[2] = tf.Find("up_notch_2").renderer;
		notches[3] = tf.Find("up_notch_3").renderer;
		notches[4] = tf.Find("up_notch_4").renderer;
		notches[5] = tf.Find("up_notch_5").renderer;
		
		text_percent = tf.Find("text_percent").GetComponent(typeof(TextMesh)) as TextMesh;
		text_price = tf.Find("text_price").GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	/// <summary>
	/// One purchase raises the level by one; cost[level] is the price of the next step.
	/// </summary>
	public virtual void AddUpgrade() 
	{
		if(cost[nextNotch] <= PlayerData.totalCoins) //If you have enough coins to pay for the upgrade
		{		
			// Raised before use, so the notch shown and the level saved are the new level.
			nextNotch ++;
			notches[nextNotch].enabled = true; //Show the next notch in images 
			PlayerPrefs.SetInt(value, nextNotch); //Update the value in prefs 
			PlayerPrefs.Save();
			
			// Reloads all three groups because the key could belong to any of them.
			PlayerData.GetPowerUps(); //Updates PlayerData to the new prefs
			PlayerData.GetUpgrades();
			PlayerData.GetWeapons();
					
			text_percent.text = description + percents[nextNotch]; //Change percent displayed for next upgrade
			text_price.text = cost[nextNotch].ToString(); //Change cost displayed for next upgrade
			
			// At level 5 the buy controls are hidden, so AddUpgrade cannot be pressed again.
			if(nextNotch >=5) //If the upgrade is full, remove plus buttons
			{
				butPlus.SetActive(false);
				coin.SetActive(false);
				text_price.gameObject.SetActive(false);
			}
			
			// Uses nextNotch-1 because nextNotch was already raised; from level 2 it pays cost[2].
			PlayerData.totalCoins -= cost[nextNotch-1]; //Subtract coins used to pay for upgrade
			PlayerData.SetCoins(); //Update coins
			
			menuUpgrades.SendMessage("SetCoins"); //Update displayed coins in menu
		}
	}
	
	//Sets slot values when the menu is opened and visualizes upgrades with PlayerPrefs
	public virtual void GetSlotValues() 
	{
		curUpgrade = PlayerPrefs.GetInt(value, 0); //Get the upgrade value from prefs 
		
		// Only turns notches on and never off, so a lower saved value leaves earlier notches
		// showing.
		for(int i=1; i<=curUpgrade; i++) //Show the number of notches from the prefs value 
		{
			notches[i].enabled = true;
		}
		
		if(curUpgrade == 5) //If the upgrade is full, remove plus buttons
		{
			butPlus.SetActive(false);
			coin.SetActive(false);
			text_price.gameObject.SetActive(false);
		}
		
		nextNotch = curUpgrade; //Notch number instance 
		text_percent.text = description + percents[curUpgrade]; //Change percent displayed for next upgrade
		// At level 5 this still reads cost[5], so that element must exist although it is hidden.
		text_price.text = cost[curUpgrade].ToString(); //Change cost displayed for next upgrade
	}
}
