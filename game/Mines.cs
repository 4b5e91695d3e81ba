/*
 * Resets each non-null mine in mineArray, which must be assigned beforehand.
 */
using UnityEngine;

[System.Serializable]
public class Mines : MonoBehaviour
{
	public static Mine[] mineArray;
	
	public static void  ResetMine ()
	{
		for(int i = 0; i < mineArray.Length; i++)
		{
			if(mineArray[i])
			mineArray[i].ResetMine();
		}
	}
	public void Main ()
	{

	}
}
