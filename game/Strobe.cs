/*
 * Pulses the brightness of a shared material's _echoRGBA vector every frame, so every object using
 * that material pulses together.
 */
using UnityEngine;

[System.Serializable]
public class Strobe : MonoBehaviour {
	public float strobe;
	public float min;
	public float max;
	public float setAlpha;
	
	Material mat;
	Transform tf;
	float alpha;
	
	public Strobe() {
		strobe = 10;
		min = 0.5f; 
		max = 0.56f; 
		setAlpha = 1f;
	}
	
	public virtual void Awake ()  {
		tf = transform; 
		mat = tf.renderer.sharedMaterial;
		alpha = 0.5f;
		mat.SetVector("_echoRGBA", new Color(min, min, max, 1));
	}
	
	public virtual void Update ()  {
		// PingPong runs between 0 and max, so the colour channels swing between 1 and 1 + max,
		// which is 1.56 by default.
		alpha = Mathf.PingPong(Time.time*strobe, max)+1;
		mat.SetVector("_echoRGBA", new Color(alpha, alpha, alpha, setAlpha));
	}
	
	public virtual void Main ()  {
	}
}
