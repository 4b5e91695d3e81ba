/*
 * Prepares one cave section. Awake creates an empty holder for colliders at the cave's origin.
 * MoveColliders detaches that holder at the cave's position and moves each active collider into
 * it, except those named EnemyShip. ResetCave puts the holder back and places the cave under
 * Sections/World plus its world number, at the local origin. GetPowerUps and GetCoinStrings store
 * the child components, so they must run before PlacePowerUps and PlaceCoins.
 */
using UnityEngine;
[System.Serializable]
public class Cave : MonoBehaviour {
	public float lastY=0;
	public GameObject colFloor;
	public GameObject colCeiling;
	public Transform sect;
	public Transform colliders;
	public CoinString[] coinStrings;
	public PowerUp[] pups;
	public int world;
	public int buildSectNum;
	
	void Awake()
	{
		colliders=new GameObject().transform;
		colliders.parent=transform;
		colliders.localPosition=Vector3.zero;
	}
	
	public void ResetCave()
	{
		gameObject.SetActive(true);
		colliders.parent=transform;
		// Sections must contain a child named World followed by world, or the cave ends up without
		// a parent.
		transform.parent=GameObject.Find("Sections").transform.Find("World"+world);
		transform.localPosition=Vector3.zero;
		
	}
	public void PlacePowerUps()
	{
		for(int i=0;i<pups.Length;i++)pups[i].ResetPowerUp();
	}
	public void PlaceCoins()
	{
		for(int i=0;i<coinStrings.Length;i++)coinStrings[i].PlaceCoins();
	}
	public void GetPowerUps()
	{
		Component[] comps=GetComponentsInChildren(typeof(PowerUp));
		pups=new PowerUp[comps.Length];
		for(int i=0;i<comps.Length;i++)
		{
			pups[i]=comps[i] as PowerUp;
		}
	}
	public void GetCoinStrings()
	{
		Component[] comps=GetComponentsInChildren(typeof(CoinString));
		coinStrings=new CoinString[comps.Length];
		for(int i=0;i<comps.Length;i++)
		{
			coinStrings[i]=comps[i] as CoinString;
		}
	}
	public void SetAllObjects()
	{
		Component[] comps=GetComponentsInChildren(typeof(Obstacle));
		Obstacle obs=null;
		for(int i=0;i<comps.Length;i++)
		{
			obs=comps[i] as Obstacle;
			obs.SetPos();
			// SetRot runs only after SetPos, for obstacles that have a RotateAfterSet component.
			if(obs.GetComponent(typeof(RotateAfterSet)))((RotateAfterSet)obs.GetComponent(typeof(RotateAfterSet))).SetRot();
			
		}	
	}
	public void MoveColliders()
	{
		colliders.position=transform.position;
		// Once detached, the holder and the colliders moved into it are no longer children of the
		// cave. Later child searches here will not find them until ResetCave.
		colliders.parent=null;
		Component[] comps=GetComponentsInChildren(typeof(Collider));
		Collider col=null;
		for(int i=0;i<comps.Length;i++)
		{
			col=comps[i] as Collider;
			if(col.name!="EnemyShip")col.transform.parent=colliders;
		}
	}
}
