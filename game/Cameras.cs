/*
 * Finds the object named CameraGame and keeps its camera for other scripts.
 */
using UnityEngine;
[System.Serializable]
public class Cameras: MonoBehaviour
{
	static public Camera camGame;
	void Awake()
	{
		camGame=GameObject.Find("CameraGame").camera;
	}
}
