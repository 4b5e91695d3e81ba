/*
 * Base class for each world's look; subclasses override Setup and InstantReset to apply fog,
 * ambient light and camera settings.
 */
using UnityEngine;

[System.Serializable]
public class World : MonoBehaviour {
	public Camera mainCamera;
	public Color fogColor;
	public Color ambColor;
	
	public virtual void Setup(){}
	public virtual void InstantReset(){}
	public virtual void Main(){}
}
