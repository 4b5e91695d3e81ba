using UnityEngine;

[System.Serializable]
public class showcoins : MonoBehaviour{
	
	
	public void Start(){
		// The label text is set only once at Start. Update refreshes totalCoins from the saved
		// "Coins" key but not the text.
		this.GetComponent<TextMesh>().text = PlayerData.totalCoins.ToString();
	}
	
	public void Update(){
		if(PlayerData.totalCoins != PlayerPrefs.GetInt("Coins")) PlayerData.totalCoins = PlayerPrefs.GetInt("Coins");
	}
	 
	 
	 	 
	 	 
	 	 
  public void Main(){} //end Main
}
