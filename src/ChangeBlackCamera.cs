/*
 * Plays a timed sequence that switches the skill camera on or off, then hides or recycles itself
 * according to destroyType. Each step's delay counts from when the previous step fired.
 */
using System;
using UnityEngine;

public class ChangeBlackCamera : MonoBehaviour
{
    [Serializable]
    public class Step
    {
        public float delayTime;
        public bool isShow;
    }
    public enum DestroyType
    {
        Null,
        Hide,
        RecycleOrDestroy
    }
    public Step[] steps;

    private int curStepI;
    private float curDelayTime;
    public DestroyType destroyType;
    void OnEnable()
    {
        curStepI = 0;
        if (steps.Length > 0)
        {
            curDelayTime = steps[0].delayTime + Tool.time;
        }
        else
        {
            // With no steps, the sequence ends at once and the destroy action runs on the first
            // Update.
            curDelayTime = 0;
        }
    }
    void Update()
    {
        if (curDelayTime <= Tool.time)
        {
            if (curStepI < steps.Length)
            {
                if (CameraMgr.self != null)
                {
                    CameraMgr.self.SetSkillCamera(steps[curStepI].isShow);
                }
                curStepI++;
                // After the last step, the old deadline has already passed, so the next Update
                // runs the destroy action; with Null the object stays idle.
                if (curStepI < steps.Length)
                {
                    curDelayTime = steps[curStepI].delayTime + Tool.time;
                }
            }
            else if (destroyType == DestroyType.RecycleOrDestroy)
            {
                Pool.SetRecycleOrDestroy(gameObject);
            }
            else if (destroyType == DestroyType.Hide)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
