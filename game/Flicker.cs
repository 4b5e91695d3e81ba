/*
 * Flickers a glowing material by easing its tint toward random brightness targets between min and
 * max at the strobe rate. Awake caches the material and the starting scale. Optionally, the
 * object's scale is jittered to 98–100% of that scale each time a new target is drawn.
 */
using UnityEngine;

[System.Serializable]
public class Flicker : MonoBehaviour {
	Material mat;
	Transform tf;
	float alpha;
	float targAlpha;
	public bool flickerScale = true;
	float size;
	public float origScale;
	
	public float strobe = 10f;
	public float min = .5f;
	public float max = .56f;
	public float setAlpha = 1f;
	
	public virtual void Awake () {
		tf = transform;
		mat = transform.renderer.material;
		alpha = 0.5f;
		origScale = tf.localScale.x;
		mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1f));
		GetTargetAlpha();
	}
	
	public virtual void GetTargetAlpha () {
		targAlpha = Random.Range(min, max);
		size = Random.Range(0.98f, 1f);
	}
	
	public virtual void Update () {
		alpha = Mathf.Lerp(alpha, targAlpha, Time.deltaTime * strobe);
		mat.SetColor("_TintColor", new Color(alpha, alpha, alpha, setAlpha));
		if(flickerScale) tf.localScale = new Vector3(size, size, size) * origScale;
		// With the default range, alpha stays within 0.1 of any target, so a new target and size
		// are drawn every frame.
		if(alpha <= (targAlpha + 0.1f)) GetTargetAlpha();
	}
}
