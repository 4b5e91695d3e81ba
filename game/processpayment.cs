/*
 * Hides the removeads object when a saved flag says ads are removed, and adds coins to the
 * displayed total, saving it.
 */
using System;
using UnityEngine;

[Serializable]
public class processpayment : MonoBehaviour
{
	public processpayment()
	{
	}
	
	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("adsremoved") == 1)
		{
			Destroy(GameObject.Find("removeads"));
		}
	}

	public virtual void addcoins(int coins)
	{
		// Sums from the yourcoins label text, not saved prefs; non-integer text makes int.Parse
		// throw.
		int _coins = int.Parse(((TextMesh)GameObject.Find("yourcoins").GetComponent(typeof(TextMesh))).text) + coins;
		PlayerPrefs.SetInt("Coins", _coins);
		PlayerPrefs.Save();
		((TextMesh)GameObject.Find("yourcoins").GetComponent(typeof(TextMesh))).text = _coins.ToString();
		((TextMesh)GameObject.Find("text_coinsug").GetComponent(typeof(TextMesh))).text = _coins.ToString();
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
