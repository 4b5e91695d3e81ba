/*
 * Keeps the static list of coin strings that Caves.ArrangeCaves fills, and forwards a reset to
 * each non-null entry.
 */
using UnityEngine;

[System.Serializable]
public class CoinStrings : MonoBehaviour {
	
    [System.NonSerialized]
    public static CoinString[] coinStringArray;

	public static void ResetCoins () {
		for (int a = 0; a < coinStringArray.Length; a++) {
			if (coinStringArray[a]) {
				coinStringArray[a].ResetCoins();
			}
		}
	}
}
