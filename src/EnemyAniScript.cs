/*
 * Lets keys trigger legacy animation clips, one per frame in the order checked, and falls back to
 * idle.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAniScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            print("Space Pressed");
            this.animation.CrossFade("punch");
        }
        else if (Input.GetKeyDown(KeyCode.G))
        {
            this.animation.CrossFade("ghotra");
        }
        else if (Input.GetKeyDown(KeyCode.K))
        {
            this.animation.CrossFade("kick");
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            this.animation.CrossFade("death");
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            this.animation.CrossFade("walk");
        }
        else if (!this.animation.isPlaying)
        {
            // Idle starts only when no clip is playing, such as after a non-looping clip ends.
            this.animation.CrossFade("idle");
        }
        // This is checked outside the chain, so releasing W returns to idle even in a frame where
        // another key was pressed.
        if (Input.GetKeyUp(KeyCode.W))
        {
            this.animation.CrossFade("idle");
        }
    }

    public virtual void Main()
    {
    }
}
