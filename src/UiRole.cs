/*
 * Drives a role model shown in the select and update panels. Tanks are driven through the integer
 * StateI parameter with Player.StateEnum values, and planes through one bool parameter per
 * FollowC.StateEnum value. OnEnable resets all flags and effects; inside those panels it starts
 * CheckAppear, which falls back to showRoleAppear if nothing else called it. showRoleAppear waits
 * SpecialAniDelay and then plays the special animation through SetShowSpecialAni, which a click
 * can also call; animation and sound each have their own cooldown coroutine. Update runs
 * SetCheckAnimState, which returns tanks to Move and planes to Stand when a clip finishes, and
 * drives the extra effects, camera shakes and snow men of beHuangJin and beBinXue tanks.
 */
using UnityEngine;
using System.Collections;
using System;
using KV;

public class UiRole : MonoBehaviour {
    public RoleType roleType;//是坦克还是战机
    public Transform roleTF;//lookAt的
    public Animator myAnimator;
    [CNName("进场特殊动画等待时间", false)]
    public float SpecialAniDelay;//进场等待时间
    [CNName("点击特殊动画等待时间", false)]
    public float SpecialDelayTM;//点击动画间隔
    [CNName("音效等待时间", false)]
    public float soundDelayTM;//音效动画间隔

    [KV.VisibilityWithEnumAttribute("roleType", true, (int)RoleType.T_Tank)]
    public Player.StateEnum specialTankStateEnum;//特殊state动画
    [KV.VisibilityWithEnumAttribute("roleType", true, (int)RoleType.T_Plane)]
    public FollowC.StateEnum specialPlaneStateEnum;//特殊state动画

    [KV.VisibilityWithEnumAttribute("roleType", true, (int)RoleType.T_Tank)]
    public bool beHuangJin;//是否是黄金坦克
    [KV.VisibilityWithBoolAttribute("beHuangJin", true)]
    public AddAnimaEffect appearEffect_HuangJin;//出现动画加特效

    [KV.VisibilityWithEnumAttribute("roleType", true, (int)RoleType.T_Tank)]
    public bool beBinXue;//是否是冰雪坦克
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public float downTM;//下降过程动画
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public AddAnimaEffect appearEffect_BinXue;//出现动画加特效
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public AddAnimaEffect upEffect_BinXue;
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public AddAnimaEffect specialEffect_BinXue;//特殊动画加特效
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public float Tank7ShakeCameraTime;
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public float snowManAppearTM;//雪人出现时间
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public CreateSpawn uiSnowManSpawn;//雪人坦克专用的,雪人生成器
    [KV.VisibilityWithBoolAttribute("beBinXue", true)]
    public bool beSpecialActionStopRound;

    /// <summary>
    /// Armed by showRoleAppear with moveEnd on a beBinXue tank. SetCheckAnimState consumes it once
    /// PaQi finishes, setting beUp.
    /// </summary>
    private bool beTank7UpAni;
    /// <summary>
    /// Makes the shake in the Up state fire only once per enable.
    /// </summary>
    private bool beTank7ShakeCamera;
    private bool beTank7SnowMan;

    private AnimatorStateInfo curAnimatorStateInfo;

    /// <summary>
    /// Index into E_UI_Tank or E_UI_Plane. It is set through setRoleI and must be valid before any
    /// special animation plays.
    /// </summary>
    private int roleI;
    #region action

    private Action appearAction;
    private Action disappearAction;
    #endregion
    #region 
    [KV.VisibilityWithBoolAttribute("beHuangJin", true)]
    public float TankShakeCameraTime=0.7f;//坦克黄金进场震动时长

    /// <summary>
    /// True while the entry is pending or running; SetShowSpecialAni ignores calls while it is set.
    /// </summary>
    private bool beAppearAni;//进场
    /// <summary>
    /// Lets CheckAppear see that showRoleAppear has already run.
    /// </summary>
    private bool beShowAppearAni;//正在出现过程动画
    private bool beShowSpecialAni;//正在点击特殊
    /// <summary>
    /// Stays true until the first special animation of a beBinXue tank stops the camera rounding.
    /// </summary>
    private bool beFirstSpecialAni;
    private bool beSpecialAudioClip;
   

    /// <summary>
    /// Makes the PaQi shake of a beHuangJin tank fire only once per enable.
    /// </summary>
    private bool beTank_Shake;

