/*
 * Enemy turret projectile that moves along its local negative z at 80 units per second from
 * wherever it was placed, returns to its pool once it falls 50 units behind the player's z, and
 * calls Director.playerScript.Die when it touches the Player layer.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletTurret : Bullet
{
    public virtual void Awake()
    {
        origDamage = 15;
        speed = 80;
        hitLayer = LayerMask.NameToLayer("Player");
        bulletLayer = LayerMask.NameToLayer("TurretBullet");
        ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
        tf = transform;
        rb = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        go = gameObject;
        col = (Collider)gameObject.GetComponent(typeof(Collider));
        bulletScript = (BulletTurret)gameObject.GetComponent(typeof(BulletTurret));
        player = GameObject.Find("Player").transform;
        enabled = false;
        tf.position = Vector3.zero;
    }

    public override void Shoot()
    {
        go.layer = bulletLayer;
        enabled = true;
        // Shoot sets neither position nor rotation; origZ is taken from wherever the bullet
        // already sits.
        origZ = tf.position.z;
    }

    public virtual void Update()
    {
        tf.Translate(-Vector3.forward * speed * Time.deltaTime, Space.Self);
        CheckDist();
    }

    public virtual void CheckDist()
    {
        // E.g. with the player at z 500, the bullet returns once it is at or below z 450.
        if (tf.position.z <= player.position.z-50)
        {
            pool.BackToPool(bulletScript);
            enabled = false;
        }
    }

    public virtual void SendDamage(Collider collider)
    {
        if (collider.gameObject.layer == hitLayer)
        {
            // Any touch on the Player layer kills outright; damage is not used and the bullet is
            // not returned to the pool here.
            Director.playerScript.Die();
        }
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        SendDamage(collider);
    }
}
