/*
 * SetRot replaces the local rotation with the Euler angles in newRot, then disables the component.
 */
using UnityEngine;

[System.Serializable]
public class RotateAfterSet : MonoBehaviour {

	public Vector3 newRot;

	public void SetRot () {
		Quaternion rot = transform.localRotation;
		rot.eulerAngles = newRot;
		transform.localRotation = rot;
		enabled = false;
	}

}
