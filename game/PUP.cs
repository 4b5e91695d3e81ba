/*
 * Base for power-ups whose virtual hooks do nothing here. PowerUp yields an empty sequence unless
 * overridden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PUP : MonoBehaviour
{
	public float pTimer;
	public float pTime;
	
	public bool isPoweringDown;
	
	public virtual System.Collections.IEnumerator PowerUp ()
	{
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void PowerDown ()
	{
		
	}
	
	public virtual void StartPowerDown ()
	{
		
	}
	
}
