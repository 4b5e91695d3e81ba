/*
 * Moves a transform's local position from startPos to endPos over aniTime seconds; AniPlay starts
 * the run, ResetPos snaps back to startPos, AniStop halts it, and Update disables itself when the
 * time has elapsed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AniMove : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;
    public float aniTime;
    Transform tf;
    float startTime;
    float time;

    public virtual void Awake()
    {
        tf = transform;
        enabled = false;
    }

    public virtual void Start() {}

    public virtual void ResetPos()
    {
        tf.localPosition = startPos;
    }

    public virtual void AniPlay()
    {
        startTime = Time.time;
        enabled = true;
    }

    public virtual void AniStop()
    {
        enabled = false;
    }

    public virtual void Update()
    {
        // Linear progress goes through Mathfx.Sinerp between 0 and 1 before the Lerp, so its
        // result, not raw elapsed time, sets the position.
        time = Mathfx.Sinerp(0, 1f, (Time.time - startTime)/aniTime);
        tf.localPosition = Vector3.Lerp(startPos, endPos, time);
        if (Time.time - startTime >= aniTime)
            enabled = false;
    }

    public virtual void Main()
    {
    }
}
