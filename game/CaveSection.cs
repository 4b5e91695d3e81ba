/*
 * Holds the caves of one section and stacks them end to end along Z. Caves.CreateCaves assigns the
 * caves and caveScripts arrays, after which Caves.ArrangeCaves calls ParentCaves and then
 * PlaceCaves. PlaceCaves starts a recursive SetNextCave chain that positions each cave in index
 * order. The chain ends in GetLastY, which stores the floor height at the section's far end. The
 * remaining methods forward per-cave calls to every non-null Cave script, or hide and strip child
 * objects, while _tmpCaves is a working list that GetRandomCave draws from.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CaveSection : MonoBehaviour {
	
	/// <summary>
	/// Index order is layout order: SetNextCave places index 0 first, at local Z 0, and each later
	/// index one cave length further along.
	/// </summary>
	public GameObject[] caves;
	public Cave[] caveScripts;
	Transform caveTF;
	ArrayList _tmpCaves = new ArrayList();
	Transform nextCave;
	Transform lastCave;
	GameObject randCave;
	int randNum;
	
	float shiftZ;
	public int sectNum;
	public int nextCaveNum;
	public float sectLastY;
	
	public virtual void Awake () {
		// Both arrays are sized from the static Caves.cavesPerSect, and Caves.CreateCaves later
		// replaces them with arrays of its own.
		caves = new GameObject[Caves.cavesPerSect];
		caveScripts = new Cave[Caves.cavesPerSect];
	}

    public virtual void Randomize () {
		_tmpCaves = new ArrayList();
		for (int _k = 0; _k < caves.Length; _k++) {
			_tmpCaves.Add(caves[_k]);
		}
	}

    public virtual void GetCoinStrings () {
		for (int _h = 0; _h < caveScripts.Length; _h++) {
			// Unity's Object-to-bool test skips slots that are null or destroyed, so a partly
			// filled section does not throw.
			if (caveScripts[_h]) {
				caveScripts[_h].GetCoinStrings();
			}
		}
	}

    public virtual void GetPowerUps () {
		for (int _h = 0; _h < caveScripts.Length; _h++) {
			if (caveScripts[_h]) {
				caveScripts[_h].GetPowerUps();
			}
		}
	}

    public virtual void SetAllObjects () {
		for (int _l = 0; _l < caveScripts.Length; _l++) {
			if (caveScripts[_l]) {
				caveScripts[_l].SetAllObjects();
			}
		}
	}

    /// <summary>
    /// Resets shiftZ, nextCaveNum and lastCave before laying out, so calling this again re-stacks
    /// the caves from Z 0 and Y 0 rather than continuing past the last run.
    /// </summary>
    public virtual void PlaceCaves () {
		shiftZ = 0;nextCaveNum = 0;lastCave = null;
		for (int _i = 0; _i < caves.Length; _i++) {
			_tmpCaves.Add(caves[_i]);
		}
		SetNextCave();
	}

    public virtual void MoveColliders () {
		for (int _j = 0; _j < caveScripts.Length; _j++) {
			if (caveScripts[_j]) {
				caveScripts[_j].MoveColliders();
			}
		}
	}

    public virtual void DevDestroyLights () {
		for (int _h = 0; _h < caves.Length; _h++) {
			if (caves[_h].transform.Find("light")) {
				Destroy(caves[_h].transform.Find("light").gameObject);
			}
		}
	}

    public virtual void DevDestroyColumns () {
		for (int _j = 0; _j < caves.Length; _j++) {
			if (caves[_j].transform.Find("column_center")) {
				Destroy(caves[_j].transform.Find("column_center").gameObject);
			}
			if (caves[_j].transform.Find("column_side")) {
				Destroy(caves[_j].transform.Find("column_side").gameObject);
			}
		}
	}

    public virtual void GetLastY () {
		// Floor height at the end of the section: the last cave's local Y plus its lastY, e.g. a
		// last cave at Y 12 with lastY 3 gives 15.
		sectLastY =(caves[(caves.Length - 1)].transform.localPosition.y + ((Cave) caves[(caves.Length - 1)].GetComponent(typeof(Cave))).lastY);
	}

    public virtual void SetNextCave () {
		// Each call positions the cave at nextCaveNum, then recurses until the last index, so
		// nextCaveNum must be within caves.
		nextCave = caves[nextCaveNum].transform;
		var zPos = nextCave.localPosition;
		zPos.z = shiftZ;
		nextCave.localPosition = zPos;
		// Each cave after the first starts at the local Y of the previous cave plus its lastY, so
		// the floor heights join up; the first cave is pinned to Y 0.
		if (lastCave != null) {
			var yPos = nextCave.localPosition;
			yPos.y = (lastCave.localPosition.y + ((Cave) lastCave.GetComponent(typeof(Cave))).lastY);
			nextCave.localPosition = yPos;
		}
		else {
			var yPos = nextCave.localPosition;
			yPos.y = 0;
			nextCave.localPosition = yPos;
		}
		// With a cave length of 195, eight caves land at local Z 0, 195, 390 … 1365.
		shiftZ += Caves.caveLength;
		lastCave = nextCave;
		// Counts against Caves.cavesPerSect rather than caves.Length, so the array must hold at
		// least that many caves.
		if (nextCaveNum < (Caves.cavesPerSect - 1)) {
			nextCaveNum++;
			SetNextCave();
		}
		else {
			GetLastY();
		}
	}

    public virtual void GetRandomCave () {
		// Section 1 always takes the head of the list, and other sections pick at random.
		if (sectNum == 1) {
			randNum = 0;
		}
		else {
			randNum = Random.Range(0, _tmpCaves.Count);
		}
		// An empty _tmpCaves makes this index read fail, so the list must be filled before
		// drawing.
		randCave = (_tmpCaves[randNum] as GameObject);
		if (nextCave != null) {
			lastCave = nextCave;
		}
		nextCave = randCave.transform;
		// Removing the picked entry means each cave is drawn at most once until the list is
		// refilled.
		_tmpCaves.RemoveAt(randNum);
	}
	
	public virtual void HideCaves() {
		for (int _a = 0; _a < caves.Length; _a++) {
			// Deactivates every cave in the section; Caves.HideCaves then re-enables the single
			// cave it needs.
			caves[_a].SetActive(false);
		}
	}

    public virtual void ParentCaves () {
		for (int _i = 0; _i < caves.Length; _i++) {
			// Parenting under the section makes the local positions set by PlaceCaves relative to
			// it, and lets a section move carry its caves.
			caves[_i].transform.parent = this.transform;
		}
	}
}
