/*
 * Base class holding the shared state of pooled projectiles: references, damage, speed, layer
 * indices, the owning pool and hit sounds; subclasses fill these in Awake and override Shoot,
 * which does nothing here.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Bullet : MonoBehaviour
{
    public Transform tf;
    public Rigidbody rb;
    public float damage;
    public float origDamage;
    public Vector3 dir;
    public Transform player;
    public float speed;
    public Collider col;
    public GameObject go;
    public Bullet bulletScript;
    public bool inUse;
    public int hitLayer;
    public int ignoreLayer;
    public int bulletLayer;
    public BulletPool pool;
    public float origZ;
    public float maxDist;
    public AudioSource sfx_hit;
    public AudioSource sfx_hit_damage;
    public ShootFlash shootFlash;

    public virtual void Shoot()
    {
    }

    public virtual void Main()
    {
    }
}
