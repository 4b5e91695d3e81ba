/*
 * Caches its transform in Awake; Update does nothing each frame.
 */
using UnityEngine;

[System.Serializable]
public class W1_Blocker : MonoBehaviour
{
	private Transform tf;
	
	public virtual void Awake() 
	{
			tf = transform;
	}
	
	public virtual void Update() 
	{

	}
}
