/*
 * Shakes the camera with static calls. Shake sets the strength and a decay that is multiplied by
 * 100, then enables this component. Each frame, Update moves the local position randomly within a
 * sphere of that strength. It also shifts the rotation values by up to 0.2 times the strength,
 * then lowers the strength. When the strength reaches zero or below, the original position and
 * rotation come back and the component turns itself off. KillShake stops the shake at once.
 */
using UnityEngine;

[System.Serializable]
public class CameraShake : MonoBehaviour {
	static public Vector3 originPosition;
	static public Quaternion originRotation;
	static public float shake_decay;
	static public float shake_intensity;
	static public MonoBehaviour script;
	static public Transform tf;
	void Awake()
	{
		script=this;
		tf=transform;
		enabled=false;
		originPosition=tf.localPosition;
		originRotation=tf.localRotation;
	}
	
	void Update(){
		if (shake_intensity > 0){
			tf.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
			tf.localRotation = new Quaternion(
				originRotation.x + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.y + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.z + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.w + Random.Range(-shake_intensity,shake_intensity)*.2f);
			shake_intensity -= shake_decay * Time.deltaTime;
		}
		else {
			tf.localPosition = originPosition;
			tf.localRotation = originRotation; 
			enabled=false;
		}
	}
	static public void KillShake()
	{
		tf.localPosition = originPosition;
		tf.localRotation = originRotation;
		script.enabled=false;
	}
	static public void Shake(float _decay,float _intensity)
	{
		shake_intensity=_intensity;
		// Example: Shake(0.0009, 0.15) gives a decay of 0.09 per second, so the shake lasts about
		// 1.7 seconds.
		shake_decay=_decay*100;
		script.enabled=true;
	}
}
