/*
 * Boss enemy that keeps its state in curStateEnum and mirrors it into the animator's StateI
 * integer. It adds itself to Data.self.curAttackBossNum when enabled, and setDead removes it from
 * that count while incrementing endLessAttackEnemy. Awake caches the transform, collider and child
 * animator, and scales the collider's radius and center by the x scale.
 */
using UnityEngine;
using System;

public class Boss0 : Enemy {
    [NonSerialized]
    public Transform targetTF;
    private int curAttackI;
    /// <summary>
    /// A single static string, shared by all instances, used as the animator parameter name.
    /// </summary>
    static string stateI_Str = "StateI";
    public enum StateEnum : int {
        //#0: Idle status.
        //#1: Dead status.
        //#2: Attack status.
        //#3: Skill status.
        //#4: Hurt status
        //#5: Stun status， 
        Idle = 0,
        Dead,
        Attack,
        Skill,
        Hurt,
        Stun //僵直状态
    }

    public StateEnum curStateEnum;
	// Use this for initialization
    void Awake() {
        myTF = transform;
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        myAnimator = GetComponentInChildren<Animator>();
        // Only the x scale is used, so a radius of 0.5 at scale 2 gives a body radius of 1.
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
    }

    void OnEnable() {
        Data.self.curAttackBossNum++;
    }

    /// <summary>
    /// While the boss is in Hurt, requests for Skill or Hurt are ignored. Every other request goes
    /// through to the animator.
    /// </summary>
    void SetState(StateEnum stateEnum) {
        switch (curStateEnum) {
            case StateEnum.Hurt:
                if(stateEnum == StateEnum.Skill || stateEnum == StateEnum.Hurt) {
                    return;
                }
                break;
            default:
                break;
        }
        SetAnimParam(stateEnum);
    }

    void SetAnimParam(StateEnum stateEnum) {
        switch (stateEnum) {
            case StateEnum.Attack:
            
                break;
            default:
                break;
        }
        // The animator receives the enum's integer value, so Idle is 0 and Stun is 5. Reordering
        // the enum changes which animator state each value selects.
        myAnimator.SetInteger(Boss0.stateI_Str, (int)stateEnum);
        curStateEnum = stateEnum;
    }

    void SetCheckAnimState() {
        // Reads the base layer (0). In Attack it checks for a state named Attack followed by
        // curAttackI, for example Attack2.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateEnum) {
            case StateEnum.Attack:
                if (curAnimatorStateInfo.IsName("Attack" + curAttackI)) {
                }
                break;
            default:
                break;
        }
    }
    void setDead() {
        Data.self.curAttackBossNum--;
        Data.self.endLessAttackEnemy++;
    }
}
