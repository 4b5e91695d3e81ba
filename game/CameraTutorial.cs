using UnityEngine;

/// <summary>
/// The tutorial on the CameraTutorial object; each child is one tutorial prompt.
/// </summary>
[System.Serializable]
public class CameraTutorial : MonoBehaviour
{
	public void HideAllTuts()
	{
		foreach(Transform tut in transform)
			tut.gameObject.SetActive(false);
	}
}
