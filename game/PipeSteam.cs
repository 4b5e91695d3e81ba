/*
 * Holds a private steam object field and an empty Awake handler.
 */
using UnityEngine;

[System.Serializable]
public class PipeSteam : MonoBehaviour
{
	GameObject steam;
	
	public virtual void Awake ()
	{
		
	}
	
}
