/*
 * Turns this object every frame to face the object named "CameraGame", which is found once in
 * Awake.
 */
using UnityEngine;

[System.Serializable]
public class LookAtCamera : MonoBehaviour 
{
	Transform tf;
	Transform cam;
	
	public virtual void Awake()
	{
		tf = transform;
		cam = GameObject.Find("CameraGame").transform;
	}
	
	public virtual void Update()
	{
		tf.LookAt(cam);
	}
}
