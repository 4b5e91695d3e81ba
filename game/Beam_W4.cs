/*
 * Nudges the beam's local height when BeamSet is called: 8 becomes 7, 0 becomes 1.5, and 4 or any
 * other height is left as is; Awake also caches the Obstacle component.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Beam_W4 : MonoBehaviour
{
    Transform tf;
    Obstacle obs;

    public virtual void Awake()
    {
        tf = transform;
        obs = (Obstacle)tf.GetComponent(typeof(Obstacle));
    }

    public virtual void BeamSet()
    {
        // Exact float equality, so only heights set to exactly 8, 4 or 0 match.
        if (tf.localPosition.y == 8)
        {
            Vector3 tempPos = tf.localPosition;
            tempPos.y = 7;
            tf.localPosition = tempPos;
        }
        else
        if (tf.localPosition.y == 4)
        {
            return;
        }    
        else
        if (tf.localPosition.y == 0)
        {
            Vector3 tempPos = tf.localPosition;
            tempPos.y = 1.5f;
            tf.localPosition = tempPos;
        }
    }

    public virtual void Main()
    {
    }
}
