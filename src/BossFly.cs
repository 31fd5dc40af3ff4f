/*
 * Runs a boss enemy as a state machine over animator states: a ground approach and transformation,
 * a gas launch into the sky, airborne attacks, hurt reactions and death. SetAnimaParam is the one
 * place a state is entered: it writes the state number to the animator, plays sounds, switches
 * attack children and the face texture, and records curEnemyState. SetCheckAnimaState runs each
 * frame from UpdateLogic while BeCanControl is set, and it moves on when a clip finishes or a
 * position or timer condition is met. SetBossFlyInSky starts either the ground entrance or the
 * airborne fly-in. SetReceiveAttack applies damage, starts the move to the sky at an HP threshold,
 * and leads to DeadReady; SetDead then tweens the boss away.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values start at 1 and line up with stateNames, so a state's clip name is stateNames[(int)state -
/// 1], while the number itself is what goes into the animator integer parameter.
/// </summary>
public enum BossFlyState
{
    T_LandIdle = 1,
    T_LandTransform = 2,
    T_LandMove = 3,
    T_Provocation = 4,
    T_LandGas = 5,
    T_LandSky = 6,
    T_SkyIdle = 7,
    T_SkyGas = 8,
    T_Escape = 9,
    T_SkyMove = 10,
    T_Attack1 = 11,
    T_Attack2 = 12,
    T_Happy1=13,
    T_Happy2=14,
    T_Hurt=15,
    T_Dead = 16,
    T_FlyMoveIn = 17,
    T_DeadReady=18,
}
public class BossFly : ObjectBase
{
    /// <summary>
    /// Read by BossFly_AttackControl each update to decide whether the attack children stay active.
    /// </summary>
    public BossFlyState curEnemyState;
    /// <summary>
    /// Kept in enum order minus one; a new state needs its name at the matching position, or every
    /// lookup by state picks the wrong clip name.
    /// </summary>
    protected string[] stateNames = new string[] { "LandIdle", "LandTransform", "LandMove", "Provocation", "LandGas", "LandSky", "SkyIdle", "SkyGas", "Escape", "SkyMove", "Attack1","Attack2","Happy1","Happy2","Hurt", "Dead", "FlyMoveIn", "DeadReady"};
    public GameObject BossCamera;
    [System.NonSerialized]
    public Transform targetMoveTF;
    public float MoveSpeed;
    public Vector3 MoveToSkySpeedV3;
    /// <summary>
    /// Seconds the boss rises with MoveToSkySpeedV3 during LandSky before it jumps to the sky
    /// position.
    /// </summary>
    public float MoveToSkyTime;
    private float curMoveToSkyTime;
    /// <summary>
    /// Fraction of the camera's Z range: with TheCameraZArea 40, the ground approach stops once the
    /// boss is 20 units or less ahead of targetMoveTF on Z.
    /// </summary>
    private float bossEndPosOfView = 0.5f;
    public BossFly_AttackControl AttackControl;
    public int DeadReadyLoops = 1;

    public float HurtAniDelayTime;

    public GameObject SkyGasAniObj;
    public Transform SkyGasAniPos;
    public float GasAniLoops;
    /// <summary>
    /// HP fraction that triggers the move to the sky: with maxHp 1000 and 0.5, the hit that leaves
    /// curHp below 500 while grounded starts it.
    /// </summary>
    [Range(0,1)]
    public float MoveToSkyOnHp;

    public GameObject bossEscapeCamera;
    public Animator bossEscapeCameraAni;

    public GameObject[] ArmTFs;
    public GameObject[] LegTFs;
    public GameObject[] WheelTFs;
    public AudioClip TransformAudioClip ;
    public AudioClip ProvocationAudioClip;
    public AudioClip AttackProvocationAudioClip;
    public AudioClip AttackProvocationAudioClip2;
    public AudioClip GasAudioClip;
    public AudioClip EscapeAudioClip;
    public AudioClip ToSkyAudioClip;
    public Renderer faceRenderer;
    public Texture[] FaceTextures;
    public AddAnimaEffect GasEffect;
    [CNName("试用角色")]
    public float tryRoleHpPercent = 0.8f;
    [CNName("技能教学")]
    public float teachSkillHpPercent = 0.5f;
    public Vector3 DeadMoveDistance;
    public float DeadMoveTime;
    public Transform EscapeEffectTF;
    public GameObject EscapeEffectAni;
    /// <summary>
    /// Taken from the first BossHpConfigues entry of the selected chapter and passed to every
    /// showBossHp call.
    /// </summary>
    private int CurChapterBossHpOfOne;
    [System.NonSerialized]
    public bool BeFlyInSky = false;
    /// <summary>
    /// Counts down on every controlled frame; a new Hurt state starts only once it is at or below
    /// zero, so HurtAniDelayTime is the minimum gap between hurt reactions.
    /// </summary>
    float hurtDelayTime;
    [System.NonSerialized]
    public bool BeLandGasAgain = false;
    public GameObject AttackBackThrowAni;
    public Transform shootTargetPoint;
    /// <summary>
    /// Gates UpdateLogic; false until SetBossFlyInSky enables it, so no state logic runs before the
    /// entrance begins.
    /// </summary>
    bool BeCanControl;
    /// <summary>
    /// Set to BossCameraTime when the fly-in starts and counted down during FlyMoveIn.
    /// </summary>
    float curBossCameraTime;
    public float BossCameraTime;
    int attackProvotationAudioIndex=0;
    /// <summary>
    /// Lets the gas sound play at most once per LandGas; cleared on entering LandGas.
    /// </summary>
    bool beLandGasSound;
    /// <summary>
    /// Must be set after SetAnimaParam(T_Provocation), because entering Provocation clears it;
    /// while true, the provocation sound plays once at 10% of the clip.
    /// </summary>
    bool beProvacation;
    /// <summary>
    /// Resets the boss to a grounded, invincible, uncontrollable state with wheels shown and arms
    /// and legs hidden. It also registers the boss in curSkyEnemyBionts and clears the one-shot
    /// teaching flags, so they can fire again on reuse.
    /// </summary>
    public override void OnInit()
    {
        BeFlyInSky = false;
        thisRigidbody.useGravity = true;
        BeInvincible = true;
        // Expects the selected chapter to have at least one BossHpConfigues entry.
        CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[0].BossHpOfOne;
        HideArmAndLeg(true);
        base.myTF.eulerAngles = new Vector3(0, 180, 0);
        if (AttackControl)
        {
            AttackControl.gameObject.SetActive(false);
        }
        BeLandGasAgain = false;
        base.myTF.localScale = new Vector3(1, 1, 1);
        Data.self.curSkyEnemyBionts.Add(this);
        BeCanControl = false;

        isUseRobotPlane = false;
        IsTeachSkill = false;
        if (bossEscapeCameraAni != null)
            bossEscapeCameraAni.gameObject.SetActive(false);
        // Dropping the reference keeps the Escape branch inactive until an escape camera animator
        // is assigned again.
        bossEscapeCameraAni = null;
        beProvacation = false;
        SkyGasAniObj.SetActive(false);
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp,ChapterBossEnum.Boss_Fly);
        }
        if (AttackBackThrowAni)
            AttackBackThrowAni.SetActive(false);
        attackProvotationAudioIndex = 0;
        myTFWidth = 5;
    }
    /// <summary>
    /// Removes the boss from both enemy lists and kills tweens on myTF; the looping spin from
    /// SetDead never completes by itself, so it would otherwise keep running.
    /// </summary>
    public override void OnDispose()
    {
        BeFlyInSky = false;
        if (Data.self.curGroundEnemyBionts.Contains(this))
        {
            Data.self.curAttackBossNum++;
            Data.self.curGroundEnemyBionts.Remove(this);
        }
        DOTween.Kill(myTF);
        Data.self.curSkyEnemyBionts.Remove(this);
    }
    
    /// <summary>
    /// Passing true hides arms and legs and shows wheels, and false does the reverse; null array
    /// entries are skipped.
    /// </summary>
    void HideArmAndLeg(bool behide)
    {
        for (int i = 0; i < ArmTFs.Length; i++)
        {
            if(ArmTFs[i])
                ArmTFs[i].SetActive(!behide);
        }
        for (int i = 0; i < LegTFs.Length; i++)
        {
            if(LegTFs[i])
                LegTFs[i].SetActive(!behide);
        }
        for (int i = 0; i < WheelTFs.Length; i++)
        {
            if (WheelTFs[i])
                WheelTFs[i].SetActive(behide);
        }
    }
    /// <summary>
    /// The hurt timer, the state checks and the gas effect all freeze while BeCanControl is false.
    /// </summary>
    public override void UpdateLogic()
    {
        if (!BeCanControl)
            return;
        hurtDelayTime -= Tool.deltaTime;
        SetCheckAnimaState();
        if (GasEffect != null && GasEffect.gameObject.activeSelf)
        {
            GasEffect.UpdateAnima();
        }
    }
    //设置boss来袭，还是boss返回空中
    public void SetBossFlyInSky(bool beInSky)
    {
        if (beInSky)
        {
            BeCanControl = false;
            Data.self.beBtnDisable = true;
            BeFlyInSky = beInSky;
            thisRigidbody.useGravity = false;
            movePathControl.SetStop(true);
            FollowC.self.SetFlyControl(false);
            HideArmAndLeg(false);
            if (GamePanel.self)
                GamePanel.self.SetFlyBossComeWarn();
            // BeCanControl stays false until this delayed callback runs, so no state logic ticks
            // during the warning; the callback then starts FlyMoveIn and the sky boss music.
            Tool.SetCoroutine(this, () =>
            {
                curBossCameraTime = BossCameraTime;
                BeCanControl = true;
                SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_SkyBoss);
                SetAnimaParam(BossFlyState.T_FlyMoveIn);
            }, 2);
            
        }
        else
        {
            Data.self.curAttackBossNum++;
            Data.self.curGroundEnemyBionts.Add(this);
            BeFlyInSky = beInSky;
            // Sets targetMoveTF before LandMove's first frame, which reads it.
            SetBossComeCameraAni();
            SetAnimaParam(BossFlyState.T_LandMove);
            BeCanControl = true;
        }
    }

    /// <summary>
    /// Entering Attack1 or Attack2 during fly-skill teaching becomes Happy1 or Happy2 instead, and
    /// SetCheckAnimaState then sends those back to SkyMove rather than into the attack. After the
    /// per-state side effects, the name and state are stored and path movement and attack children
    /// are updated.
    /// </summary>
    public void SetAnimaParam(BossFlyState newState)
    {
        // Rejects values past the last name in stateNames, logging the bad state.
        if ((int)newState > stateNames.Length)
        {
            Debug.Log("BossFly的动画状态不对，请检查，动画中没有" + newState);
            return;
        }
        if (GamePanel.self && GamePanel.self.beTeachFlySkill)
        {//如果正在教学，那么攻击全部改为揭露，并取消攻击动作
            if (newState == BossFlyState.T_Attack1)
            {
                newState = BossFlyState.T_Happy1;
            }
            else if (newState == BossFlyState.T_Attack2)
            {
                newState = BossFlyState.T_Happy2;
            }
        }
        // For example, T_LandGas (5) gives stateNames[4], "LandGas", which LandGas passes to the
        // gas effect as the clip name.
        string animaName = stateNames[(int)newState-1];
        switch (newState)
        {
            case BossFlyState.T_LandIdle:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_LandMove:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_FlyMoveIn:
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_Escape:
                // Plays the escape sound only when Escape is newly entered, not when it is set
                // again.
                if(curEnemyState!=BossFlyState.T_Escape)
                SoundEffectMgr.self.SetPlayEffectAC(EscapeAudioClip);
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_Provocation:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_Happy1:
            case BossFlyState.T_Happy2:
                // Counts Happy entries; the second provocation clip plays when the count reaches
                // 3.
                attackProvotationAudioIndex++;
                if (attackProvotationAudioIndex==0)
                    SoundEffectMgr.self.SetPlayEffectAC(AttackProvocationAudioClip);
                else if(attackProvotationAudioIndex==3)
                    SoundEffectMgr.self.SetPlayEffectAC(AttackProvocationAudioClip2);
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_SkyMove:
                // The flying phase becomes vulnerable only once SkyMove is entered.
                BeInvincible = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_LandTransform:
                SoundEffectMgr.self.SetPlayEffectAC(TransformAudioClip);
                myAnimator.SetInteger(stateValue, (int)newState);
                HideArmAndLeg(false);
                break;
            case BossFlyState.T_LandSky:
                // Restarts the rise timer, so each LandSky lasts MoveToSkyTime.
                curMoveToSkyTime = 0;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_Attack1:
                myAnimator.SetInteger(stateValue, (int)newState);
                // Attack1 starts throw set 0 and Attack2 starts throw set 1 on the attack control.
                if (AttackControl)
                    AttackControl.SetAttackControl(0);
                break;
            case BossFlyState.T_Attack2:
                GasEffect.SetAddAnima(myAnimator, "Attack2Start");
                myAnimator.SetInteger(stateValue, (int)newState);
                if (AttackControl)
                    AttackControl.SetAttackControl(1);
                break;
            case BossFlyState.T_Hurt:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_SkyIdle:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_SkyGas:
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_LandGas:
                GasEffect.SetAddAnima(myAnimator, animaName);
                // Re-arms the one-shot gas sound for this LandGas.
                beLandGasSound = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_Dead:
                beProvacation = false;
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case BossFlyState.T_DeadReady:
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
        }
        curStateName = stateNames[(int)newState - 1];
        curEnemyState = newState;
        // Path movement resumes for every state except attacks and their Happy lead-ins, so the
        // boss holds still while winding up and attacking.
        if (curEnemyState != BossFlyState.T_Attack1 && curEnemyState != BossFlyState.T_Attack2 &&
            curEnemyState != BossFlyState.T_Happy1 && curEnemyState != BossFlyState.T_Happy2 &&
            movePathControl != null)
        {
            movePathControl.SetStop(false);
        }
        // Attack children are switched off for every state except the two attacks, Happy included.
        if (curEnemyState != BossFlyState.T_Attack1 && curEnemyState != BossFlyState.T_Attack2 &&
            AttackControl != null)
        {
            AttackControl.SetAttackControl(-1);
        }
        SetFace(curEnemyState);
        base.SetAnimaParam();
    }
    //每帧更新动画状态
    void SetCheckAnimaState()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curEnemyState)
        {
            case BossFlyState.T_LandIdle:
                break;
            case BossFlyState.T_LandMove:
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]))
                {
                    // Compares Z only: the boss walks until it is within bossEndPosOfView of the
                    // camera's Z range ahead of the player.
                    if (myTF.position.z - targetMoveTF.position.z <= (bossEndPosOfView* CameraMgr.self.TheCameraZArea))
                    {
                        // LandIdle is entered only for its side effects; LandTransform follows in
                        // the same frame once the camera, input and player control are handed
                        // back.
                        SetAnimaParam(BossFlyState.T_LandIdle);
                        BossCamera.gameObject.SetActive(false);
                        Data.self.BeBossComeCamera = false;
                        Player.self.IsDisControl = false;
                        if (FollowT.self)
                            FollowT.self.setisstandby(false);
                        if (FollowC.self)
                            FollowC.self.setisstandby(false);
                        if (GamePanel.self)
                            GamePanel.self.SetShowBossStart(false);
                        Data.self.beBtnDisable = false;
                        Data.self.bePlayerShieldStartTime = true;
                        // Passes two points on Z: 15 units ahead of the boss, and that same point
                        // moved back by the camera's Z range.
                        CameraMgr.self.SetDoor(false, myTF.position + new Vector3(0,0,15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), myTF.position + new Vector3(0, 0, 15));
                        SetAnimaParam(BossFlyState.T_LandTransform);
                    }
                    else
                    {
                        // Moves along the boss's local forward; OnInit turns it 180 degrees, so
                        // its Z falls toward the player's.
                        myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
                    }
                }
                break;
            case BossFlyState.T_LandTransform:
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetAnimaParam(BossFlyState.T_Provocation);
                }
                break;
            case BossFlyState.T_Provocation:
                if(beProvacation&&curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 0.1f)
                {
                    beProvacation = false;
                    SoundEffectMgr.self.SetPlayEffectAC(ProvocationAudioClip);
                }
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    // Only the first Provocation ends in LandIdle and opens the boss to damage;
                    // every later one locks input and starts LandGas.
                    if (BeLandGasAgain)
                    {
                        Data.self.beBtnDisable = true;
                        BeInvincible = true;
                        Player.self.IsDisControl = true;
                        SetAnimaParam(BossFlyState.T_LandGas);
                    }
                    else
                    {
                        if (FollowC.self)
                            FollowC.self.setisstandby(false);
                        if (GamePanel.self)
                            GamePanel.self.SetShowBossStart(false);
                        Data.self.beBtnDisable = false;
                        BeInvincible = false;
                        SetAnimaParam(BossFlyState.T_LandIdle);
                    }
                    BeLandGasAgain = true;
                }
                break;
            case BossFlyState.T_LandGas:
                // Because of the else, the frame that plays the gas sound cannot also end the
                // state, so the transition is checked from the next frame on.
                if(!beLandGasSound &&curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 0.6)
                {
                    beLandGasSound = true;
                    SoundEffectMgr.self.SetPlayEffectAC(GasAudioClip);
                }
                else if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(ToSkyAudioClip);
                    SetAnimaParam(BossFlyState.T_LandSky);
                    thisRigidbody.useGravity = false;
                    Player.self.IsDisControl = true;
                    if (FollowT.self)
                        FollowT.self.setisstandby(true);
                }
                break;
            case BossFlyState.T_LandSky:
                curMoveToSkyTime += Tool.deltaTime;
                // The timer adds up even before the animator enters LandSky, but the jump waits
                // for both conditions.
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curMoveToSkyTime >= MoveToSkyTime)
                {
           
                    // When PanelStoryDialog.OpenPanel returns false, the fly-shoot mode is started
                    // here directly.
                    if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlySky))
                        ChapterMgr.self.ShowFlyShootModel();
                    if (FollowC.self)
                        FollowC.self.setisstandby(false);
                    SetAnimaParam(BossFlyState.T_SkyIdle);
                    // Places the boss in the fly-shoot area at the target's X, the middle of the
                    // camera's Y range minus half the capsule height, and the far Z edge minus the
                    // capsule diameter; with cameraLimitY 0, cameraYArea 20 and height 4, Y is 0 +
                    // 10 - 2 = 8.
                    myTF.position = new Vector3(FlyShootModel.self.targetPos.position.x, FlyShootModel.self.cameraLimitY+ FlyShootModel.self.cameraYArea / 2 - myCapsuleCollider.height / 2, FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea - myCapsuleCollider.radius*2);
                    // Turns the boss back to face world forward for the sky phase.
                    myTF.eulerAngles = new Vector3(0, 0, 0);
                    if (GamePanel.self)
                    {
                        GamePanel.self.showBossHp(0, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Fly);
                    }
                }
                else
                {
                    myTF.Translate(MoveToSkySpeedV3 * Tool.deltaTime);
                }
                break;
            case BossFlyState.T_SkyIdle:
                // SkyIdle waits for the fly-shoot mode to report it is over, then enters SkyGas;
                // no branch here leaves SkyGas.
                if (FlyShootModel.self.BeInFlyShootModelOver)
                {
                    SetAnimaParam(BossFlyState.T_SkyGas);
                }
                break;
            case BossFlyState.T_Escape:
                // Escape follows the escape camera's animator, not the boss's own, and does
                // nothing while bossEscapeCameraAni is null.
                if (bossEscapeCameraAni && bossEscapeCameraAni.gameObject.activeSelf)
                {
                    AnimatorStateInfo stateInfo = bossEscapeCameraAni.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo.normalizedTime >= 0.2f && stateInfo.normalizedTime < 0.8f)
                    {
                        // Moves the boss 30 units per second only between 20% and 80% of the
                        // camera clip.
                        myTF.Translate(myTF.forward.normalized * 30 * Tool.deltaTime);
                    }
                    else if (stateInfo.normalizedTime >= 1)
                    {

                        // When no teaching panel opens, fly-shoot play starts at once; otherwise
                        // the teaching camera is shown instead.
                        if (!PanelTeach.OpenPanel(TeachEnum.Teach_FlyModelMove, null, Data.self.selectChapterI))
                        {
                            FollowC.self.ShowFlyComeInAni();
                            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                            if (GamePanel.self)
                            {
                                GamePanel.self.SetFlyPanel(true);
                                GamePanel.self.SetFlyStart();
                            }
                        }
                        else if (FlyShootModel.self.TeachCamera)
                        {
                            FlyShootModel.self.TeachCamera.SetActive(true);
                        }
                        SetShowEscapeEffect(false);
                        // Hiding the boss and dropping the camera reference makes this end step
                        // run once.
                        gameObject.SetActive(false);
                        bossEscapeCameraAni.gameObject.SetActive(false);
                        bossEscapeCameraAni = null;
                    }
                }
                break;
            case BossFlyState.T_FlyMoveIn:
                curBossCameraTime -= Tool.deltaTime;
                // The fly-in ends once the boss is within the camera view at distanceCamera;
                // control, vulnerability and path movement then return.
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && Tool.CheckInCamera(myTF, distanceCamera))
                {
                    if (FollowC.self)
                        FollowC.self.setisstandby(false);
                    Data.self.beBtnDisable = false;
                    BeInvincible = false;
                    SetAnimaParam(BossFlyState.T_SkyMove);
                    movePathControl.SetStop(false);
                    FollowC.self.SetFlyControl(true);
                    PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJAppear);
                }
                break;
            case BossFlyState.T_SkyMove:
                break;
            case BossFlyState.T_Attack1:
            case BossFlyState.T_Attack2:
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetAnimaParam(BossFlyState.T_SkyMove);
                    if (movePathControl)
                    movePathControl.SetStop(false);
                }
                break;
            case BossFlyState.T_Happy1:
            case BossFlyState.T_Happy2:
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    // During fly-skill teaching, the lead-in returns to SkyMove; otherwise it goes
                    // on to the attack matching its Happy variant.
                    if (GamePanel.self && GamePanel.self.beTeachFlySkill)
                    {
                        SetAnimaParam(BossFlyState.T_SkyMove);
                    }
                    else
                    {
                        SetAnimaParam(curEnemyState == BossFlyState.T_Happy1 ? BossFlyState.T_Attack1 : BossFlyState.T_Attack2);
                    }
                }
                break;
            case BossFlyState.T_Hurt:
                if (curAnimatorStateInfo.IsName(stateNames[(int)curEnemyState - 1]) && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    // Hurt returns to the idle of whichever phase the boss is in.
                    SetAnimaParam(BeFlyInSky ? BossFlyState.T_SkyMove : BossFlyState.T_LandIdle);
                }
                break;
            // Dead has no exit here; SetDead's movement tween deactivates the object.
            case BossFlyState.T_Dead:
                break;
        }
    }
    /// <summary>
    /// Locks the player and buttons and shows the boss camera for the ground approach; the LandMove
    /// arrival branch undoes each of these.
    /// </summary>
    void SetBossComeCameraAni()
    {
        targetMoveTF = Player.self.myTF;
        Data.self.BeBossComeCamera = true;
        BossCamera.SetActive(true);
        Player.self.IsDisControl = true;
        Data.self.beBtnDisable = true;
        if (FollowC.self)
            FollowC.self.setisstandby(true);
    }
    /// <summary>
    /// Invincible or dead bosses ignore hits. When a hit crosses the sky threshold, the method
    /// returns before the hurt and death checks, so no hurt or death happens on that hit. After
    /// that come the hurt reaction, death, and teaching prompts during the flying phase.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        if (isDead) return;
        if (BeInvincible)
        {
            return;
        }
        UpdateHpNum(-attack);
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Fly);
        }
        // The boss becomes invincible here and stays so until it reaches SkyMove after the fly-in.
        if ((float)curHp/ (float)maxHp<MoveToSkyOnHp && !BeFlyInSky)
        {
            BeInvincible = true;
            Data.self.beBtnDisable = true;
            FollowC.self.setisstandby(true);
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJProvocation);
            SetAnimaParam(BossFlyState.T_Provocation);
            FollowC.self.EtoSetState(FollowC.StateEnum.Stand);
            beProvacation = true;
            return;
        }
        // A hurt reaction is skipped while the timer runs, during attacks and their lead-ins, and
        // when already hurt.
        if (hurtDelayTime <= 0&&curEnemyState!=BossFlyState.T_Attack1&&curEnemyState!=BossFlyState.T_Attack2&&curEnemyState!=BossFlyState.T_Happy1 && curEnemyState != BossFlyState.T_Happy2&& curEnemyState != BossFlyState.T_Hurt)
        {
            hurtDelayTime = HurtAniDelayTime;
            SetAnimaParam(BossFlyState.T_Hurt);
            SoundEffectMgr.self.SetPlayEffectAC(HurtAudioClip);
        }
        // Death enters DeadReady, not Dead; setting isDead makes later hits return at once.
        if (curHp <= 0)
        {
            isDead = true;
            SetAnimaParam(BossFlyState.T_DeadReady);
            // Moves the dying boss toward the vertical middle of the camera view.
            AdjustDeadPos();
            Data.self.beBtnDisable = true;
            if (FollowC.self.flyShoot)
                FollowC.self.flyShoot.SetActive(false);
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
        }
        // Teaching prompts are checked only while flying.
        if (BeFlyInSky)
        {
            SetTeach();
        }
    }
    /// <summary>
    /// Takes the camera's corners at distanceCamera and tweens the boss over 1 second to the Y
    /// midpoint of corners 0 and 2, minus the collider center Y and 8 more; corners at Y 30 and 10
    /// with center Y 2 give 20 - 2 - 8 = 10.
    /// </summary>
    void AdjustDeadPos()
    {
        Vector3[] turnV = Tool.GetCorners(Camera.main, distanceCamera);
        Vector3 endPos = new Vector3(myTF.position.x,
            turnV[2].y + (turnV[0].y - turnV[2].y) / 2 - capsuleColliderCenterV3.y-8, myTF.position.z);
        myTF.DOMove(endPos, 1);
    }
    /// <summary>
    /// Calls SetDead on every sky enemy that is neither dead nor BeTrackered.
    /// </summary>
    void CheckAllEnemyDead()
    {
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            if (!Data.self.curSkyEnemyBionts[i].isDead && !Data.self.curSkyEnemyBionts[i].BeTrackered)
            {
                ObjectBase target = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
                if (target)
                    target.SetDead();
            }
        }
    }
    /// <summary>
    /// Shrinks the boss to 0.1, spins it endlessly in 0.2 second turns, moves it by
    /// DeadMoveDistance over DeadMoveTime, and then deactivates it. The other sky enemies are then
    /// killed.
    /// </summary>
    public override void SetDead()
    {
        Data.self.beBtnDisable = true;
        SetAnimaParam(BossFlyState.T_Dead);
        myTF.DOScale(0.1f, DeadMoveTime);
        myTF.DORotate(new Vector3(360, 0, 0), 0.2f, RotateMode.Fast).SetLoops(-1);
        myTF.DOMove(myTF.position+DeadMoveDistance, DeadMoveTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        if (DeadEffect)
        {
            DeadEffect.SetAddAnima(myAnimator, curStateName);
        }
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        
        CheckAllEnemyDead();
    }
    /// <summary>
    /// Picks a face texture by state, with Nomal for any state not listed; FaceTextures is indexed
    /// by FaceType, so it needs an entry for every FaceType used.
    /// </summary>
    void SetFace(BossFlyState type)
    {
        FaceType faceType = FaceType.Nomal;
        switch (type)
        {
            case BossFlyState.T_Attack1:
            case BossFlyState.T_Attack2:
                faceType = FaceType.Attack;
                break;
            case BossFlyState.T_Hurt:
                faceType = FaceType.Hurt;
                break;
            case BossFlyState.T_SkyIdle:
                faceType = FaceType.Idle;
                break;
            case BossFlyState.T_Provocation:
                faceType = FaceType.Provocation;
                break;
            case BossFlyState.T_LandGas:
                faceType = FaceType.Deformation1;
                break;
            case BossFlyState.T_SkyGas:
                faceType = FaceType.Deformation2;
                break;
            case BossFlyState.T_Dead:
            case BossFlyState.T_DeadReady:
                faceType = FaceType.DeadReady;
                break;
        }
        // Renderer.material gives this renderer its own material instance, so the face change does
        // not touch other objects that share the material.
        faceRenderer.material.mainTexture = FaceTextures[(int)faceType];
    }
    /// <summary>
    /// Toggles the background camera and the escape effect holder; the effect is spawned only while
    /// the holder has no children, so repeated calls do not stack copies.
    /// </summary>
    public void SetShowEscapeEffect(bool beShow)
    {
        if (FlyShootModel.self.BrackGroundCamera)
        {
            FlyShootModel.self.BrackGroundCamera.SetActive(beShow);

        }
        if (beShow)
        {
            if (EscapeEffectTF.childCount == 0 && EscapeEffectAni!=null)
            {
                GameObject myClone =  Data.self.objectPool.SetSpawn(EscapeEffectAni, EscapeEffectTF.transform.position, Quaternion.identity, EscapeEffectTF.transform, true);
            }
        }
        EscapeEffectTF.gameObject.SetActive(beShow);
    }
    bool isUseRobotPlane;
    bool IsTeachSkill;
    /// <summary>
    /// Runs only outside endless mode with a GamePanel present, and only in chapter index 4. Each
    /// prompt fires once per OnInit: the trial role is offered below tryRoleHpPercent, for example
    /// at 800 of 1000 HP, unless the current follower index is 4, and skill teaching opens at
    /// teachSkillHpPercent.
    /// </summary>
    void SetTeach()
    {
        if (Data.self.endlessMode || GamePanel.self == null)
        {
            return;
        }
        if (Data.self.selectChapterI == 4)
        {
            if (Data.self.curFollowCI != 4 && (float)curHp/(float)maxHp <= tryRoleHpPercent && !isUseRobotPlane)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Plane,4,false, false);
                isUseRobotPlane = true;
            }
            if ((float)curHp / (float)maxHp <= teachSkillHpPercent && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_FlyModelSkill, GamePanel.self.playerSkillBtn[2].transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }

    }
    /// <summary>
    /// Clamps the hit Y between the capsule bottom and its top plus one radius, fixes Z at the body
    /// center minus half the radius, and shifts X by 5. With center Y 5, height 4 and radius 1, Y
    /// is held within 3 to 8.
    /// </summary>
    public override Vector3 GetDamagePosition(Vector3 damagePos)
    {
        float z_Size = bodyCenterV3.y - myCapsuleCollider.height / 2;
        float z_Size1 = bodyCenterV3.y + myCapsuleCollider.height / 2;
        float y_Size = bodyCenterV3.z - myCapsuleCollider.radius;
        float y_Size1 = bodyCenterV3.z + myCapsuleCollider.radius;
        if (damagePos.y > z_Size1 + myCapsuleCollider.radius)
            damagePos.y = z_Size1 + myCapsuleCollider.radius;
        else if (damagePos.y < z_Size)
            damagePos.y = z_Size;
        damagePos.z = bodyCenterV3.z - myCapsuleCollider.radius / 2;

        damagePos.x= damagePos.x+5;//向前平移
        return damagePos;
    }
}
