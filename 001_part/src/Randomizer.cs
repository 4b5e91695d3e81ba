using UnityEngine;


[System.Serializable]
public class Randomizer : MonoBehaviour {

	public static void RandomizeBuiltinArray (object[] arr) {
	     // Randomizes any array containing objects in place; no return value since the array is passed by reference
	     for( int i = arr.Length - 1; i > 0; --i ){
	         // The exclusive max means j is never i, so every element moves and the result is not
	         // a uniform shuffle.
	         int j = Random.Range(0,i);
	         object tmp = arr[i];
	         arr[i] = arr[j];
	         arr[j] = tmp;
	     }
	 }

}
