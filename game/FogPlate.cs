/*
 * Draws a two-plate fog layer tinted with the current world's fog colour. The plate named
 * "FogPlate" clones itself in Start. The front plate fades from opaque to clear at a rate of 2.5,
 * and the cloned back plate stays fully opaque.
 */
using UnityEngine;

[System.Serializable]
public class FogPlate : MonoBehaviour {
	Material mat;
	Material matBack;
	public float alpha;	
	public Transform tf;
	public Transform fogPlateBack;
	bool isOrig;
	public float nextPosZ;
	
	public virtual void Awake () {
		tf = transform;
		Vector3 pos = tf.position;
		pos.z = 0;
		tf.position = pos;
		
		if(tf.name == "FogPlate") isOrig = true;
		else Destroy(this);
	}
	
	public virtual void Start () {
		// Create second plate to 'wrap' fog
		if(isOrig) fogPlateBack = (Transform) Instantiate(tf);
		mat = tf.renderer.material;
		matBack = fogPlateBack.renderer.material;
		alpha = 1f;
	}
	
    public virtual void LateUpdate()	{
		// Because alpha is set to 1 in Start and only ever eased toward 0, the front plate fades
		// out once and does not return.
		alpha = Mathf.Lerp(alpha, 0, Time.deltaTime*2.5f);
		mat.SetVector("_echoRGBA", new Vector4(Worlds.world[Worlds.curWorld].fogColor.r, Worlds.world[Worlds.curWorld].fogColor.g, Worlds.world[Worlds.curWorld].fogColor.b, alpha));
		matBack.SetVector("_echoRGBA", new Vector4(Worlds.world[Worlds.curWorld].fogColor.r, Worlds.world[Worlds.curWorld].fogColor.g, Worlds.world[Worlds.curWorld].fogColor.b, 1f));
	}
}
