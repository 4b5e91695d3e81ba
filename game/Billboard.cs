/*
 * Turns this object to face a camera transform each frame while it is visible; the visibility
 * callbacks toggle the component, so LateUpdate is skipped off-screen.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Billboard : MonoBehaviour
{
    public Transform cam;
    public bool lockX;
    public bool lockY;
    public bool lockZ;
    private Transform board;

    public virtual void Awake()
    {
        // Falls back to the scene object named MainCamera when none is assigned.
        if (cam == null)
            cam = GameObject.Find("MainCamera").transform;
        board = transform;
    }

    public virtual void LateUpdate()
    {
        // LookAt points the object's forward axis at the camera.
        board.LookAt(cam);
    }

    public virtual void OnBecameVisible()
    {
        enabled = true;
    }

    public virtual void OnBecameInvisible()
    {
        enabled = false;
    }

    public virtual void Main()
    {
    }
}
