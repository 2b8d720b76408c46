/*
 * Destroys its own GameObject, and everything on it, 1.04 seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyGUI : MonoBehaviour
{
    public virtual void Start()
    {
        Destroy(this.gameObject, 1.04f);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
