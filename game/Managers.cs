/*
 * Keeps its GameObject alive across scene loads through DontDestroyOnLoad.
 */
using UnityEngine;

[System.Serializable]
public class Managers : MonoBehaviour 
{
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
		
   	public virtual void Start()
	{
			
	}

}
