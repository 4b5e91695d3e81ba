using UnityEngine;

/// <summary>
/// Display for an item not yet owned, showing its price.
/// </summary>
[System.Serializable]
public class UpgradeSlotBuy : MonoBehaviour
{
	private Transform tf;
	private TextMesh text_price;
	private TextMesh text_percent;

	public int id;
	public int price;
	public string value;
	public string description;
	
	public string[] percents; //Strings for notch display
	public int[] cost; //Array of costs for upgrades
	
	
	public virtual void Awake() 
	{
		tf = transform;

		//Get the price from the PARENT: the slot with the upgrade dynamics
		price = (tf.parent.GetComponent(typeof(Upgrade)) as Upgrade).price[id];
		
		text_percent = tf.Find("text_percent").GetComponent(typeof(TextMesh)) as TextMesh;
		text_price = tf.Find("text_price").GetComponent(typeof(TextMesh)) as TextMesh;
		text_price.text = price + ""; //Show the price of the power-up or weapon
	}
}
