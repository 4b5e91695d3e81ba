/*
 * Calls SetWormhole on the scene's Wormhole component whenever any collider enters this object's
 * trigger.
 */
using UnityEngine;

[System.Serializable]
public class Vortex : MonoBehaviour
{
	private Wormhole wh;
	
	public virtual void Awake() 
	{
		wh = GameObject.Find("Wormhole").GetComponent(typeof(Wormhole)) as Wormhole;
	}
	
	public virtual void OnTriggerEnter(Collider collider) 
	{
		wh.SetWormhole();
	}
}
