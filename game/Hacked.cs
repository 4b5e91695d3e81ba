/*
 * Defines a MonoBehaviour whose Awake is empty, so it adds no runtime behaviour.
 */
using UnityEngine;

[System.Serializable]
public class Hacked : MonoBehaviour 
{
	TextMesh ls;
	
	public virtual void Awake()
	{
	}
}
