/*
 * Empty Awake and ShowMenu overrides skip Upgrade's scene lookups and slot display.
 */
using UnityEngine;

[System.Serializable]
public class Upgrade_GetCoins : Upgrade
{
	public override void Awake() 
	{
		
	}
	
	public override void ShowMenu() 
	{
		
	}
}