    #endregion
	// Use this for initialization
    void OnEnable()
    {
        // Every enable resets these flags and hides the effects and the snow man spawner, so the
        // entry plays again each time the model is shown.
        beAppearAni = false;
        beShowAppearAni = false;
        beShowSpecialAni = false;
        beTank_Shake = false;
        beTank7UpAni = false;
        beTank7ShakeCamera = false;
        beFirstSpecialAni = true;
        beTank7SnowMan = false;
        beSpecialAudioClip = false;

        if (appearEffect_HuangJin)
        {
            appearEffect_HuangJin.SetInitAnima();
            appearEffect_HuangJin.gameObject.SetActive(false);
        }
        if (appearEffect_BinXue)
        {
            appearEffect_BinXue.SetInitAnima();
            appearEffect_BinXue.gameObject.SetActive(false);
        }
        if (specialEffect_BinXue)
        {
            specialEffect_BinXue.SetInitAnima();
            specialEffect_BinXue.gameObject.SetActive(false);
        }
        if (upEffect_BinXue)
        {
            upEffect_BinXue.SetInitAnima();
            upEffect_BinXue.gameObject.SetActive(false);
        }
        if (uiSnowManSpawn)
        {
            uiSnowManSpawn.gameObject.SetActive(false);
        }

        // Inside the select or update panels, beHuangJin and beBinXue tanks start in PaQi; a
        // beBinXue tank also shows the snow man spawner after snowManAppearTM seconds. Elsewhere
        // these tanks start in Move.
        if (beHuangJin || beBinXue)
        {
            if (roleType == RoleType.T_Tank)
            {
                if (PanelSelectTank.bePanelActive() || PanelTankUpdate.bePanelActive() || PanelSelectPlane.bePanelActive() || PanelPlaneUpdate.bePanelActive())
                {
                    SetAnimParam(Player.StateEnum.PaQi);
                    if(beBinXue)
                    {
                        Tool.SetCoroutine(this,(()=>
                            {
                                uiSnowManSpawn.gameObject.SetActive(true);
                            }),snowManAppearTM);
                    }
                }
                else
                {
                    SetAnimParam(Player.StateEnum.Move);
                }
            }
        }
        // The fallback entry runs only inside those panels.
        if (PanelSelectTank.bePanelActive() || PanelTankUpdate.bePanelActive() || PanelSelectPlane.bePanelActive() || PanelPlaneUpdate.bePanelActive())
        {
            StartCoroutine(CheckAppear());
        }
    }

