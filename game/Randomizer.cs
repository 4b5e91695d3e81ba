using UnityEngine;


[System.Serializable]
public class Randomizer : MonoBehaviour {

	public static void RandomizeBuiltinArray (object[] arr) {
	     // Randomizes any array containing objects in place; no return value since the array is passed by reference
	     for( int i = arr.Length - 1; i > 0; --i ){
	         // The int max is exclusive, so i + 1 lets j be i and an element may stay in place.
	         int j = Random.Range(0,i + 1);
	         object tmp = arr[i];
	         arr[i] = arr[j];
	         arr[j] = tmp;
	     }
	 }

}
