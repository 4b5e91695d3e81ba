/*
 * Scales 0–255 channel values to Unity's 0–1 range, e.g. 255, 51, 0, 255 gives 1, 0.2, 0, 1.
 */
using UnityEngine;

[System.Serializable]
public class Convert : MonoBehaviour {

	public static Color RGBtoDec(float _r, float _g, float _b, float _a) {
		return new Color(_r / 255, _g / 255, _b / 255, _a / 255);
	}
}
