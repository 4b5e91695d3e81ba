/*
 * Runs a mine obstacle: a spinning model plus a damage collider that starts with 20 HP. Awake
 * caches the children and disables the script, so the model does not spin until ResetMine enables
 * it. AfterPosSet moves a top- or bottom-placed mine 1.5 units inward and makes its collider
 * hittable. BlowUp plays the explosion and sound. It then moves the collider to the IgnoreAll
 * layer so it takes no further hits, drops the model to y -500 out of view, flashes the light for
 * 0.2s and disables the script. ResetMine undoes each of these steps so the same mine can be used
 * again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mine : MonoBehaviour
{
	public bool collected;
	Transform coin;
	GameObject prefab;
	public Transform tf;
	public static ArrayList coinArray;
	public int id;
	Vector3 dist;
	float sqr;
	float collectDist;
	bool attract;
	public Vector3 origPos;
	ParticleSystem exp;
	Transform expTF;
	Transform mod;
	Obstacle obsScript;
	int ignoreLayer;
	Material mat;
	float alpha;
	GameObject col;
	TakeDamage takeDamage;
	GameObject mineLight;

	public Mine()
	{
		collectDist = 1.25f;
	}
	public void Awake ()
	{
		tf = transform;
		alpha = 1;
		
		ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
		
		col = tf.Find("Col_Mine").gameObject;
		takeDamage = (TakeDamage)col.GetComponent(typeof(TakeDamage));
		
		mod = tf.Find("MineModel");
		obsScript = (Obstacle)gameObject.GetComponent(typeof(Obstacle));
		mineLight = tf.Find("MineLight").gameObject;
		origPos = tf.localPosition;
		
		expTF = tf.Find("Exp");
		
		exp = (ParticleSystem)tf.Find("Exp").GetComponent(typeof(ParticleSystem));
		
		enabled = false;
	}
	public void Start ()
	{
		takeDamage.SetHP(20);
	}
	public void AfterPosSet ()
	{

		if(obsScript.top)
		{
			Vector3 pos = tf.position;
			pos.y -= 1.5f;
			tf.position = pos;
		}
		if(obsScript.bot)
		{
			Vector3 pos = tf.position;
			pos.y += 1.5f;
			tf.position = pos;
		}
		
		col.layer = LayerMask.NameToLayer("TakeDamage");
		Vector3 modPos = mod.localPosition;
		modPos.y = 0;
		mod.localPosition = modPos;
	}
	public IEnumerator BlowUp ()
	{
		Audio.exp2.Play();
		exp.Play();
		col.layer = ignoreLayer;
		Vector3 modPos = mod.localPosition;
		modPos.y = -500;
		mod.localPosition = modPos;
		mineLight.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		mineLight.SetActive(false);
		enabled = false;
	}
	public void ResetMine ()
	{
		mineLight.SetActive(false);
		takeDamage.ResetDamage();
		col.layer = LayerMask.NameToLayer("TakeDamage");
		mod.localPosition = Vector3.zero;
		enabled = true;
	}
	public void RotateMine ()
	{
		mod.Rotate(Vector3.up * Time.deltaTime * 300);	
	}
	public void Update ()
	{
		RotateMine ();
	}
	public void Main ()
	{

	}
}
