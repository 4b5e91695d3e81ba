/*
 * Spins a siren piece around its local z axis each frame and can move its parent back to a fixed
 * world position.
 */
using UnityEngine;

[System.Serializable]
public class CoreSirenLight : MonoBehaviour {

    private Transform tf,sLight,cam;
    private float rotSpeed;
    private Vector2 offset = Vector2.zero;
	
	public virtual void Awake () {
        cam = GameObject.Find("MainCamera").transform;
        tf = transform;

        sLight = tf.parent.Find("siren_light").Find("siren_light");


        //speed
        rotSpeed = 300;
        rotSpeed = 1;
	}

    public virtual void ResetSiren() {
        // This is a world position for the parent, not a local offset.
        tf.parent.position = new Vector3(7, 8, 13);
    }
	
	// Update is called once per frame
    public virtual void Update() {
        // Adds -300 degrees per second to the local z angle; at 60 fps that is 5 degrees a frame.
        tf.localEulerAngles = new Vector3(tf.localEulerAngles.x, tf.localEulerAngles.y, tf.localEulerAngles.z + (-300 * Time.deltaTime));
    }
	
	public virtual void Main () {
	}
}
