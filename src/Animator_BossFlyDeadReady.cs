/*
 * Runs a three-stage death animation by stepping the integer parameter DeadReadyI as each stage
 * finishes. When the last stage completes, it tells the BossFly on the animator's parent that the
 * boss is dead.
 */
using UnityEngine;

public class Animator_BossFlyDeadReady : StateMachineBehaviour {

    private BossFly boss;
    private bool BeDead;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        boss = animator.transform.parent.GetComponent<BossFly>();
        // Entering DeadReady3 clears the one-shot flag, so SetDead fires once each time this stage
        // is entered.
        if (stateInfo.IsName("DeadReady3"))
        {
            BeDead = false;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("DeadReady1") && stateInfo.normalizedTime >= 1.0f)
        {
            animator.SetInteger("DeadReadyI", 1);
        }
        else if (stateInfo.IsName("DeadReady2") && stateInfo.normalizedTime >= boss.DeadReadyLoops)
        {
            // normalizedTime counts whole plays of a looping clip, so a DeadReadyLoops of 3 lets
            // this stage play three times before it advances.
            animator.SetInteger("DeadReadyI", 2);
        }
        else if (stateInfo.IsName("DeadReady3") && stateInfo.normalizedTime >= 1.0f && !BeDead)
        {
            // The flag is set before SetDead so later updates in the same state skip this branch,
            // and DeadReadyI goes back to 0 for any later run.
            BeDead = true;
            animator.SetInteger("DeadReadyI", 0);
            boss.SetDead();
        }
    }
}
