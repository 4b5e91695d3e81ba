/*
 * Turns a marker object into a row of coin positions and fills it from the coin pool. Awake reads
 * the row length from the marker's Z scale, then resets its transform. SetCoinPos fixes one height
 * for the whole row and steps each slot 2 units along Z. PlaceCoins then takes coins from the pool
 * for those slots, so SetCoinPos must run first.
 */
using UnityEngine;

[System.Serializable]
public class CoinString : MonoBehaviour {
	
	Transform tf;
	GameObject _ref;
	float origScale;
	float origRot;
	float spacing;
	
	float shiftZ;
	
	float shiftY;
	public float coinTotal;
	
	Quaternion cointRot;
	

	
	float[] randDists;
	float randDist;
	int randActive;
	public bool alwaysActive;
	public bool fullString;
	Coin[] coinArray;
	
	int floorLayer;
	
	public coinY coinPosY;
	int randLength;
		
	public Vector3[] coinPosArray;
	
	ObjectPool pool;
	Coin coin;

    public virtual void Awake () {
    	tf = transform;
		pool = GameObject.Find("PoolCoins").GetComponent(typeof(ObjectPool)) as ObjectPool;
 		floorLayer = LayerMask.NameToLayer("Floor");
		randDists = new float[3];
		randDists[0] = Coins.bot;
		randDists[1] = Coins.mid;
		randDists[2] = Coins.top;
		_ref = tf.Find("String").gameObject;
		spacing = 2;
    	origScale = Mathf.Round(tf.localScale.z);
    	origRot = Mathf.Round(tf.localScale.y);
    	// A marker with a Z scale of 20 gives 20 / 2 = 10 coin slots.
    	coinTotal = origScale / spacing;
    	tf.localScale = Vector3.one;
    	tf.localRotation = Quaternion.identity;
    	
    	Destroy(_ref);
		// Y is zeroed because each coin's height comes from PlaceY rather than from the marker.
		tf.position = new Vector3(tf.position.x, 0, tf.position.z);
    }

    public virtual void GetStringRandom () {
		// Sums three random values that are each rounded to 0 or 1; only a sum of 0 hides the
		// string.
		randActive = (int) (Mathf.Round(Random.value) + Mathf.Round(Random.value) + Mathf.Round(Random.value));
		if (randActive >= 1 || alwaysActive) {
			gameObject.SetActive(true);
		}
		else {
			gameObject.SetActive(false);
		}
	}

    public virtual void ResetCoins () {
	}

    public virtual void SetCoinPos () {
		// One random height is picked per call, so every coin in a random-height row shares it.
		randDist = randDists[Random.Range(0, 3)];
		shiftY = 0;
		shiftZ = 0;
		coinArray = new Coin[(int) coinTotal];
		coinPosArray = new Vector3[(int) coinTotal];
		// Slot 0 is left at its default; slot 1 sits at the string's own Z, and each next slot is
		// 2 units further on.
		for (int i = 1; i < coinTotal; i++) {
			coinPosArray[i] = new Vector3(tf.position.x,
											PlaceY(),
											(shiftZ) + tf.position.z);
			shiftZ += spacing;
		}
	}
	
	public virtual float PlaceY() {
		var _randY = 0.0f;
		
		switch (coinPosY) {
			case coinY.random:
				_randY = randDist;
				break;
			case coinY.top:
				_randY = Coins.top;
				break;
			case coinY.center:
				_randY = Coins.mid;
				break;
			case coinY.bottom:
				_randY = Coins.bot;
				break;
		}
		
			return _randY;
	}
	
	public virtual void PlaceCoins () {
			if (fullString) {
				randLength = (int) coinTotal;
			}
			else {
				// The upper bound is exclusive and uses the array size set by SetCoinPos.
				randLength = Random.Range(5, coinArray.Length);
			}
			for (int e = 1; e < randLength; e++) {
				coin = pool.GetFromPool();
				coin.tf.position = coinPosArray[e];
				coin.coinString = tf;
			}
    }

}
