/*
 * Each frame picks Idle or Attack from the straight-line distance to player and runs that state.
 * When attacking, the enemy turns to face the player and crossfades the punch clip. When the
 * cooldown allows, it also spawns a sandal at hand and pushes it forward with an impulse of size
 * force.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAI1 : MonoBehaviour
{
    public float attackDistance = 10f;

    private EnemyAIStatus status = EnemyAIStatus.Idle;

    public Transform hand;

    public Transform player;

    public GameObject sandal;

    public float fireRate = 10f;

    public float force = 25f;

    public Vector3 lastPos;

    private float nextFire;

    public CharacterController controller;

    public virtual void Awake()
    {
        this.controller = (CharacterController)GetComponent(typeof(CharacterController));
    }

    public virtual void Start()
    {
        this.lastPos = base.transform.position;
    }

    public virtual void Update()
    {
        this.CheckStatus();
        switch (this.status)
        {
            case EnemyAIStatus.Idle:
                this.Idle();
                break;
            case EnemyAIStatus.Attack:
                this.Attack();
                break;
        }
    }

    public virtual void CheckStatus()
    {
        // The test is strictly less than: with attackDistance at 10, a player exactly 10 units
        // away leaves the enemy Idle.
        float distance = (this.player.position - base.transform.position).magnitude;
        if (distance < this.attackDistance)
        {
            this.status = EnemyAIStatus.Attack;
        }
        else
        {
            this.status = EnemyAIStatus.Idle;
        }
    }

    public virtual void Attack()
    {
        base.transform.LookAt(this.player.transform);
        this.animation.CrossFade("punch");
        // fireRate is a gap in seconds, not shots per second: with 10, throws happen at most every
        // 10 s. nextFire starts at 0, so the first attacking frame can throw at once.
        if (Time.time > this.nextFire)
        {
            this.nextFire = Time.time + this.fireRate;
            GameObject shootSandal = (GameObject)Instantiate(this.sandal, this.hand.position, this.hand.rotation);
            shootSandal.rigidbody.AddForce(shootSandal.transform.forward * this.force, ForceMode.Impulse);
        }
    }

    public virtual void Idle()
    {
        this.animation.CrossFade("idle");
    }

    public virtual void Main()
    {
    }
}
