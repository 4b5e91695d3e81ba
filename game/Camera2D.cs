/*
 * Moves the camera along z so it stays exactly distanceZ behind the target. Its height eases
 * toward the target's height plus height, within limits taken from Player.shiftArrayUp. With
 * smooth on, the camera also turns toward rotTarg each frame. Following starts only once the
 * target has moved far enough ahead, and that is also when Player.control is set to true.
 */
using UnityEngine;
[System.Serializable]
public class Camera2D : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float distanceZ=9f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	static public float defFOV=80;
	public int rot=330;
	public float damping;
	public bool smooth;
	public Transform rotTarg;
	static public Transform tf;
	public Quaternion rotation;
	public Quaternion currentRotation;
	public float currentRotationAngle;
	public float currentHeight;
	public float wantedRotationAngle;
	public float wantedHeight;
	static public bool @lock;
	void  Awake ()
	{
		tf=transform;
	}
	void  LateUpdate ()
	{
		// Example: with the target at z=30, distanceZ=9 and the camera at z=20, 21>=20 holds, so
		// the camera jumps to z=21. After that the condition stays true while the target moves
		// forward.
		if(target.position.z-distanceZ>=tf.position.z)
		{
			Follow();
			Player.control=true;
		}
		
		if(smooth)
		{
			rotation=Quaternion.LookRotation(rotTarg.position-tf.position);
			// Each frame turns the camera a fraction of the way toward rotTarg, set by damping
			// times the frame time.
			tf.rotation=Quaternion.Slerp(tf.rotation,rotation,Time.deltaTime*damping);
		}
	}
	void  Start ()
	{
		tf.LookAt(rotTarg);
	}
	public void  ResetCam ()
	{
		tf.position=new Vector3(10,4.759429f,25);
		tf.eulerAngles=new Vector3(0,202.03f,0);
		tf.LookAt(rotTarg);
	}
	public void  Follow()
	{
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		currentRotationAngle = tf.eulerAngles.y;
		currentHeight = tf.position.y;
		currentRotationAngle =  Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Example: with heightDamping=2 at 60 fps, the camera closes about 3% of the height gap
		// each frame.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		Vector3 pos=tf.position;
		pos.z = target.position.z-distanceZ;
		tf.position=pos;
		// shiftArrayUp[3] is the highest allowed height and shiftArrayUp[1] the lowest. The lower
		// limit is checked last, so it wins if the two ever cross.
		if(!(currentHeight<Player.shiftArrayUp[3]))currentHeight=Player.shiftArrayUp[3];
		if(!(currentHeight>Player.shiftArrayUp[1]))currentHeight=Player.shiftArrayUp[1];
		pos=tf.position;
		pos.y=currentHeight;
		tf.position=pos;
	}
}
