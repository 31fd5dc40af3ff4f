/*
 * Hooks an animator state to the boss's attack logic by forwarding each update to the parent
 * BossFly's AttackControl whenever one is assigned.
 */
using UnityEngine;

public class BossAttackThrow : StateMachineBehaviour {
    BossFly boss;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        boss = animator.transform.parent.GetComponent<BossFly>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (boss.AttackControl) {
            boss.AttackControl.UpdateControl(animator, stateInfo);
        }
    }
}
