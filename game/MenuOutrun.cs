/*
 * Animates a bonus award: the "Outrun" and "Bonus" children slide in from opposite screen edges,
 * drift, then slide out on the far side. Awake must run first, because it caches both children and
 * derives their start and end positions from where they sit in the scene. OpenMenu is a coroutine
 * that shows the object and adds the rounded bonus to the HUD. It then chains iTween tweens: each
 * tween's oncomplete calls the next step, from OpenMenu to Opened to Extro. ResetOutRun puts both
 * children back at their start and deactivates the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuOutrun : MonoBehaviour
{
	Transform outrun;
	Transform bonus;
	public Transform tf;
	public GameObject go;
	/// <summary>
	/// End positions are the scene positions nudged 0.1 toward each other, so the drift in Opened
	/// can carry each label 0.2 across its scene x.
	/// </summary>
	Vector3 end_outrun;
	Vector3 end_bonus;
	Vector3 start_outrun;
	Vector3 start_bonus;
	public float bonusTotal;
	public TextMesh txt_bonus;
	public void Awake ()
	{
		tf = transform;
		go = gameObject;
		
		outrun = tf.Find("Outrun");
		bonus = tf.Find("Bonus");
		
		end_outrun = outrun.localPosition;
		end_bonus = bonus.localPosition;
		end_outrun.x -= 0.1f;
		end_bonus.x += 0.1f;
		
		start_outrun = outrun.localPosition;
		start_bonus = bonus.localPosition;
		// Only x is replaced, so each label enters at its own height and depth from -5.5 or 5.5.
		start_outrun.x = -5.5f;
		start_bonus.x = 5.5f;
		
		txt_bonus =	((TextMesh)bonus.Find("TextOutrun").GetComponent(typeof(TextMesh)));
	}
	public void Start ()
	{

	}
	public void ResetOutRun ()
	{
		outrun.localPosition = start_outrun;
		bonus.localPosition = start_bonus;
		
		go.SetActive(false);
	}
	public IEnumerator OpenMenu ()
	{
		go.SetActive(true);
		
		// Text and HUD get the same rounded value; a bonus of 12.6 shows "+13" and adds 13.
		txt_bonus.text = "+" + Mathf.Round(Director.coreScript.bonus);
		Director.hudScript.AddBonus((int)Mathf.Round(Director.coreScript.bonus));
		

		
		yield return new WaitForSeconds(0.3f);
		// Snapping to the start here restarts the slide cleanly, even if an earlier run left the
		// labels elsewhere.
		outrun.localPosition = start_outrun;
		bonus.localPosition = start_bonus;
		
		iTween.MoveTo( outrun.gameObject, iTween.Hash("time", 0.2f, "position", end_outrun, "islocal", true, "easeType", "linear"));
		// Only the bonus tween carries the callback, and both last 0.2s, so Opened runs once both
		// have arrived.
		iTween.MoveTo( bonus.gameObject, iTween.Hash("time", 0.2f, "position", end_bonus, "islocal", true, "easeType", "linear", "oncomplete", "Opened", "oncompletetarget", go));
	}
	public void Opened ()
	{
		Audio.title_sharp.Play();
		// Drift example: a label at scene x 0 ends at -0.1 and moves to 0.1 over 2 seconds.
		iTween.MoveTo( outrun.gameObject, iTween.Hash("time", 2f, "x", (end_outrun.x + 0.2f), "islocal", true, "easeType", "linear"));
		iTween.MoveTo( bonus.gameObject, iTween.Hash("time", 2f, "x", (end_bonus.x - 0.2f), "islocal", true, "easeType", "linear", "oncomplete", "Extro", "oncompletetarget", go));
	}
	public IEnumerator Extro ()
	{
		
		// Negating the start x sends each label out the opposite side; Outrun entered at -5.5 and
		// leaves toward 5.5.
		iTween.MoveTo( outrun.gameObject, iTween.Hash("time", 0.2f, "x", (start_outrun.x * -1), "islocal", true, "easeType", "linear"));
		iTween.MoveTo( bonus.gameObject, iTween.Hash("time", 0.2f, "x", (start_bonus.x * -1), "islocal", true, "easeType", "linear", "oncomplete", "Extro"));
		yield return new WaitForSeconds(0.2f);
	}
	public void Main ()
	{

	}
}
