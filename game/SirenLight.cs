/*
 * Turns a child named "Light" to a yaw taken from the shared World1.lightRot value after each
 * frame's updates, and can move the siren back to a fixed position.
 */
using UnityEngine;

[System.Serializable]
public class SirenLight : MonoBehaviour
{
    public Transform tf;
    public Transform sLight;
    public GameObject sirenLight;
    private float rotSpeed;
    private Vector2 offset;

    public SirenLight()
    {
        this.offset = Vector2.zero;
    }

    public void Awake()
    {
        this.tf = this.transform;
        this.sLight = this.tf.Find("Light");
    this.sirenLight = GameObject.Find("SirenLight");
        this.rotSpeed = 300.0f;
        this.rotSpeed = 1;
    }

    public void ResetSiren()
    {
        this.tf.position = new Vector3(0, 8, 12);
    }

    public void LateUpdate()
    {
    // lightRot is read as a fraction of a turn, negated: 0.25 gives a local yaw of -90 degrees.
    this.sLight.localEulerAngles = new Vector3(0, World1.lightRot * -360, 0);
  }

    public void Main()
    {
    }
}
