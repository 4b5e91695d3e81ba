/*
 * Fades a color from startColor to endColor over aniTime seconds and writes it into one material
 * property; the component sleeps until AniPlay records the start time and enables Update, which
 * switches itself off once the time is up.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AniColor : MonoBehaviour
{
    public Color startColor;
    public Color endColor;
    public float aniTime;
    public Color aniColor;
    public Material aniMat;
    public string colorProp;
    Transform tf;
    float startTime;

    public virtual void Awake()
    {
        tf = transform;
        enabled = false;
    }

    public virtual void Start() {}

    public virtual void ResetPos()
    {
    }

    public virtual void AniPlay()
    {
        startTime = Time.time;
        enabled = true;
    }

    public virtual void Update()
    {
        // Lerp clamps its factor, so the last frame writes endColor exactly even when it runs past
        // aniTime.
        aniColor = Color.Lerp(startColor, endColor, (Time.time - startTime) / aniTime);
        // Only these two property names are written, and _echoRGBA gets the color doubled; any
        // other colorProp still updates aniColor but leaves the material unchanged.
        if (colorProp == "_echoRGBA")
            aniMat.SetVector("_echoRGBA", aniColor*2);
        else
        if (colorProp == "_TintColor")
            aniMat.SetColor("_TintColor", aniColor);
        if (Time.time - startTime >= aniTime)
            enabled = false;
    }

    public virtual void Main()
    {
    }
}
