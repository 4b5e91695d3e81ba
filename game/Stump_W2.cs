/*
 * Drives a stump obstacle that, when the player enters its trigger, glides 5.2 units down or up
 * (chosen by the Obstacle's top flag) and turns on its strobing warning, then snaps back after ten
 * seconds. The component stays disabled outside that window, so Update runs only while the stump
 * is open. SwitchLayer records the rest position that both Update and CloseUp use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stump_W2 : MonoBehaviour
{
	Transform tf;
	Transform stump;
	Rigidbody rb;
	float moveSpeed;
	Vector3 origPos;
	int playerLayer;
	bool top;
	Transform warning;
	Light theLight;
	bool opened;
	float lerp;
	
	
	public Stump_W2 ()
	{
	}
	
	public virtual void Awake ()
	{
		tf = transform;
		stump = tf.Find ("Stump");
		rb = (Rigidbody)GetComponent (typeof(Rigidbody));
		theLight = stump.Find ("StumpLight").light;
		warning = stump.Find ("Warning");
		moveSpeed = 2;
		top = ((Obstacle)GetComponent (typeof(Obstacle))).top;
		playerLayer = LayerMask.NameToLayer ("Player");
	}
	
	public virtual void Start ()
	{
		// A stump rotated about Z, such as one hung upside down, gets its warning sign flipped by
		// 180 degrees.
		if (Mathf.Round (tf.rotation.eulerAngles.z) != 0) {
			Vector3 tempEuler = warning.localEulerAngles;
			tempEuler.z = 180;
			warning.localEulerAngles = tempEuler;
		}
		((Strobe)warning.GetComponent (typeof(Strobe))).enabled = false;
		enabled = false;
	}
	
	public virtual void OpenUp ()
	{
		enabled = true;
		((Strobe)warning.GetComponent (typeof(Strobe))).enabled = true;
		StartCoroutine (CloseUp ());
	}
	
	public virtual void Update ()
	{
		if (top) {
			// Eases toward the target, covering moveSpeed times deltaTime of the remaining gap
			// each frame, about 3% at 60 fps.
			stump.position = Vector3.Lerp (stump.position, new Vector3 (origPos.x, origPos.y - 5.2f, origPos.z), moveSpeed * Time.deltaTime);
		} else {
			stump.position = Vector3.Lerp (stump.position, new Vector3 (origPos.x, origPos.y + 5.2f, origPos.z), moveSpeed * Time.deltaTime);
		}
	}
	
	public virtual IEnumerator CloseUp ()
	{
		yield return new WaitForSeconds (10);
		stump.position = origPos;
		((Strobe)warning.GetComponent (typeof(Strobe))).enabled = false;
		// Clearing opened lets the next entry by the player trigger the stump again.
		opened = false;
		enabled = false;
	}
	
	public virtual void SwitchLayer ()
	{
		origPos = stump.position;
		gameObject.layer = LayerMask.NameToLayer ("IgnoreBullet");
	}
	
	public virtual void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.layer == playerLayer && !opened) {
			opened = true;
			OpenUp ();
		}
	}
	
	public virtual void Main ()
	{
	}
}
