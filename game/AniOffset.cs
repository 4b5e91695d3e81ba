/*
 * Scrolls a material's _echoUV offset at speedX and speedY units per second while enabled;
 * playRightAway starts it from Awake, otherwise it waits for StartAni, and StopAni pauses it
 * without resetting the offset.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AniOffset : MonoBehaviour
{
    public bool playRightAway = true;
    float frameRate = .02f;
    Vector2 offset;
    Material mat;
    public float speedX = .5f;
    public float speedY = .5f;

    public virtual void Awake()
    {
        // sharedMaterial is edited directly, so every renderer using this material scrolls
        // together.
        mat = renderer.sharedMaterial;
        // set the offset 
        offset.x = 0;
        offset.y = 0;
        if (playRightAway)
            StartAni();
        else
        {
            enabled = false;
        }
    }

    public virtual void StartAni()
    {
        enabled = true;
    }

    public virtual void StopAni()
    {
        enabled = false;
    }

    public virtual void Update()
    {
        offset.x += speedX * Time.deltaTime;
        offset.y += speedY * Time.deltaTime;
        // Each axis wraps to 0 once it reaches 20 or -20; e.g. at the default 0.5 per second an
        // axis wraps after 40 seconds.
        if (offset.x >= 20 || offset.x <= -20)
            offset.x = 0;
        if (offset.y >= 20 || offset.y <= -20)
            offset.y = 0;
        mat.SetVector("_echoUV", new Vector4(offset.x, offset.y, 0, 0));
    }

    public virtual void Main()
    {
    }
}
