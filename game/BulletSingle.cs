/*
 * Player projectile with base damage 15 that starts one unit ahead of the player along its facing,
 * travels 150 units per second, and goes back to its BulletPool after its range or the core
 * section end. A trigger hit on the TakeDamage layer passes the hit position and damage to
 * TakeDamage; every hit then removes the bullet from collisions and returns it to the pool a
 * second later. Each Shoot lights the ship's ShootFlash with a random size.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BulletSingle : Bullet
{
    public virtual void Awake()
    {
        origDamage = 15;
        speed = 150;
        hitLayer = LayerMask.NameToLayer("TakeDamage");
        bulletLayer = LayerMask.NameToLayer("Bullet");
        ignoreLayer = LayerMask.NameToLayer("IgnoreAll");
        tf = transform;
        rb = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        go = gameObject;
        col = (Collider)gameObject.GetComponent(typeof(Collider));
        bulletScript = (BulletSingle)gameObject.GetComponent(typeof(BulletSingle));
        // The flash is found once by path under the Player object and shared by every shot.
        shootFlash = (ShootFlash)GameObject.Find("Player").transform.Find("Ship").Find("ShootFlash").GetComponent(typeof(ShootFlash));
        // A random pitch between 1 and 3 per instance keeps hit sounds from matching.
        sfx_hit.pitch = UnityEngine.Random.Range(1f, 3f);
        sfx_hit.volume = .35f;
        sfx_hit.playOnAwake = false;
        player = GameObject.Find("Player").transform;
        enabled = false;
        tf.position = Vector3.zero;
    }

    public override void Shoot()
    {
        shootFlash.enabled = true;
        shootFlash.alpha = 1;
        shootFlash.size = UnityEngine.Random.Range(.2f, 1.5f);
        // Switches back from IgnoreAll, where the previous hit left it, so it can collide again.
        go.layer = bulletLayer;
        enabled = true;
        tf.rotation = player.rotation;
        // Position uses the already-set rotation, so the bullet starts ahead of the player's nose;
        // origZ anchors the range check.
        tf.position = player.position + tf.forward*1;
        origZ = tf.position.z;
    }

    public virtual void Update()
    {
        tf.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
        CheckDist();
    }

    public virtual void CheckDist()
    {
        // Range is 300 in an intact core and 150 otherwise; e.g. fired at z 2000, it returns at z
        // 2150, or z 2300 in the core.
        if (Player.inCore && !Director.coreScript.isDestroyed)
            maxDist = 300;
        else
            maxDist = 150;

        if (tf.position.z >= origZ + maxDist)
        {
            pool.BackToPool(bulletScript);
            enabled = false;
        }

        // added for Core end
        if (tf.position.z >= Player.envChangeZ + Caves.coreSectLength)
        {
            pool.BackToPool(bulletScript);
            enabled = false;
        }
    }
    
    public virtual IEnumerator SendDamage(Collider collider)
    {
        // Damage only reaches objects on the TakeDamage layer; anything else just plays sfx_hit.
        if (collider.gameObject.layer == hitLayer)
        {
            ((TakeDamage)collider.gameObject.GetComponent(typeof(TakeDamage))).damagePos = tf.position;
            ((TakeDamage)collider.gameObject.GetComponent(typeof(TakeDamage))).Hit(damage);
            sfx_hit_damage.Play();
        }
        else
        {
            sfx_hit.Play();
        }

        go.layer = ignoreLayer;
        // Dropping to y -300 on IgnoreAll keeps the bullet out of play during the one-second wait
        // before the pool takes it back.
        tf.position = new Vector3(tf.position.x, -300, tf.position.z);
        yield return new WaitForSeconds(1);
        pool.BackToPool(bulletScript);
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        // SendDamage is a coroutine because it waits before returning the bullet.
        StartCoroutine(SendDamage(collider));
    }
}
