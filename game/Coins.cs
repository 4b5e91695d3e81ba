/*
 * Holds static coin and gem counts, and the three coin row heights that CoinString uses for
 * bottom, middle and top placement.
 */
using UnityEngine;

[System.Serializable]
public class Coins : MonoBehaviour {
	[System.NonSerialized]
	public static int coins;
	[System.NonSerialized]
	public static int gems;
	[System.NonSerialized]
	public static float top = 6.5f;
	[System.NonSerialized]
	public static float mid = 4;
	[System.NonSerialized]
	public static float bot = 1.5f;
}
