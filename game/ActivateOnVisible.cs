/*
 * Empty component with a no-op constructor and an empty Main method.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ActivateOnVisible : MonoBehaviour
{
    public ActivateOnVisible()
    {
    }

    public virtual void Main()
    {
    }
}
