/*
 * Drives legacy animation clips from player input. The vertical axis plays walk forward or
 * backward, single key presses trigger named clips, and idle plays when nothing is held. The
 * collision callbacks only log what was hit.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAni2 : MonoBehaviour
{
    private string walk = "walk";

    private bool playerSandalHit;

    public virtual void Start()
    {
        this.playerSandalHit = false;
        // This makes looping the default wrap mode for the component's clips, so walk keeps
        // cycling while the axis is held.
        this.animation.wrapMode = WrapMode.Loop;
    }

    public virtual void Update()
    {
        float axis = Input.GetAxis("Vertical");
        // 0.2 is a dead zone: an axis of 0.5 walks forward at speed 1, -0.5 plays walk at speed -1
        // (reversed), and 0.1 falls through to the key checks.
        if (axis > 0.2f)
        {
            this.animation[this.walk].speed = 1f;
            this.animation.CrossFade(this.walk);
        }
        else
        {
            if (Input.GetAxis("Vertical") < -0.2f)
            {
                this.animation[this.walk].speed = -1f;
                this.animation.CrossFade(this.walk);
            }
            else if (Input.GetKeyDown(KeyCode.M))
            {
                this.animation.CrossFade("sandal");
            }
            else if (Input.GetKeyDown(KeyCode.N))
            {
                this.animation.CrossFade("kick");
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                this.animation.CrossFade("punch");
            }
            else if (Input.GetKeyDown(KeyCode.G))
            {
                this.animation.CrossFade("ghotra");
            }
            else if (Input.GetKeyDown(KeyCode.F))
            {
                this.animation.CrossFade("death");
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                this.animation.CrossFade("hit");
            }
            else if (!Input.anyKey)
            {
                // This branch is reached only when the axis is in the dead zone, no key went down
                // this frame and none is held. GetKeyDown is true only on the press frame, so
                // while a key stays held the chosen clip keeps playing.
                this.animation.CrossFade("idle");
            }
        }
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        hit.controller.detectCollisions = true;
        print("player hits object " + hit.gameObject.name);
        print("player hits controller " + hit.controller.tag);
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        print("player collides with " + other.gameObject.name);
    }

    public virtual void Main()
    {
    }
}