    IEnumerator CheckAppear()//等待半秒不出现进场动画,就直接手动播放进场音乐
    {
        // Set before the wait so clicks during the half second are ignored. The fallback passes
        // moveEnd false, so no Up step follows PaQi.
        beAppearAni = true;
        yield return new WaitForSeconds(0.5f);
        if (!beShowAppearAni)
        {
            showRoleAppear(null, false);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        SetCheckAnimState();
    }
    #region method
    public void setRoleI(int roleI)
    {
        this.roleI = roleI;
    }
    public void showRoleAppear(Action end_action,bool moveEnd)
    {
        beAppearAni = true;
        beShowAppearAni = true;
        appearAction = end_action;
        // A coroutine cannot start on an inactive object, so an inactive role skips the delayed
        // special animation but still sets the flags above.
        if(this.gameObject.activeSelf)
        {
            StartCoroutine(ShowAppearSpecialAni());
        }
        // Tank index 4 also plays E_Role1_5 and switches to PaQi.
        if (roleI == 4 && roleType == RoleType.T_Tank)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Role1_5);
            SetAnimParam(Player.StateEnum.PaQi);
        }
        if (beBinXue)  
        {
            // moveEnd arms the Up step that SetCheckAnimState takes after PaQi ends.
            if (moveEnd)  
            {
                beTank7UpAni = true;
            }
        }
    }
    public void showRoleDisAppear(Action end_action)
    {
        disappearAction = end_action;
    }
    public void showRoleStand()
    {

    }
    #endregion
    #region method
    private IEnumerator ShowAppearSpecialAni()
    {
        if (this.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(SpecialAniDelay);
        }
        // Cleared before SetShowSpecialAni is called, because that method returns early while
        // beAppearAni is set.
        beAppearAni = false;
        if (this.gameObject.activeSelf)  
        {
            SetShowSpecialAni();
        }
    }

    /// <summary>
    /// Holds beShowSpecialAni for SpecialDelayTM seconds, so a new special animation can start at
    /// most once in that span.
    /// </summary>
    private IEnumerator ShowSpecialAniDelay()//特殊动画隔一段时间
    {
        beShowSpecialAni = true;
        yield return new WaitForSeconds(SpecialDelayTM);
        if (beShowSpecialAni)
        {
            beShowSpecialAni = false;
        }
        // Ending the cooldown also clears beAppearAni.
        beAppearAni = false;
    }

    public void SetShowSpecialAni()
    {
        // Allows one special animation per cooldown, and none while the entry is pending.
        if (beShowSpecialAni || beAppearAni)
        {
            return;
        }

        StartCoroutine(ShowSpecialAniDelay());

        if (roleType == RoleType.T_Tank)
        {
            SetAnimParam(specialTankStateEnum);
            if (beBinXue) 
            {
                // The first special animation turns off camera rounding; with
                // beSpecialActionStopRound set, every one does. SetCheckAnimState turns rounding
                // back on when the clip ends.
                if (beFirstSpecialAni || beSpecialActionStopRound)
                {
                    beFirstSpecialAni = false;
                    PanelCarport.self.camerachange.SetRoundSelf(false);
                }
                // Every spawned snow man plays its UI clip and then returns to Idle on its own.
                // uiSnowManSpawn must be assigned, and each spawned object must carry UiSnowMan.
                for (int i = 0; i < uiSnowManSpawn.curSpawnList.Count; i++)
                {
                    uiSnowManSpawn.curSpawnList[i].GetComponent<UiSnowMan>().SetState(UiSnowMan.StateEnum.UI);     
                }  
            }
        }
        else
        {
            SetAnimParam(specialPlaneStateEnum);
        }

        // The sound cooldown runs apart from the animation cooldown. If soundDelayTM is longer
        // than SpecialDelayTM, a quick repeat click replays the animation without its sound.
        SetShowSpecialAudioClip();
    }

    private void SetShowSpecialAudioClip()//音效隔一段时间才能再次播放
    {
        if (beSpecialAudioClip)
        {
            return;
        }
        StartCoroutine(SpecialAudioClipDelay());
        if (roleType == RoleType.T_Tank)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[roleI]);
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Plane[roleI]);
        }
    }

    private IEnumerator SpecialAudioClipDelay()
    {
        beSpecialAudioClip = true;
        yield return new WaitForSeconds(soundDelayTM);
        beSpecialAudioClip = false;
    }
    #endregion
    #region state
    private void SetAnimParam(Player.StateEnum stateEnum)
    {
        if (myAnimator != null)
        {
            // Attack and Skill also zero their sub-index parameter; every other case only sets
            // StateI below.
            switch (stateEnum)
            {
                case Player.StateEnum.Stun:
                    break;
                case Player.StateEnum.Win:
                    break;
                case Player.StateEnum.Attack:
                    myAnimator.SetInteger("AttackI", 0);
                    break;
                case Player.StateEnum.SpecialAttack:
                    break;
                case Player.StateEnum.ShowTankCome:
                    break;
                case Player.StateEnum.SkillPre:
                    break;
                case Player.StateEnum.Skill:
                    myAnimator.SetInteger("SkillI", 0);
                    break;
                default:
                    break;
            }
            myAnimator.SetInteger("StateI", (int)stateEnum);
            // For beBinXue, PaQi attaches the entry effect and clears beUp, and Move clears beUp.
            // Any other state attaches the special effect to the clip that Player.StateName gives
            // for that enum value.
            if (beBinXue)  
            {
                if (stateEnum == Player.StateEnum.PaQi)
                {
                    if (appearEffect_BinXue)
                    {
                        appearEffect_BinXue.SetAddAnima(myAnimator, "PaQi");
                    }
                    myAnimator.SetBool("beUp", false);
                }
                else if (stateEnum != Player.StateEnum.Move)
                {
                    if (specialEffect_BinXue)
                    {
                        specialEffect_BinXue.SetAddAnima(myAnimator, Player.StateName[(int)stateEnum]);
                    } 
                }
                else
                {
                    myAnimator.SetBool("beUp", false);
                }
            }
            if (beHuangJin)
            {
                if (stateEnum == Player.StateEnum.PaQi)
                {
                    if (appearEffect_HuangJin)
                    {
                        appearEffect_HuangJin.SetAddAnima(myAnimator, "PaQi");
                    }
                }
            }
        }
    }
    private void SetAnimParam(FollowC.StateEnum stateEnum)
    {
        // Clearing the flags that stopcurAni resets keeps a previous state from staying set
        // alongside the new one.
        stopcurAni();
        switch (stateEnum)
        {
            case FollowC.StateEnum.Attack:
                myAnimator.SetBool("isattacking", true);
                break;
            case FollowC.StateEnum.Move:
                myAnimator.SetBool("ismoving", true);
                break;
            case FollowC.StateEnum.MoveBack:
                myAnimator.SetBool("isbacking", true);
                break;
            case FollowC.StateEnum.Hurt:
                myAnimator.SetBool("ishurting", true);
                break;
            case FollowC.StateEnum.Stand:
                myAnimator.SetBool("isstand", true);
                break;
            case FollowC.StateEnum.Dead:
                myAnimator.SetBool("isdead", true);
                break;
            case FollowC.StateEnum.ToFly:
                myAnimator.SetBool("istofly", true);
                break;
            case FollowC.StateEnum.SpecialFly:
                myAnimator.SetBool("isspecialfly", true);
                break;
            case FollowC.StateEnum.SpecialStand:
                myAnimator.SetBool("isspecialstand", true);
                break;
            case FollowC.StateEnum.SpecialHurt:
                myAnimator.SetBool("isspecialhurt", true);
                break;
            default:
                break;
        }
    }
    #region 方法二
    private void SetCheckAnimState()//检测动画并初始化
    {
        if (myAnimator != null)
        {
            curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (roleType == RoleType.T_Tank)
            {
                // A beBinXue tank in PaQi never reaches the Move branch below. It leaves PaQi only
                // when beTank7UpAni is armed and the clip has ended, which sets beUp and starts
                // the Up effect.
                if (beBinXue && curAnimatorStateInfo.IsName("PaQi"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1 && beTank7UpAni)
                    {
                        beTank7UpAni = false;
                        myAnimator.SetBool("beUp", true);
                        if (upEffect_BinXue)
                        {
                            upEffect_BinXue.SetAddAnima(myAnimator, "Up");
                        }
                    }
                }
                else if (!curAnimatorStateInfo.IsName("Move"))
                {
                    if (!beTank7ShakeCamera)
                    {
                        // Shakes once when the Up clip passes Tank7ShakeCameraTime.
                        if (curAnimatorStateInfo.IsName("Up")&&curAnimatorStateInfo.normalizedTime >= Tank7ShakeCameraTime)
                        {
                            beTank7ShakeCamera = true;
                            PanelCarport.self.ShakeCamera.SetActive(true);
   
                        }
                    }
                    // Any other finished clip, including Up and the special states, restores
                    // camera rounding and returns the tank to Move. normalizedTime counts plays,
                    // so 1 means one full play.
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        PanelCarport.self.camerachange.SetRoundSelf(true);
                        SetAnimParam(Player.StateEnum.Move);
                    }
                }
                // A beHuangJin tank advances its entry effect each frame of PaQi and shakes once
                // past TankShakeCameraTime.
                if (beHuangJin && curAnimatorStateInfo.IsName("PaQi"))
                {
                    if (appearEffect_HuangJin)
                        appearEffect_HuangJin.UpdateAnima();
                    if (curAnimatorStateInfo.normalizedTime >= TankShakeCameraTime&&!beTank_Shake)
                    {
                        beTank_Shake = true;
                        PanelCarport.self.ShakeCamera.SetActive(true);
                    }
                }
                else if (beBinXue)
                {
                    // Otherwise a beBinXue tank advances whichever of its three effects is active.
                    // All three effect fields must be assigned, since they are read without a null
                    // check.
                    if (appearEffect_BinXue.gameObject.activeSelf)
                    {
                        appearEffect_BinXue.UpdateAnima();
                    }
                    if (specialEffect_BinXue.gameObject.activeSelf)
                    {
                        specialEffect_BinXue.UpdateAnima();
                    }
                    if (upEffect_BinXue.gameObject.activeSelf)
                    {
                        upEffect_BinXue.UpdateAnima();
                    }
                }
            }
            else
            {
                // Planes return to Stand once any other clip has played through once.
                if (!curAnimatorStateInfo.IsName("Stand") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetAnimParam(FollowC.StateEnum.Stand);
                }
            }
        }
    }

    #endregion

    private void stopcurAni()
    {
        myAnimator.SetBool("isattacking", false);
        myAnimator.SetBool("ismoving", false);
        myAnimator.SetBool("isbacking", false);
        myAnimator.SetBool("isstand", false);
        myAnimator.SetBool("ishurting", false);
        myAnimator.SetBool("istofly", false);
        myAnimator.SetBool("isspecialfly", false);
        myAnimator.SetBool("isspecialstand", false);
        myAnimator.SetBool("isspecialhurt", false);
    }
    #endregion
}
