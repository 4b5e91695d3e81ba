/*
 * Spins the object about its local Y axis at speed degrees per second, leaving X and Z as they
 * are.
 */
using UnityEngine;

[System.Serializable]
public class SpinSet : MonoBehaviour {

	Transform tf;
	public float speed;
	
	public SpinSet() {
		speed = 250;
	} 
	
	public virtual void Awake ()  {
		tf = transform;
	}
	
	public virtual void Update ()  {
		// At the default 250, one full turn takes about 1.44 seconds.
		float yAxis = tf.localRotation.eulerAngles.y + (speed * Time.deltaTime);
		Quaternion rot = tf.localRotation;
		Vector3 tempEuler = rot.eulerAngles;
		tempEuler.y = yAxis;
		rot.eulerAngles = tempEuler;
		tf.localRotation = rot;
	}
	
	public virtual void Main ()  {
	}
}
