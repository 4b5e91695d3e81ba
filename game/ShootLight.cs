/*
 * Shows this object as a brief shot light: Start hides it, the Shoot coroutine shows it for 0.2
 * seconds, and StopShoot hides it at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShootLight : MonoBehaviour
{
    public GameObject go;

    public void Awake()
    {
        this.go = this.gameObject;
    }

    public void Start()
    {
        this.go.SetActive(false);
    }

    /// <summary>
    /// Must be run through StartCoroutine; calling it directly only builds the iterator.
    /// </summary>
    public IEnumerator Shoot()
    {
                this.go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
                this.go.SetActive(false);
    }

    public void StopShoot()
    {
        this.go.SetActive(false);
    }

    public void Main()
    {
    }
}
