using UnityEngine;

[System.Serializable]
public class showcoins : MonoBehaviour{
	
	
	public void Start(){
		// The label shows the coin total; Update refreshes totalCoins from the saved "Coins" key
		// and the text with it.
		this.GetComponent<TextMesh>().text = PlayerData.totalCoins.ToString();
	}
	
	public void Update(){
		if(PlayerData.totalCoins != PlayerPrefs.GetInt("Coins")) PlayerData.totalCoins = PlayerPrefs.GetInt("Coins");
		this.GetComponent<TextMesh>().text = PlayerData.totalCoins.ToString();
	}
	 
	 
	 	 
	 	 
	 	 
  public void Main(){} //end Main
}
