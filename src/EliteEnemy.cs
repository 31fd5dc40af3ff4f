/*
 * An enemy that alternates between an attack window of attackTime seconds and a pause of
 * attackDelayTime seconds, counted down on each logic tick. A player-tagged collider that enters
 * its trigger is always hit while the enemy is alive, but one that stays in the trigger is hit
 * only during the attack window. Every hit damages both sides: the player takes attackDamage and
 * this enemy takes FollowC.self's collider damage.
 */
using UnityEngine;

public class EliteEnemy : SpecialEnemy
{
    public float attackTime;
    public float attackDelayTime;
    private float curAttackTime;
    private float curAttackDelayTime;
    private bool BeAttack = false;

    /// <summary>
    /// Starts each life inside a full attack window, so a player already touching it is hit on the
    /// first stay event.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        curAttackTime = attackTime;
        curAttackDelayTime = 0;
        BeAttack = true;
    }

    /// <summary>
    /// Example: with attackTime 2 and attackDelayTime 1, it is open for 2 s, paused for 1 s, then
    /// open again. Any overshoot below zero is dropped by clamping to 0 before the next phase
    /// starts.
    /// </summary>
    public override void UpdateLogic()
    {
        base.UpdateLogic();
        if (BeAttack)
        {
            curAttackTime -= Tool.deltaTime;
            if (curAttackTime <= 0)
            {
                BeAttack = false;
                curAttackTime = 0;
                curAttackDelayTime = attackDelayTime;
            }
        }
        else
        {
            curAttackDelayTime -= Tool.deltaTime;
            if (curAttackDelayTime <= 0)
            {
                curAttackDelayTime = 0;
                BeAttack = true;
                curAttackTime = attackTime;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isDead)
        {
            AttackBiont(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !isDead && BeAttack)
        {
            AttackBiont(other);
        }
    }

    /// <summary>
    /// The Biont taken from the player object is dereferenced without a check. The self-damage goes
    /// through SetReceiveAttack, so it can kill this enemy through its normal hp path.
    /// </summary>
    private void AttackBiont(Collider other)
    {
        var tempBiont = other.gameObject.GetComponent<Biont>();
        tempBiont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON);
        SetReceiveAttack(FollowC.self.GetColliderDamage(), Vector3.zero, false, HurtType.NON);
    }
}
