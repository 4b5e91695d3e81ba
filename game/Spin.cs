/*
 * Spins its object about Y and/or Z at spinSpeed degrees per second by rewriting Euler angles each
 * Update, and keeps the starting world rotation so SetOrigState can restore it.
 */
using UnityEngine;

[System.Serializable]
public class Spin : MonoBehaviour
{
	public float spinSpeed;
	public bool startDisabled;
	public bool X;
	public bool Y;
	public bool Z;
	private Quaternion origRot;
	private Transform tf;

	public Spin ()
	{
		this.spinSpeed = 250;
		// Defaults give 250 degrees per second about Y only, about 4.2 degrees per frame at 60
		// fps.
		this.Y = true;
	}

    public void Awake()
    {
        this.tf = this.transform;
        this.origRot = this.transform.rotation;
        // With startDisabled, Update does not run until other code enables the component.
        if (this.startDisabled)
        {
            this.enabled = false;
        }
    }

    public void Update()
    {
        float rot;

        if (this.Y)
        {
            rot = this.tf.rotation.eulerAngles.y + this.spinSpeed * Time.deltaTime;
            // Quaternion is a struct, so the rotation is copied, edited and written back; changing
            // tf.rotation.eulerAngles in place would not reach the transform.
            Quaternion temp = this.tf.rotation;
            Vector3 tempEuler = temp.eulerAngles;
            tempEuler.y = rot;
            temp.eulerAngles = tempEuler;
            this.tf.rotation = temp;
        }

        if (this.Z)
        {
            rot = this.tf.rotation.eulerAngles.z + this.spinSpeed * Time.deltaTime;
            Quaternion temp = this.tf.rotation;
            Vector3 tempEuler = temp.eulerAngles;
            tempEuler.z = rot;
            temp.eulerAngles = tempEuler;
            this.tf.rotation = temp;
        }
    }

    public void SetOrigState()
    {
        this.transform.rotation = this.origRot;
    }

    public void Main()
    {
    }
}
