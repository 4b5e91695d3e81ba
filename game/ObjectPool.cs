/*
 * Keeps a fixed set of Coin objects made once in Awake and reused instead of being created and
 * destroyed in play. GetFromPool unparents and enables the first free entry in array order, and
 * BackToPool reparents, disables and resets it. The three arrays stay aligned by index, and the
 * template is destroyed only after every copy exists.
 */
using UnityEngine;

[System.Serializable]
public class ObjectPool : MonoBehaviour
{
	public GameObject @object;
	public int total;

	public GameObject[] gos;
	public Transform[] tfs;
	public Coin[] scripts;

	Coin newObj;
	
	Transform tf;
	
	public virtual void Awake ()
	{
		tf = transform;
		
		gos = new GameObject[total];
		tfs = new Transform[total];
		scripts = new Coin[total];
		
		for(int i = 0; i < total; i++)
		{
			GameObject go = (GameObject) Instantiate(@object);
			gos[i] = go;
			tfs[i] = go.transform;
			go.transform.parent = tf;
			scripts[i] = (Coin)go.GetComponent(typeof(Coin));
			// Each Coin is handed this pool so it can return itself through BackToPool.
			scripts[i].pool = (ObjectPool)gameObject.GetComponent(typeof(ObjectPool));
			scripts[i].enabled = false;
		}
		Destroy(@object);
	}
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void ResetPool ()
	{
		for(int i = 0; i < total; i++)
		{
			BackToPool(scripts[i]);
		}
	}
	
	public virtual void BackToPool (Coin _obj)
	{
		_obj.tf.parent = tf;
		_obj.tf.localPosition = Vector3.zero;
		_obj.inUse = false;
		_obj.enabled = false;
		_obj.ResetObject();
	}
	
	public virtual Coin GetFromPool ()
	{
		for(int i = 0; i < total; i++)
		{
			if(!scripts[i].inUse)
			{
				newObj = scripts[i];
				newObj.tf.parent = null;
				newObj.enabled = true;
				newObj.inUse = true;
				break;
			}
		}
		// When no entry is free, newObj still holds the entry picked by the previous call.
		return newObj;
	}
	
}
