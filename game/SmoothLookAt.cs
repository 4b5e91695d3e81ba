/*
 * Keeps this object facing a target in LateUpdate, either easing toward the look rotation or
 * snapping to it, and does nothing while no target is set.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping;
    public bool smooth;

    public SmoothLookAt()
    {
        this.damping = 6.0f;
        this.smooth = true;
    }

    public void LateUpdate()
    {
        if (this.target)
        {
            if (this.smooth)
            {
    Quaternion rotation = Quaternion.LookRotation(this.target.position - this.transform.position);
    // t = deltaTime * damping, so at 60 fps with damping 6 each frame covers about 10% of the
    // remaining angle, slowing as it closes in.
    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * this.damping);
            }
            else
            {
                this.transform.LookAt(this.target);
            }
        }
    }

    public void Start()
    {
        // Freezing rigidbody rotation keeps physics from turning the object against the scripted
        // rotation.
        if (this.rigidbody)
        {
            this.rigidbody.freezeRotation = true;
        }
    }

    public void Main()
    {
    }
}
