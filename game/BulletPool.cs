/*
 * Pre-instantiates total copies of the bullet prefab in Awake, links each to this pool and then
 * destroys the template. GetFromPool hands out the first bullet not in use, detached and active,
 * while BackToPool and ResetPool parent bullets back here at the pool's position, disabled and
 * inactive.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BulletPool : MonoBehaviour
{
    public GameObject bullet;
    public int total;
    public GameObject[] bulletGO;
    public Transform[] bulletTF;
    public Bullet[] bulletScript;
    int b;
    Bullet newBullet;
    Transform tf;

    public virtual void Awake()
    {
        tf = transform;
        bulletGO = new GameObject[total];
        bulletTF = new Transform[total];
        bulletScript = new Bullet[total];
        for (b = 0; b < total; b++)
        {
            GameObject tempGO = (GameObject)Instantiate(bullet);
            bulletGO[b] = tempGO;
            bulletTF[b] = tempGO.transform;
            bulletScript[b] = (Bullet)tempGO.GetComponent(typeof(Bullet));
            // Every bullet gets this pool, so its own range and hit code can return it.
            bulletScript[b].pool = (BulletPool)gameObject.GetComponent(typeof(BulletPool));
            bulletScript[b].enabled = false;
        }
        // The template is needed only for cloning and is destroyed once all copies exist.
        Destroy(bullet);
    }

    public virtual void ResetPool()
    {
        for (b = 0; b < total; b++)
            BackToPool(bulletScript[b]);
    }

    public virtual void BackToPool(Bullet _bullet)
    {
        // Parenting under the pool with a zero local position parks the bullet at the pool's
        // position.
        _bullet.tf.parent = tf;
        _bullet.tf.localPosition = Vector3.zero;
        _bullet.inUse = false;
        _bullet.enabled = false;
        _bullet.go.SetActive(false);
    }

    public virtual Bullet GetFromPool()
    {        
        // Linear scan from index 0; when every bullet is in use nothing matches, and newBullet
        // still holds whatever it held before (null before the first hand-out).
        for (b = 0; b < total; b++)
            if (bulletScript[b].inUse == false)
            {
                newBullet = bulletScript[b];
                // Detaching lets the bullet move in world space independent of the pool.
                newBullet.tf.parent = null;
                newBullet.enabled = true;
                newBullet.inUse = true;
                newBullet.go.SetActive(true);
                break;
            }

            return newBullet;
    }

    public virtual void Main()
    {
    }
}
