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
		// Turns speed degrees per second about local Y; 250 at 60 fps is about 4.2 degrees per
		// frame.
		float yAxis = tf.localRotation.eulerAngles.y + (speed * Time.deltaTime);
		Quaternion x = tf.localRotation;
		Vector3 temp_vector1 = x.eulerAngles;
		temp_vector1.y = yAxis;
		x.eulerAngles = temp_vector1;
		tf.localRotation = x;
	}
	
	public virtual void Main ()  {
	}
}
