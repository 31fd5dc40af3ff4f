/*
 * Runs an appear, stay, disappear sequence through the Animator integer StateI. OnEnable starts at
 * Open when beHasOpen is set, otherwise at Idle. Update moves Open to Idle when the Open clip
 * finishes and counts time while Idle plays. After idleTM seconds it switches to DisAppear, or
 * recycles through the pool, or deactivates. DisAppear deactivates the object when its clip ends.
 * An optional AddAnimaEffect is reset on enable, started on Open and updated each frame while
 * active.
 */
using UnityEngine;

public class ShowWing : MonoBehaviour {
    public Animator myAnimator;
    [CNName("停留时间")]
    public float idleTM;

    [CNName("是否有出现动画")]
    public bool beHasOpen;
    [CNName("是否有消失动画")]
    public bool beHasDisAppear;
    public bool beDestroyPool;

    public AddAnimaEffect openAniEffect;

    private float curIdleTm = 0;

    private WingEnum curWingEnum = WingEnum.Open;
    enum WingEnum
    {
        Open,
        Idle,
        DisAppear,
    }
	void OnEnable () {
        if (openAniEffect)
        {
            openAniEffect.SetInitAnima();
        }

        curIdleTm = 0;
        if (beHasOpen)
        {
            SetState(WingEnum.Open);
        }
        else
        {
            SetState(WingEnum.Idle);
        }
	}

    void SetState(WingEnum wing)
    {
        curWingEnum = wing;
        if (myAnimator)
        {
            // The enum values 0, 1 and 2 are what the animator receives, so they must match its
            // StateI conditions.
            myAnimator.SetInteger("StateI", (int)wing);
        }
        switch (wing)
        {
            case WingEnum.Open:
                if (openAniEffect)
                {
                    openAniEffect.SetAddAnima(myAnimator, "Open");
                }
                break;
        }
    }
	void Update () {
        // Read on every frame, so myAnimator must be assigned even though SetState checks it.
        AnimatorStateInfo info = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curWingEnum)
        {
            case WingEnum.Open:
                // A normalizedTime of at least 1 means the clip has played through once.
                if (info.IsName("Open") && info.normalizedTime >= 1)
                {
                    SetState(WingEnum.Idle);
                }
                break;
            case WingEnum.Idle:
                if (info.IsName("Idle"))
                {
                    // Time counts only while the Idle state itself plays, not during the
                    // transition into it.
                    curIdleTm += Tool.deltaTime;
                    // An idleTM of -1 keeps the object in Idle forever; with idleTM 2 it leaves on
                    // the first frame after 2 seconds of Idle.
                    if (curIdleTm > idleTM && idleTM != -1)
                    {
                        if (beHasDisAppear)
                        {
                            SetState(WingEnum.DisAppear);
                        }
                        else
                        {
                            if (beDestroyPool)
                            {
                                Pool.SetRecycleOrDestroy(gameObject);
                            }
                            else
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            case WingEnum.DisAppear:
                if (info.IsName("DisAppear") && info.normalizedTime >= 1)
                {
                    gameObject.SetActive(false);
                }
                break;
        }
        if (openAniEffect && openAniEffect.gameObject.activeSelf)
        {
            openAniEffect.UpdateAnima();
        }
	}
}
