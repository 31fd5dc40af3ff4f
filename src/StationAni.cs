/*
 * Animator state behaviour that returns player control when the station reaches Idle1, or when its
 * entry states run too long, and clears the branch bools.
 */
using UnityEngine;

public class StationAni : StateMachineBehaviour 
{
    private float aniTime = 0;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("Idle1"))
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
        // Clearing the bools on entry lets Station set them again for its next cycle.
        if (stateInfo.IsName("Welcome") || stateInfo.IsName("Idle2") || stateInfo.IsName("Show"))
        {
            animator.SetBool("beShow", false);
            animator.SetBool("beIdle2", false);
            animator.SetBool("beWelcome", false);
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("Transform")||stateInfo.IsName("ComeIn"))
        {
            aniTime += Tool.deltaTime;
        }
        else
        {
            aniTime = 0;
        }
        // aniTime counts only inside Transform or ComeIn. Past stationAniCanMove seconds, control
        // is released on every update until the state changes.
        if (aniTime > EndLessModeMgr.Instance.stationAniCanMove)
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
    }
}
