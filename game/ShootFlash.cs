/*
 * Fades a flash out after it is enabled: OnEnable restarts alpha at 1, Update decays it into the
 * material tint at half strength, and the component turns itself off once alpha is near zero.
 */
using UnityEngine;

[System.Serializable]
public class ShootFlash : MonoBehaviour
{
    private Material mat;
    private Transform tf;
    public float alpha;
    public float size;

    public void Awake()
    {
        this.tf = this.transform;
        this.mat = this.transform.renderer.material;
        this.alpha = 1;
        this.mat.SetVector("_echoRGBA", new Vector4(1, 1, 1, 0));
        // The flash stays idle until other code enables the component, which runs OnEnable and
        // resets alpha.
        this.enabled = false;
    }

    public void OnEnable()
    {
        this.alpha = 1;
    }

    public void Update()
    {
        // t = deltaTime * 22, so at 60 fps alpha keeps about 63% per frame and falls below 0.001
        // in roughly 16 frames.
        this.alpha = Mathf.Lerp(this.alpha, 0, Time.deltaTime * 22);
        this.mat.SetVector("_TintColor", new Color(1, 1, 1, this.alpha / 2));
        this.tf.localScale = new Vector3(this.size, this.size, this.size);
        this.tf.eulerAngles = Vector3.zero;
        this.tf.eulerAngles = this.tf.eulerAngles + new Vector3(0, 90, 0);
        if (this.alpha <= 0.001f)
        {
            this.enabled = false;
        }
    }

    public void Main()
    {
    }
}
