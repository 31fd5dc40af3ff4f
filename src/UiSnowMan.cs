/*
 * A spawned snow man. On each enable it grows from 0.01 scale to 1 over appearScaleTM while rising
 * at moveSpeed in UP, then falls back to ground in Down and idles, playing SpecialIdle after every
 * specialIdleTM seconds of Idle. SetState writes the enum value to the animator's StateI.
 * SetCheckAnimation moves to the next state once the matching clip has played through. UI is
 * entered only from outside through SetState and also returns to Idle, while AutoMove handles
 * height until the body is grounded.
 */
using UnityEngine;
using DG.Tweening;
using KV;

public class UiSnowMan : MonoBehaviour {
    public enum StateEnum
    { 
        Idle,
        UI,
        UP,
        Down,
        SpecialIdle,
    }
    /// <summary>
    /// Clip names indexed by the enum's int value; the order must match StateEnum.
    /// </summary>
    public static string[] stateName = new string[5] { "Idle", "UI",  "UP", "Down" ,"SpecialIdle"};

    public Transform myTF;
    public Transform myBodyTF;
    public Animator myAnimator;

    [CNName("出现缩放时间", false)]
    public float appearScaleTM;//缩放时间
    [CNName("UP速度", false)]
    public float moveSpeed;
    [CNName("下落触地动画时间节点", false)]
    public float downGroundAniTM;
    [CNName("特殊待机动画间隔时间", false)]
    public float specialIdleTM;

    private StateEnum curStateEnum;
    /// <summary>
    /// Body height when UP ended; the Down clip lowers the body from this height.
    /// </summary>
    private float disHeight;
    private float curSpeicalIdle;
    private bool beMoveUp;
    /// <summary>
    /// Cleared once the body reaches ground; only OnEnable sets it again.
    /// </summary>
    private bool bemove;
    private void Awake()
    {
        myTF = this.transform;
    }
    void OnEnable()
    {
        SetState(StateEnum.UP);
        myBodyTF.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
        myBodyTF.DOScale(1, appearScaleTM);
        curSpeicalIdle = 0;
        bemove = true;
    }

	// Update is called once per frame
	void Update ()
    {
        SetCheckAnimation();
        AutoMove();
    }
    #region

    public void SetState(StateEnum stateEnum)
    {
        // The old state's exit work runs first: leaving UP stops rising and records the height
        // reached.
        switch (curStateEnum)
        {
            case StateEnum.UP:
                beMoveUp = false;
                disHeight = myBodyTF.localPosition.y;
                break;
            case StateEnum.Down:
                break;
            default:
                break;
        }
        switch (stateEnum)
        {
            case StateEnum.Idle:
                break;
            case StateEnum.UI:
                break;
            case StateEnum.UP:
                beMoveUp = true;
                break;
            case StateEnum.Down:
                break;
            case StateEnum.SpecialIdle:
                break;
        }

        // Every state change restarts the SpecialIdle timer.
        curSpeicalIdle = 0;
        myAnimator.SetInteger("StateI", (int)stateEnum);
        curStateEnum = stateEnum;
    }
    private void SetCheckAnimation()
    {
        AnimatorStateInfo animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        bool beReduceCurSpeicalIdle = false;
        switch (curStateEnum)
        {
            case StateEnum.Idle:
                curSpeicalIdle += Tool.deltaTime;
                // With specialIdleTM at 5, SpecialIdle starts about 5 seconds into Idle, timed by
                // Tool.deltaTime.
                if (curSpeicalIdle > specialIdleTM)
                {
                    curSpeicalIdle = 0;
                    SetState(StateEnum.SpecialIdle);
                }
                break;
            case StateEnum.UI:
                // Waiting until the animator is actually in the named clip keeps a clip still
                // playing from the previous state from ending the new state early.
                if (animatorStateInfo.IsName(stateName[(int)curStateEnum]))
                {
                    if (animatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Idle);
                    }
                }
                break;
            case StateEnum.UP:
                if (animatorStateInfo.IsName(stateName[(int)curStateEnum]))
                {
                    if (animatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Down);
                    }
                }
                break;
            case StateEnum.Down:
                if (animatorStateInfo.IsName(stateName[(int)curStateEnum]))
                {
                    if (animatorStateInfo.normalizedTime >= 1)
                    {

                        SetState(StateEnum.Idle);
                    }
                }
                break;
            case StateEnum.SpecialIdle:
                if (animatorStateInfo.IsName(stateName[(int)curStateEnum]))
                {
                    if (animatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Idle);
                    }
                }
                break;
        }
        // Clamps a negative height back to ground.
        if (myBodyTF.localPosition.y < 0)
        {
            myBodyTF.localPosition = Vector3.zero;
        }
    }
    private void AutoMove()
    {
        if (!bemove)
        {
            return;
        }
        if (beMoveUp)
        {
            myBodyTF.Translate(myBodyTF.up.normalized * moveSpeed * Tool.deltaTime);
        }
        else
        {
            Vector3 localPos = myBodyTF.localPosition;
            // Reaching ground snaps the body to the local origin, which also zeroes x and z, and
            // stops all movement.
            if (localPos.y <= 0)
            {
                myBodyTF.localPosition = Vector3.zero;
                bemove = false;
            }
            else
            {
                AnimatorStateInfo animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
                if (animatorStateInfo.IsName(stateName[(int)StateEnum.Down]))
                {
                    if (animatorStateInfo.normalizedTime < downGroundAniTM)
                    {
                        // During the first downGroundAniTM of the Down clip, the height drops
                        // linearly to 0. For example, disHeight 2, downGroundAniTM 0.5 and
                        // normalizedTime 0.25 give per 0.5 and a height of 1.
                        float per = animatorStateInfo.normalizedTime / downGroundAniTM;
                        myBodyTF.localPosition = new Vector3(myBodyTF.localPosition.x, (1 - per) * disHeight, myBodyTF.localPosition.z);
                    }
                    else
                    {
                        myBodyTF.localPosition = Vector3.zero;
                    }
                }
                else
                {
                    // Outside the Down clip, a body still above ground sinks at moveSpeed.
                    myBodyTF.Translate(-myBodyTF.up.normalized * moveSpeed * Tool.deltaTime);
                }
            }
        }
    }
    #endregion
}
