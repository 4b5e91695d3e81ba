/*
 * Spins two child pivots, SpinnerTop and SpinnerBot, around their local up axis each frame and
 * ties four child lights to the component's enabled state. Awake caches the pivots and lights that
 * OnEnable and OnDisable then switch on and off.
 */
using UnityEngine;

[System.Serializable]
public class Core : MonoBehaviour {

    private Transform spinTop;
    [System.NonSerialized]
    public static Transform spinBot;
    private GameObject tl1,tl2,bl1,bl2;
    public float spinSpeed=200;
	
	public virtual void Awake () {

        //my transform
        spinTop = transform.Find("SpinnerTop");
        spinBot = transform.Find("SpinnerBot");

        //get lights
        tl1 = spinTop.Find("l1").gameObject;
        tl2 = spinTop.Find("l2").gameObject;
        bl1 = spinBot.Find("l1").gameObject;
        bl2 = spinBot.Find("l2").gameObject;
	}

    public virtual void Start() {
    }

    public virtual void Update() {
        Spin();
    }

    public virtual void Spin() {
        // Multiplying by deltaTime turns spinSpeed into degrees per second; at 200 and 60 fps each
        // step is about 3.3 degrees.
        spinTop.Rotate(Vector3.up * Time.deltaTime * spinSpeed);
        spinBot.Rotate(Vector3.up * Time.deltaTime * spinSpeed);
    }

    public virtual void OnEnable() {
        tl1.SetActive(true);
        tl2.SetActive(true);
        bl1.SetActive(true);
        bl2.SetActive(true);
    }

    public virtual void OnDisable() {
        tl1.SetActive(false);
        tl2.SetActive(false);
        bl1.SetActive(false);
        bl2.SetActive(false);
    }

    public virtual void Main() {
    }
}
