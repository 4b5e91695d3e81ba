/*
 * Tracks hit points for an object and reports damage and death by SendMessage, to configurable
 * objects and method names. A core beam takes damage only while Player.inCore is set.
 */
using UnityEngine;

[System.Serializable]
public class TakeDamage : MonoBehaviour {
	
	public float HP;
	public bool isDestroyed;
	public bool isCoreBeam;
	public GameObject onDeathRunObject;
	public string onDeathFunc;
	public GameObject onDamageObject;
	public string onDamageFunc;
	public Vector3 damagePos;
	float origHP;
	
	public TakeDamage() {}
	
	public virtual void Awake ()  
	{
		// The starting HP is kept so ResetDamage can restore it; SetHP replaces both values.
		origHP = HP;
		if(onDeathRunObject == null) onDeathRunObject = gameObject;
	}
	
	public virtual void ResetDamage ()  
	{
		HP = origHP;
		isDestroyed = false;
	}
	
	public virtual void SetHP (float _HP)  
	{
		HP = _HP;
		origHP = HP;
	}
	
	public virtual void Hit (float _damage)  
	{
		if (isCoreBeam) {
			if (!isDestroyed && Player.inCore) {
				HP -= _damage;
				if(onDamageObject)
					onDamageObject.SendMessage(onDamageFunc);
				// Destroyed fires once: at HP 40, hits of 15 leave 25, then 10, then -5, and
				// isDestroyed blocks any later hits.
				if(!(HP > 0))
					Destroyed();
			}
		} else {
			if (!isDestroyed) {
				HP -= _damage;
				if(onDamageObject)
					onDamageObject.SendMessage(onDamageFunc);
				if(!(HP > 0))
					Destroyed();
			}
		}
	}
	
	public virtual void Destroyed ()  
	{
		isDestroyed = true ;
		onDeathRunObject.SendMessage( onDeathFunc );
	}
	
	public virtual void Main ()  {}
}
