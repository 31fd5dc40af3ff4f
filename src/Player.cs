/*
 * Runs the player character: Awake caches components and collider-derived sizes, and Start spawns
 * the HP bar, loads stats and picks an entry sequence. After that, Update handles each frame in
 * order: wall raycasts, keyboard input, animator polling, timers, attack-mode targeting and the
 * automatic special attack. Every state change goes through SetState, which allows or rejects the
 * transition based on the current state, and then through SetAnimParam, which applies side effects
 * and writes the state index to the animator. SetCheckAnimState reads the animator's current clip
 * and normalized time to move to the next state when a clip finishes. The static self field and
 * the shared Data, CameraMgr, UiMgr and ChapterMgr singletons supply game flags, saved player data
 * and camera bounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Player : Biont
{
    /// <summary>
    /// SetAnimParam casts these values to int and writes them to the animator's StateI parameter,
    /// so reordering the members changes the integer each state sends to the animator.
    /// </summary>
    public enum StateEnum { Move, Dead, Attack, SpecialHurt, HardHurt, Skill, Up, Revive, Stun, Win, SpecialAttack, ShowTankCome, SkillPre, SkillEnd, PaQi, ShouBiCircle };
    /// <summary>
    /// Labels in the same order as StateEnum, so StateName[(int)state] gives the label for a state.
    /// </summary>
    public static string[] StateName = { "Move", "Dead ", "Attack", "SpecialHurt", "HardHurt", "Skill ", "Up", "Revive","Stun ", "Win ","SpecialAttack", "ShowTankCome", "SkillPre ", "SkillEnd", "PaQi", "ShouBiCircle" };
    #region Animator
    /// <summary>
    /// Name of the animator integer parameter that receives (int)curStateType on every SetAnimParam
    /// call.
    /// </summary>
    private static string stateI_Str = "StateI";
    #endregion
    /// <summary>
    /// When true, SetControlSkill starts the SkillPre, Skill, SkillEnd sequence; when false it only
    /// activates the chosen slot's SkillTF.
    /// </summary>
    public bool IsHaveSkillAnima;
    /// <summary>
    /// Chooses between the two branches of SetShowSkillMove: camera-centred with a fixed tilt, or
    /// positioned from the camera area's edge.
    /// </summary>
    public   bool isGoldJiJia;
    #region SkillAnima
    /// <summary>
    /// Activated when the state becomes SkillPre; GoldSkillEnd below is activated when it becomes
    /// SkillEnd.
    /// </summary>
    [KV.VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillPre;
    [KV.VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillEnd;
    [KV.VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunRAnimator;
    [KV.VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunLAnimator;
    [KV.VisibilityWithBool("isGoldJiJia", true)]
    public Transform EffectAnima;
    [KV.VisibilityWithBool("isGoldJiJia", true)]
    public Transform ShouBiCircle;
    public Transform ZhuaiZiEffectTF;
    public GameObject DeadEffect;
    public GameObject propOverEffectObj;
    /// <summary>
    /// HP bar spawned from the UI pool in Start. Its scale is set to zero for the skill sequence
    /// and back to one when SkillEnd finishes; OnDisable deactivates it.
    /// </summary>
    GameObject MyHPTF;
    /// <summary>
    /// Each clip array is indexed with Random.Range(0, Length), so an empty array throws when that
    /// sound is needed.
    /// </summary>
    public AudioClip[] reviveAC;
    public AudioClip[] DeadAudio;
    public AudioClip[] HardHurtAudio;
    public AudioClip BeChangeAudio;
    #endregion
    #region CacheData
    public Transform MyTFBody;
    public Transform SpawnParentTF;
    /// <summary>
    /// Origin of the second forward raycast in Update; a hit from either ray sets isCollideWall.
    /// </summary>
    public Transform wallRaycastPointTF;//射线检测边界的对象类。
    public Transform shieldBuffEffectTF;
    public Transform stunEffectTF;
    public Transform HardHurtEffectTF;
    public Transform NormalAttackTF;
    public TSkill[] MySkill;
    public Transform ReviveEffectTF;
    public Transform[] redBody;
    public Transform GunTF;
    public Transform XiongDaTF;
	[System.NonSerialized]
	public Vector3 lastPositonV3;
	[System.NonSerialized]
	public Vector3 curMoveV3; //当前移动向量
    /// <summary>
    /// Seconds without forward (positive z) movement before the go-right hint is shown.
    /// </summary>
    public float MaxStayTm;
    [System.NonSerialized]
    public float curShieldBuffTime;
    [System.NonSerialized]
    public float curShieldDamageDef;
    [System.NonSerialized]
    public float curStunTime;
    /// <summary>
    /// Half of the collider's extent along world z, computed once in Awake; it lengthens the wall
    /// raycasts.
    /// </summary>
    [System.NonSerialized]
    public float bodyRadius;
    public float BiontHpAddHeigh;
    [Range(0,1)]
    public float temporaryHpMutiple;//试用的-总血量倍数。
    [Range(0, 1)]
    public float HpWarningNum = 0.2f;
    #endregion
    #region data
    float minDistanceOfTank;
    /// <summary>
    /// WalkSpeed is used while in the Attack state and RunSpeed otherwise; RunSpeed also sets how
    /// fast the body slides in during ShowTankCome.
    /// </summary>
    public float WalkSpeed;
    public float RunSpeed;
    /// <summary>
    /// Grows by deltaTime on frames where z did not increase and is reset on the first forward
    /// frame.
    /// </summary>
    public float CurStayTm;
    float curMoveSpeed;
    [CNName("试用下降位置")]
    public Vector3 tryPositionDis = new Vector3(0,20,0);//试用下降位置。
    [CNName("试用下降时间")]
    public float tryDownTm = 0.1f;//试用下降时间。
    [System.NonSerialized]
    public Vector3 FirePoint;
    /// <summary>
    /// Offset from bodyCenterV3 at which the start-of-level dialogue is shown.
    /// </summary>
    public Vector3 DialogueDis;
    /// <summary>
    /// Collider centre scaled by localScale.x; Update adds it to the position to get bodyCenterV3.
    /// </summary>
    Vector3 capsuleColliderCenterV3;
    [CNName("试用说话动画节点")]
    public float trySpeakTm = 0.1f;
    Vector3 tempPV3 = Vector3.zero;
    #endregion
    #region flag
    /// <summary>
    /// Changed only at the end of SetAnimParam, so within SetAnimParam's switch it still holds the
    /// previous state.
    /// </summary>
    public StateEnum curStateType;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened Player.
    /// </summary>
    public static Player self;
    [System.NonSerialized]
    public bool isKeyBoardControl;
    [System.NonSerialized]
    public bool isRun;
    [System.NonSerialized]
    public bool isMoveRight;
    [System.NonSerialized]
    public bool isInSkill;
    public bool isLookRight;
    public bool IsHaveSpecialAttack;
    #region SpecialAttack
    [KV.VisibilityWithBool("IsHaveSpecialAttack", true)]
    public SpecialAttack MySpecialAttack;
    #endregion
    /// <summary>
    /// While true, movement, attack input and skills are refused. It is set by Stun, PaQi, the
    /// entry slide and the win sequence.
    /// </summary>
    public bool IsDisControl;
    public bool isFireGun;
    [System.NonSerialized]
    public bool isMove;
    bool isSkillFire;
    /// <summary>
    /// One-shot latch, so the special attack object is activated once per SpecialAttack entry.
    /// </summary>
    bool isAttackFire;
    bool isWaitDead;
    /// <summary>
    /// Attack input as last reported through SetControlAttack; it is forced to false while control
    /// is disabled or the game is over or won.
    /// </summary>
    bool isAttack;
    bool isAttackSky;
    /// <summary>
    /// True during the entry slide; while it is set, damage and the automatic special attack are
    /// ignored.
    /// </summary>
    bool isShowTank;
    bool isShowGameStart;
    /// <summary>
    /// Public and raised by other code. The first time it is raised, the dialogue is shown and it
    /// is lowered; raising it again starts the game (see the Move case in SetCheckAnimState).
    /// </summary>
    public bool isCanShowDialogue;
    bool isShowDialogueOver;
    /// <summary>
    /// Skips the entry slide, starts with full HP and makes SetReceiveAttack ignore all damage.
    /// </summary>
    public bool IsShiYong;
    #endregion
    #region Data
    [System.NonSerialized]
    public int curAttack;
    [System.NonSerialized]
    public int curSkillI;
    /// <summary>
    /// Raised by SetAddAngle and zeroed on entering SpecialAttack; once it reaches MaxAngry,
    /// SetControlSpecialAttack fires the special attack on its own.
    /// </summary>
    [System.NonSerialized]
    public int curAngry;
    [System.NonSerialized]
    public int curLevel;
    [System.NonSerialized]
    public int curAttackI;
    [System.NonSerialized]
    public int curCombo;
    /// <summary>
    /// Index into both Data.self._savePlayers and Data.self.PlayerPropertys for level, HP, damage,
    /// anger and skill data.
    /// </summary>
    public int id;
    int curWeaponI;
    int curWeaponsLevel;
    int curWeaponStageI;
    int willSkillI;
    #endregion
    #region Component
    Rigidbody thisRigidbody;
    Animator myAnimator;
    #endregion
    [CNName("无敌护盾")]
    public Transform shieldParent;
    [CNName("无敌护盾位置")]
    public Vector3 shieldPos;
    bool beTrySpeak;
    #region 冰雪熊大
    [CNName("冰雪熊大")]
    public bool BeBinXue;
    #region UpcCheck
    [KV.VisibilityWithBool("BeBinXue", true)]
    public AddAnimaEffect upEffect;
    [KV.VisibilityWithBool("BeBinXue", true)]
    public float shakeCameraAniTM;
    /// <summary>
    /// Set by the completion callback of the drop tween; the BinXue sequence waits for it before
    /// leaving the PaQi clip.
    /// </summary>
    bool beDownGround;
    /// <summary>
    /// Latch so the camera shakes only once per UP clip.
    /// </summary>
    bool beShakeCamera;
    #endregion
    #endregion
    bool beChangeRoleInGameRun;//是否是游戏中途更换角色。
    #region flyModelData
    float initPosZ;
    #endregion
 #region Frozen
    float CurFrozenTm;
    bool isFrozen;
    #endregion

    #region AttackModeVariable
    //寻找敌方怪物
    float CountTm;
    Vector3 lastPosition;
    RaycastHit hit;

    [System.NonSerialized]
    public Biont autoAttackBiont;

    /// <summary>
    /// Reused buffer, refilled each attack-mode frame from the ground and sky enemy lists, so the
    /// scan does not allocate a new list every frame.
    /// </summary>
    List<Biont> enemyList = new List<Biont>();
    /// <summary>
    /// Nearest enemy in front from any list; it is copied into autoAttackBiont and used for the
    /// movement block.
    /// </summary>
    Biont minDistanceEnemyBiont;
    /// <summary>
    /// Nearest enemy in front that can be hit; it is copied into AutoAttackEnemy and used for gun
    /// aiming.
    /// </summary>
    Biont minDistanceCanAttackEnemy;
    /// <summary>
    /// Nearest sky enemy in front; CheckFrontEnemy also blocks forward movement against it.
    /// </summary>
    Biont minDistanceSkyBiont;
    public Biont AutoAttackEnemy;
    Vector3 LookTargetPosition;

    /// <summary>
    /// Aim vector with x left at zero, so the gun only pitches within its local y-z plane.
    /// </summary>
    Vector3 AutoAttackV3;
    #endregion

 #region SkillData
    /// <summary>
    /// Fraction of TheCameraYArea used as the body's raised height in the isGoldJiJia skill move.
    /// </summary>
    public float skillHigh;//当前技能发射高度比例
	#endregion

    Vector3 skillGoalPosV3; //技能位移目标位置
    Vector3 skillGoalRotateV3; //技能旋转目标角度

    #region TryTankSkillVariable
    /// <summary>
    /// Holds the duration from SetDebuff until SetAnimParam's Stun case copies it into curStunTime.
    /// </summary>
    float debuffTm;
    bool isSetFrozen;
    /// <summary>
    /// Y captured on the first attack-mode frame; every later attack-mode frame forces the root
    /// back to it.
    /// </summary>
    float PlayerPosY;
    #endregion
    void Awake()
    {
        self = this;
        myTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        // In Unity a CapsuleCollider direction of 1 means the Y axis. For example, radius 0.5 with
        // localScale.z 2 gives bodyRadius 1 and width 2. For any other axis, the height is taken
        // as the horizontal length: height 3 with scale 1 gives bodyRadius 1.5, and the width is
        // also 1.5.
        if (thisCapsuleCollider.direction == 1)
        {
            bodyRadius = thisCapsuleCollider.radius * myTF.localScale.z;
            MyTFHeigh = thisCapsuleCollider.height;
            myTFWidth = bodyRadius * 2;
        }
        else
        {
            bodyRadius = thisCapsuleCollider.height * myTF.localScale.z * 0.5f;
            MyTFHeigh = thisCapsuleCollider.radius * 2;
            myTFWidth = bodyRadius;
        }
        // Cached once, so later scale changes are not reflected in bodyCenterV3.
        capsuleColliderCenterV3 = thisCapsuleCollider.center* myTF.localScale.x;
        beChangeRoleInGameRun = false;
        // upEffect starts at its initial pose and hidden; the BinXue PaQi sequence plays it later.
        if (upEffect)
        {
            upEffect.SetInitAnima();
            upEffect.gameObject.SetActive(false);
        }
    }
    void Start()
    {
        // The bar must exist before SetInit, which binds it to this player with its height and
        // maxHp.
        MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj,bodyCenterV3,Quaternion.identity, null, true);
        isShowGameStart = false;
        isCanShowDialogue = false;
        isLookRight = true;
        isSetFrozen = false;
        SetInit();
        // Trial roles take the PaQi drop instead of the slide-in entry.
        SetShowTank(!IsShiYong);
    }
    /// <summary>
    /// Must be called before this instance's Start for the swap to take the PaQi drop and play the
    /// trial audio.
    /// </summary>
    public void SetChangeRoleInGameRun()
    {
        beChangeRoleInGameRun = true;
    }
    void SetShowTank(bool isKaiChe)
    {
        
        // The slide-in plays only for a non-trial role that was not swapped in mid-game; every
        // other case drops in from above.
        if (isKaiChe&&!beChangeRoleInGameRun)
        {
            SetShowTankCome();
        }
        else
        {
            // PaQi disables control; the body is raised by tryPositionDis and then tweened back to
            // where it was. For example, with the default offset of 20 on y, it falls 20 units in
            // tryDownTm seconds.
            SetState(StateEnum.PaQi);
            Vector3 tempTankPos = MyTFBody.position;
            beDownGround = false;
            MyTFBody.position = tempTankPos+ tryPositionDis ;
            if (tryDownTm != 0)
            {
                MyTFBody.DOMove(tempTankPos, tryDownTm).OnComplete(()=> {
                    beDownGround = true;
                });
            }
            if (beChangeRoleInGameRun)
            {
                self.SetTryAudioClip();
            }
        }
    }
    /// <summary>
    /// Shared reset used by Start and SetRevive: it clears the control and death flags, returns to
    /// Move, reloads stats and hides the attack visuals.
    /// </summary>
    void SetInit()
    {
        IsDisControl = false;
        isDead = false;
        // Every state's rule in SetState accepts Move, so this reset is refused only when
        // Data.self.isGameWin is set.
        SetState(StateEnum.Move);
        // Resetting the previous position keeps the first curMoveV3 after a revive from containing
        // a jump.
        lastPositonV3 = myTF.position;
        lastPosition = myTF.position;
        // HP is reloaded from saved data here, so a revive restores the saved HP rather than the
        // HP at death.
        SetInitAttribute();
        CurStayTm = 0;
        if (MyHPTF)
        {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
        // Re-shows the gun and XiongDaTF, which PaQi hides for id 3.
        GunTF.gameObject.SetActive(true);
        XiongDaTF.gameObject.SetActive(true);
        if (IsHaveSpecialAttack)
        {
            MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
        }
        if (EffectAnima)
        {
            EffectAnima.gameObject.SetActive(false);
        }
        if (ZhuaiZiEffectTF)
        {
            ZhuaiZiEffectTF.gameObject.SetActive(false);
        }
        if (ShouBiCircle)
        {
            ShouBiCircle.gameObject.SetActive(false);
        }
        beTrySpeak = false;
    }
    /// <summary>
    /// Rebinds the HP bar; for use after maxHp changes outside SetInit.
    /// </summary>
    public void SetHpInit()
    {
        MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
    }
    void SetInitAttribute()
    {
        // Example: BaseHp 500, HpAddWithLevel 50 and level 3 give maxHp 650; damage follows the
        // same base-plus-per-level pattern.
        curLevel = (int)Data.self._savePlayers[id].level;
        maxHp = (int)Data.self.PlayerPropertys[id].BaseHp +(int)Data.self.PlayerPropertys[id].HpAddWithLevel * curLevel;
        if (IsShiYong)
        {
            curHp = maxHp;
        }
        else
        {
            curHp = (int)Data.self._savePlayers[id].Hp;
            // A saved Hp of zero or less counts as none and is replaced by a fraction of maxHp.
            curHp = curHp <=0 ? (int)(maxHp * temporaryHpMutiple) : curHp;
        }
        curAttack = (int)Data.self.PlayerPropertys[id].BaseDamage + (int)Data.self.PlayerPropertys[id].DamageAddWithLevel * curLevel;
    }
    /// <summary>
    /// The switch on the current state decides whether the request is allowed: break passes it on
    /// to SetAnimParam, and return drops it without any signal. States with no case accept any
    /// target, including themselves, which re-runs the entry side effects; for example, Stun
    /// followed by Stun reloads curStunTime.
    /// </summary>
    public void SetState(StateEnum stateEnum)
    {
        // After a win, only Win can be entered.
        if (Data.self.isGameWin && stateEnum != StateEnum.Win)
        {
            return;
        }
        switch (curStateType)
        {
            // Skill can only go to Move or SkillEnd, so hurt, stun and attack requests are ignored
            // while a skill runs.
            case StateEnum.Skill:
                {
                    if (stateEnum == StateEnum.Move || stateEnum == StateEnum.SkillEnd)
                    {
                        break;
                    }
                    else
                    {
                        return;
                    }
                }
            // SkillPre can only go on to Skill or back to Move.
            case StateEnum.SkillPre:
                {
                    if (stateEnum == StateEnum.Move || stateEnum == StateEnum.Skill)
                    {
                        break;
                    }
                    else
                    {
                        return;
                    }
                }
            case StateEnum.SkillEnd:
                {
                    if (stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    else
                    {
                        return;
                    }
                }
            // SpecialHurt refuses Attack and a repeat of itself, so a second special hit cannot
            // restart the hurt clip; every other target is allowed.
            case StateEnum.SpecialHurt:
                {
                    if (stateEnum == StateEnum.Attack || stateEnum == StateEnum.SpecialHurt)
                    {
                        return;
                    }
                    break;
                }
            case StateEnum.Dead:
                {
                    // 只能转至Move
                    if (stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    return;
                }
            case StateEnum.Revive:
                {
                    if (stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    return;
                }
            case StateEnum.Win:
                {
                    if (stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    return;
                }

            // During the Teach_Tank1_Skill tutorial, a skill request may interrupt the special
            // attack; its visuals are torn down and the transition goes ahead. Otherwise only Dead
            // or Move are allowed.
            case StateEnum.SpecialAttack:
                {
                    if (stateEnum == StateEnum.Skill|| stateEnum == StateEnum.SkillPre)
                    {
                        if (PanelTeach.bePanelActive())
                        {
                            if (PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill)
                            {
                                if (MySpecialAttack != null && MySpecialAttack.SpecialAttackTF)
                                {
                                    MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
                                }
                                NormalAttackTF.gameObject.SetActive(false);
                                if (GunRAnimator)
                                {
                                    GunRAnimator.Play("Idle", -1);
                                }
                                if (GunLAnimator)
                                {
                                    GunLAnimator.Play("Idle", -1);
                                }
                                if (EffectAnima)
                                {
                                    EffectAnima.gameObject.SetActive(false);
                                }
                                if (ZhuaiZiEffectTF)
                                {
                                    ZhuaiZiEffectTF.gameObject.SetActive(false);
                                }
                                if (ShouBiCircle)
                                {
                                    ShouBiCircle.gameObject.SetActive(false);
                                }
                                break;
                            }
                        }
                    }
                    if (stateEnum == StateEnum.Dead || stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    else
                    {
                        return;
                    }
                }
            case StateEnum.HardHurt:
                {
                    if (stateEnum == StateEnum.Dead || stateEnum == StateEnum.Move)
                    {
                        break;
                    }
                    return;
                }
            // Leaving Attack for any target resets the gun and its effects. This Slerp runs once,
            // so it moves the gun only one step toward facing forward; the Move state keeps
            // straightening it each frame.
            case StateEnum.Attack:
                {
                    GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10f* Tool.deltaTime);
                    NormalAttackTF.gameObject.SetActive(false);
                    if (GunRAnimator)
                    {
                        GunRAnimator.Play("Idle", -1);
                    }
                    if (GunLAnimator)
                    {
                        GunLAnimator.Play("Idle", -1);
                    }
                    if (EffectAnima)
                    {
                        EffectAnima.gameObject.SetActive(false);
                    }
                    if (ZhuaiZiEffectTF)
                    {
                        ZhuaiZiEffectTF.gameObject.SetActive(false);
                    }
                    if (ShouBiCircle)
                    {
                        ShouBiCircle.gameObject.SetActive(false);
                    }
                }
                break;
        }
        SetAnimParam(stateEnum);
    }
    /// <summary>
    /// Applies side effects for the new state. The Attack case compares against the previous state
    /// because curStateType is only updated after the switch.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.Attack:
                {
                    // The gun animations and effects start only on first entry, so a repeated
                    // Attack request does not restart them.
                    if (curStateType != StateEnum.Attack)
                    {
                        myAnimator.SetInteger("AttackI", curAttackI);
                        if (GunRAnimator != null)
                        {
                            GunRAnimator.Play("Attack", -1);
                        }
                        if (GunLAnimator != null)
                        {
                            GunLAnimator.Play("Attack", -1);
                        }
                        if (EffectAnima)
                        {
                            EffectAnima.gameObject.SetActive(true);
                        }
                        if (ZhuaiZiEffectTF)
                        {
                            ZhuaiZiEffectTF.gameObject.SetActive(true);
                        }
                        if (ShouBiCircle)
                        {
                            ShouBiCircle.gameObject.SetActive(true);
                        }
                    }
                    break;
                }
            case StateEnum.Skill:
                {
                    isSkillFire = true;
                    // Copies the pending index so the animator's SkillI parameter and curSkillI
                    // agree.
                    curSkillI = willSkillI;
                    myAnimator.SetInteger("SkillI", curSkillI);
                    // Activates the first skill slot's object.
                    MySkill[0].SkillTF.gameObject.SetActive(true);
                    break;
                }
            case StateEnum.SkillPre:
                {
                    // Hides the HP bar for the skill sequence and plays the pre-skill object;
                    // SetShowSkillMove lifts the body into position.
                    MyHPTF.transform.localScale = Vector3.zero;
                    GoldSkillPre.gameObject.SetActive(true);
                    SetShowSkillMove(true);
                    break;
                }
            case StateEnum.SkillEnd:
                {
                    GoldSkillEnd.gameObject.SetActive(true);
                    break;
                }
            case StateEnum.Stun:
                {
                    // Duration comes from debuffTm, which SetDebuff sets immediately before
                    // requesting Stun.
                    curStunTime = debuffTm;
                    IsDisControl = true;
                    stunEffectTF.gameObject.SetActive(true);
                    break;
                }
            case StateEnum.SpecialAttack:
                {
                    isAttackFire = true;
                    // Entering the special attack uses up all the anger.
                    curAngry = 0;
                    break;
                }
            case StateEnum.PaQi:
                {
                    // For id 3, the gun and XiongDaTF are hidden and the change sound plays; they
                    // are shown again when the PaQi clip ends.
                    if (id == 3)
                    {
                        GunTF.gameObject.SetActive(false);
                        XiongDaTF.gameObject.SetActive(false);
                        Data.self.SetPlayEffectAC(BeChangeAudio);
                    }
                    // Sets Change to 0 so the BinXue sequence starts from its first step.
                    if (BeBinXue)
                    {
                        beShakeCamera = false;
                        myAnimator.SetInteger("Change", 0);
                    }
                    IsDisControl = true;
                    break;
                }
            case StateEnum.HardHurt:
                {
                    Data.self.SetPlayEffectAC(HardHurtAudio[Random.Range(0, HardHurtAudio.Length)]);
                    break;
                }
        }
        // The state is committed only after the side effects, so an exception above leaves
        // curStateType unchanged.
        myAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateType = stateEnum;
    }
    /// <summary>
    /// Reads layer 0's current state every frame and advances the state machine, mostly when a
    /// clip's normalizedTime reaches 1, meaning one full play.
    /// </summary>
    void SetCheckAnimState()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType)
        {
            case StateEnum.Move:
                {
                    GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10f *Tool.deltaTime);
                    // Holding attack while in Move switches to Attack, unless control is disabled
                    // or a UI skill is in progress.
                    if (isAttack&&!IsDisControl&&!UiMgr.self.IsPlayerInSkill)
                    {
                        SetState(StateEnum.Attack);
                    }
                    // The first time isCanShowDialogue is raised, the dialogue is shown and the
                    // flag is lowered. The game-start block below needs the flag raised again,
                    // after isShowDialogueOver is set.
                    if (isCanShowDialogue && !isShowDialogueOver)
                    {
                        ChapterMgr.self.ShowDialogue(RoleType.T_Tank, bodyCenterV3 + DialogueDis);
                        isCanShowDialogue = false;
                        isShowDialogueOver = true;
                    }
                    if (!isShowGameStart && isCanShowDialogue&&isShowDialogueOver)
                    {
                        // Starting the game opens the tutorial or task animation and re-enables
                        // both player control and the UI buttons.
                        SetTeach();
                        ChapterMgr.self.GameStart = true;
                        isShowGameStart = true;
                        IsDisControl = false;
                        Data.self.beBtnDisable = false;
                    }
                    break;
                }
            case StateEnum.SkillPre:
                {
                    if (curAnimatorStateInfo.IsName("SkillPre") && curAnimatorStateInfo.normalizedTime >= 1f)
                    {
                        SetState(StateEnum.Skill);
                    }
                    break;
                }
            case StateEnum.Skill:
                {
                    // Skill ends once isInSkill is false while the Skill clip is playing; if it is
                    // already false when the clip starts, SkillEnd follows on that frame.
                    if (curAnimatorStateInfo.IsName("Skill") && !isInSkill)
                    {
                        SetState(StateEnum.SkillEnd);
                        // Starts tweening the body back to its rest pose while SkillEnd plays.
                        SetShowSkillMove(false);
                    }
                    break;
                }
            case StateEnum.SkillEnd:
                {
                    if (curAnimatorStateInfo.IsName("SkillEnd") && curAnimatorStateInfo.normalizedTime >= 1f)
                    {
                        MyHPTF.transform.localScale = Vector3.one;
                        SetState(StateEnum.Move);
                    }
                    break;
                }
            case StateEnum.Attack:
                {
                    if (curAnimatorStateInfo.IsName("Attack"))
                    {
                        if (!NormalAttackTF.gameObject.activeSelf)
                        {
                            NormalAttackTF.gameObject.SetActive(true);
                        }
                        // While attack is held, the gun keeps tracking the target each frame.
                        if (isAttack)
                        {
                            getAttackI();
                            // When control is lost mid-attack, SetAnimParam is called directly,
                            // bypassing SetState's rules, so the state becomes Move and the gun
                            // visuals are reset at once.
                            if (IsDisControl|| UiMgr.self.IsPlayerInSkill)
                            {
                                if (curStateType != StateEnum.Move)
                                {
                                    SetAnimParam(StateEnum.Move);
                                    if (GunRAnimator != null)
                                    {
                                        GunRAnimator.Play("Idle", -1);
                                    }
                                    if (GunLAnimator != null)
                                    {
                                        GunLAnimator.Play("Idle", -1);
                                    }
                                    if (EffectAnima)
                                    {
                                        EffectAnima.gameObject.SetActive(false);
                                    }
                                    if (ZhuaiZiEffectTF)
                                    {
                                        ZhuaiZiEffectTF.gameObject.SetActive(false);
                                    }
                                    if (ShouBiCircle)
                                    {
                                        ShouBiCircle.gameObject.SetActive(false);
                                    }
                                    GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10f * Tool.deltaTime);
                                    NormalAttackTF.gameObject.SetActive(false);
                                }
                                
                            }
                        }
                        // Releasing attack takes effect only when the clip ends, so even a brief
                        // press plays one full attack cycle.
                        if (!isAttack && curAnimatorStateInfo.normalizedTime >= 1f)
                        {
                            SetState(StateEnum.Move);
                            if (GunRAnimator != null)
                            {
                                GunRAnimator.Play("Idle", -1);
                            }
                            if (GunLAnimator != null)
                            {
                                GunLAnimator.Play("Idle", -1);
                            }
                            if (EffectAnima)
                            {
                                EffectAnima.gameObject.SetActive(false);
                            }
                            if (ZhuaiZiEffectTF)
                            {
                                ZhuaiZiEffectTF.gameObject.SetActive(false);
                            }
                            if (ShouBiCircle)
                            {
                                ShouBiCircle.gameObject.SetActive(false);
                            }
                            GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10f * Tool.deltaTime);
                            NormalAttackTF.gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            case StateEnum.SpecialHurt:
                {
                    if (curAnimatorStateInfo.IsName("SpecialHurt") && curAnimatorStateInfo.normalizedTime >= 1f)
                    {
                        SetState(StateEnum.Move);
                    }
                    break;
                }
            case StateEnum.Stun:
                {
                    if (curAnimatorStateInfo.IsName("Stun") && !IsDisControl)
                    {
                        SetState(StateEnum.Move);
                    }
                    break;
                }
            case StateEnum.HardHurt:
                {
                    if (curAnimatorStateInfo.IsName("HardHurt") && curAnimatorStateInfo.normalizedTime >= 1f)
                    {
                        SetState(StateEnum.Move);
                    }
                    break;
                }
            case StateEnum.SpecialAttack:
                {
                    if (curAnimatorStateInfo.IsName("SpecialAttack"))
                    {
                        // SpecialAttackAnima is a normalized time: with 0.4, the attack object
                        // appears at 40% of the clip. isAttackFire keeps it from being activated
                        // again on later frames.
                        if (curAnimatorStateInfo.normalizedTime >= MySpecialAttack.SpecialAttackAnima && isAttackFire)
                        {
                            isAttackFire = false;
                            MySpecialAttack.SpecialAttackTF.gameObject.SetActive(true);
                        }
                        if (curAnimatorStateInfo.normalizedTime>=1)
                        {
                            MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
                            SetState(StateEnum.Move);
                        }
                    }
                    break;
                }
            case StateEnum.ShowTankCome:
                {
                    if (curAnimatorStateInfo.IsName("ShowTankCome"))
                    {
                        // MyTFBody starts at a negative local z (set in SetShowTankCome) and moves
                        // forward at RunSpeed until it reaches 0. For example, starting at -10
                        // with RunSpeed 5 takes about 2 seconds, after which it snaps to zero and
                        // the camera, HP bar and shadow are given back.
                        if (MyTFBody.localPosition.z >= 0)
                        {
                            SetState(StateEnum.Move);
                            CameraMgr.self.isCanMove = true;
                            MyTFBody.localPosition = Vector3.zero;
                            UiMgr.self.isNonShowHpTF = false;
                            shadowTF.gameObject.SetActive(true);
                            isShowTank = false;
                            if (Data.self.endlessMode)
                            {
                                EndLessModeMgr.Instance.SetPlayerComeIn();
                            }
                        }
                        else
                        {
                            MyTFBody.Translate(Vector3.forward * RunSpeed * Tool.deltaTime);
                        }
                    }
                    break;
                }
            case StateEnum.PaQi:
                {
                    if (!beTrySpeak&&curAnimatorStateInfo.IsName("PaQi") && curAnimatorStateInfo.normalizedTime >= trySpeakTm)
                    {
                        // Only these roles have a trial voice line, and beTrySpeak ensures it
                        // plays once.
                        if (Data.self.curPlayerI == 4|| Data.self.curPlayerI == 5|| BeBinXue)
                        {
                            beTrySpeak = true;
                            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[Data.self.curPlayerI]);
                        }
                    }
                    
                    if (BeBinXue)
                    {
                        // The BinXue sequence runs in steps. When the PaQi clip has finished and
                        // the drop has landed, Change is set to 1. During UP, the camera shakes
                        // once at shakeCameraAniTM and Change is set to 2 when UP ends. When
                        // SpeicalUI finishes, control returns and the state becomes Move.
                        if (curAnimatorStateInfo.IsName("PaQi") && curAnimatorStateInfo.normalizedTime >= 1f&&beDownGround)
                        {
                            myAnimator.SetInteger("Change", 1);
                            if (upEffect)
                            {
                                upEffect.SetAddAnima(myAnimator, "UP");
                            }
                            beShakeCamera = false;
                        }
                        if (curAnimatorStateInfo.IsName("UP"))
                        {
                            if (curAnimatorStateInfo.normalizedTime>= 1f)
                            {
                                myAnimator.SetInteger("Change", 2);
                                
                            }
                            else
                            {
                                if (curAnimatorStateInfo.normalizedTime >= shakeCameraAniTM&&!beShakeCamera)
                                {
                                    beShakeCamera = true;
                                    CameraMgr.self.shakeScreen(ShakeType.shakeType1);
                                }
                            }
                        }
                        if (curAnimatorStateInfo.IsName("SpeicalUI") && curAnimatorStateInfo.normalizedTime >= 1f)
                        {
                            IsDisControl = false;
                            SetState(StateEnum.Move);
                        }
                        // upEffect is advanced manually each frame while it is active.
                        if (upEffect && upEffect.gameObject.activeSelf)
                        {
                            upEffect.UpdateAnima();
                        }
                    }
                    else
                    {
                        // Without BinXue, control returns as soon as the PaQi clip has played
                        // once.
                        if (curAnimatorStateInfo.IsName("PaQi") && curAnimatorStateInfo.normalizedTime >= 1f)
                        {
                            if (id == 3)
                            {
                                GunTF.gameObject.SetActive(true);
                                XiongDaTF.gameObject.SetActive(true);
                                if (GamePanel.self)
                                {
                                    GamePanel.self.setStartTaskAni();
                                }
                            }
                            // A trial of id 5 also starts the task animation when it lands.
                            if (IsShiYong && id == 5)
                            {
                                if (GamePanel.self)
                                {
                                    GamePanel.self.setStartTaskAni();
                                }
                            }
                            IsDisControl = false;
                            SetState(StateEnum.Move);
                        }
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// A takes priority over D. J holding calls SetControlAttack(true) every frame, releasing 1
    /// uses skill slot 0, and Space requests SpecialAttack directly without the anger check.
    /// </summary>
    void SetCheckKeyboard()
    {
        // While UI buttons are disabled, all keyboard input is ignored, including movement.
        if (Data.self.beBtnDisable)
        {
            return;
        }
        if (Input.GetKey(KeyCode.A))
        {
            isKeyBoardControl = true;
            SetControlMove(true, false);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            isKeyBoardControl = true;
            SetControlMove(true, true);
        }
        else
        {
            isKeyBoardControl = false;
        }
        if (Input.GetKey(KeyCode.J))
        {
            SetControlAttack(true);
        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            SetControlSkill(0);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SetState(StateEnum.SpecialAttack);
        }
    }
    public void SetShowTankCome()
    {
        isShowTank = true;
        IsDisControl = true;
        // Places the body left of the camera's left edge. For example, with the edge at 0, width 2
        // and position z 10, the local z becomes -17, so the body sits at world z -7: the body
        // width plus 5 units past the edge.
        Tool.SetLocalPositionZ(MyTFBody, CameraMgr.self.AreaLeftPos[1] - myTFWidth - myTF.position.z - 5);
        UiMgr.self.isNonShowHpTF = true;
        shadowTF.gameObject.SetActive(false);
        CameraMgr.self.isCanMove = false;
        SetState(StateEnum.ShowTankCome);
    }
    /// <summary>
    /// Runs the per-frame timers, records this frame's movement, updates the go-right hint and, in
    /// attack mode, rescans targets and locks height.
    /// </summary>
    void SetCheckData()
    {
        if (curShieldBuffTime > 0)
        {
            curShieldBuffTime -= Tool.deltaTime;
            if (curShieldBuffTime <= 0)
            {
                curShieldDamageDef = 0;
                shieldBuffEffectTF.gameObject.SetActive(false);
            }
        }
        if (curStunTime > 0)//如果眩晕
        {
            // The stun timer counts down only while the state is Stun; if the Stun request was
            // refused, the timer stays where it is.
            if (curStateType == StateEnum.Stun)
            {
                curStunTime -= Tool.deltaTime;
                if (curStunTime <= 0)
                {
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
            }
        }
        // Displacement since the previous frame; the stay timer below checks only its z component.
        curMoveV3 = myTF.position - lastPositonV3;
        lastPositonV3 = myTF.position;
        if (!Data.self.isAttackMode&&ChapterMgr.self.GameStart&&GamePanel.self)//stayCurTime
        {
            // With MaxStayTm 3, standing still or moving left for 3 seconds shows the hint, and it
            // is re-requested every frame after that. The first frame with forward movement hides
            // it and resets the timer. In endless mode, the hint is suppressed while the station
            // object is active.
            if (curMoveV3.z <= 0)
            {
                if (CurStayTm >= MaxStayTm)
                {
                    if(!Data.self.endlessMode || EndLessModeMgr.Instance.stationObj == null || (!EndLessModeMgr.Instance.stationObj.activeSelf)) {
                        GamePanel.self.showGoRightAni(true);
                    }
                }
                CurStayTm += Tool.deltaTime;
            }
            else
            {
                if (CurStayTm != 0)
                {
                    GamePanel.self.showGoRightAni(false);
                    CurStayTm = 0;
                }
            }
        }
        else if(ChapterMgr.self.GameStart&& GamePanel.self)
        {
            GamePanel.self.showGoRightAni(false);
            CurStayTm = 0;
        }
        // Targets are rescanned and y is locked every attack-mode frame. Leaving attack mode
        // clears the lock, so the next entry captures a fresh y.
        if (Data.self.isAttackMode)
        {
                checkAttackSkyEnemy();
                FrozenPlayerPos();
        }
        else
        {
            if (isSetFrozen)
            {
                isSetFrozen = false;
            }
        }
    }
    /// <summary>
    /// Counts CurFrozenTm down and gives control back when it reaches zero.
    /// </summary>
    void CheckFrozen()
    {
        if (CurFrozenTm > 0)
        {
            CurFrozenTm -= Tool.deltaTime;
            if (CurFrozenTm <= 0)
            {
                IsDisControl = false;
            }
        }
    }
    void Update()
    {
        // While the fly model is active, every per-frame step is skipped, including input and
        // state polling.
        if (Data.self.beFlyModel)
        {
            return;
        }
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        // Two forward rays, each 0.3 units longer than bodyRadius, are cast against the scene
        // layer; a hit from either marks a wall in front.
        if (Physics.Raycast(bodyCenterV3 + capsuleColliderCenterV3, myTF.forward, 0.3f + bodyRadius, Data.self.sceneLayerMask) || Physics.Raycast(wallRaycastPointTF.position, myTF.forward, 0.3f + bodyRadius, Data.self.sceneLayerMask))
        {
            isCollideWall = true;
        }
        else
        {
            isCollideWall = false;

        }
        SetShadow();
        // Input is read before the state poll, so an Attack or SpecialAttack request made this
        // frame is already the current state when SetCheckAnimState runs.
        SetCheckKeyboard();
        SetCheckAnimState();
        SetCheckData();
        SetControlSpecialAttack();
        //velocity防止当按住主角移动的时候碰到墙壁，会移动速度为2*rigibodyvelocity.
        if (thisRigidbody.velocity!= Vector3.zero)
        {
            Vector3 tempVeloctity = thisRigidbody.velocity;
            // Velocity is zeroed when it has no vertical part or its vertical speed is above 10,
            // so collision pushes are cancelled each frame while a moderate fall keeps its
            // velocity.
            if (tempVeloctity.y == 0||Mathf.Abs(thisRigidbody.velocity.y)>10)
            {
                thisRigidbody.velocity = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Facing left means a 180° yaw plus a mirrored body x scale. The flip happens only when the
    /// direction actually changes, so the scale sign is never toggled twice.
    /// </summary>
    public void SetRotation(bool IsRight)
    {
        if (isLookRight)
        {
            if (!IsRight)
            {
                myTF.eulerAngles = new Vector3(0, 180f, 0);
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = false;
            }

        }
        else
        {
            if (IsRight)
            {
                myTF.eulerAngles = new Vector3(0, 0, 0);
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = true;
            }
        }
    }
    /// <summary>
    /// Called each frame by keyboard input and public for other callers. Movement is possible only
    /// in Move or Attack; the speed is walk while attacking and run otherwise, and the Forward
    /// parameter is ±1 for walk and ±2 for run.
    /// </summary>
    public void SetControlMove(bool isDown, bool isRight)
    {
        if ((curStateType != StateEnum.Move && curStateType != StateEnum.Attack)||Data.self.isGameOver)
        {
            return;
        }
        isMove = isDown;
        isMoveRight = isRight;
        if (isMove && !IsDisControl && CheckCanMove()&& !UiMgr.self.IsPlayerInSkill)
        {
            // In attack-mode attack waves the player turns to face the input and always moves
            // along its own forward with a positive speed.
            if (Data.self.isAttackMode&&ChapterMgr.self.CurEnemyCreatType==EnemyCreatType.Attack)
            {
                SetRotation(isMoveRight);
                if (curStateType == StateEnum.Attack)
                {
                    isRun = false;
                    myAnimator.SetFloat("Forward", 1f);
                    curMoveSpeed = WalkSpeed;
                }
                else
                {
                    isRun = true;
                    myAnimator.SetFloat("Forward", 2f);
                    curMoveSpeed = RunSpeed;
                }
            }
            else
            {
                // Otherwise the player keeps facing right, and moving left uses a negative speed
                // with a negative Forward value, so the body moves backwards.
                if (isRight)
                {
                    if (curStateType == StateEnum.Attack)
                    {
                        isRun = false;
                        myAnimator.SetFloat("Forward", 1f);
                        curMoveSpeed = WalkSpeed;
                    }
                    else
                    {
                        isRun = true;
                        myAnimator.SetFloat("Forward", 2f);
                        curMoveSpeed = RunSpeed;
                    }
                }
                else
                {
                    if (curStateType == StateEnum.Attack)
                    {
                        isRun = false;
                        myAnimator.SetFloat("Forward", -1f);
                        curMoveSpeed = -WalkSpeed;
                    }
                    else
                    {
                        isRun = true;
                        myAnimator.SetFloat("Forward", -2f);
                        curMoveSpeed = -RunSpeed;
                    }
                }
            }
            // Translation is in local space. For example, RunSpeed 6 at deltaTime 0.016 moves
            // 0.096 units along the current facing.
            myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
           
        }
        else
        {
            isRun = false;
            myAnimator.SetFloat("Forward", 0f);
        }
    }
    /// <summary>
    /// Moving right is blocked by a nearby enemy in front or when the door's end z is within one
    /// body width. For example, door 50, position 48.5 and width 2 gives 50 ≤ 50.5, so the move is
    /// blocked. Moving left is blocked in the same way by the door's start z.
    /// </summary>
    bool CheckCanMove()
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Attack)//如果是攻击模式，除了怀里并没有攻击敌方单位，否则就无限往前。
        {
            return true;
        }
        else
        {
            if (isMoveRight)
            {
                if (CheckFrontEnemy()||CameraMgr.self.CurDoorEPos.z <= myTF.position.z + myTFWidth)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if( !isMoveRight)
                {
                    if (CameraMgr.self.CurDoorSPos.z >= myTF.position.z - myTFWidth )
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
    /// <summary>
    /// Compares the z gap between body centres with the sum of both widths. For example, an enemy
    /// at 12, self at 10 and widths 2 + 1 give 2 ≤ 3, so the player is blocked.
    /// </summary>
    bool CheckFrontEnemy()
    {
        if (autoAttackBiont==null||autoAttackBiont.isDead)
        { 
            return false;
        }
        if (minDistanceSkyBiont == null)
        {
            return (autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + autoAttackBiont.myTFWidth);
        }
        else
        {
            return (autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + autoAttackBiont.myTFWidth)
                || (minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + minDistanceSkyBiont.myTFWidth);
        }
    }
    public void SetControlAttack(bool isDown)
    {
        isAttack = isDown;
        // Input is cleared while control is disabled or the game has ended, so a held button
        // cannot start an attack then.
        if (IsDisControl|| Data.self.isGameOver|| Data.self.isGameWin)
        {
            isAttack = false;
        }
    }
    /// <summary>
    /// Called every Update. With anger full and none of the listed blocks active, the special
    /// attack starts automatically, and entering it zeroes the anger.
    /// </summary>
    public void SetControlSpecialAttack()
    {
        if (!IsHaveSpecialAttack || isDead||isInSkill|| isShowTank||curStateType==StateEnum.SkillPre|| curStateType == StateEnum.SkillEnd|| UiMgr.self.IsPlayerInSkill)
        {
            return;
        }
        if (curAngry >= (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            SetState(StateEnum.SpecialAttack);
        }
    }
    /// <summary>
    /// Makes three passes using full 3D distance. The first finds the nearest enemy in front from
    /// both lists, the second the nearest sky enemy in front, and the third the nearest enemy in
    /// front that is not invincible (Monster3 and BossFly are accepted even when invincible). Any
    /// result stays null when no enemy qualifies.
    /// </summary>
    void checkAttackSkyEnemy()
    {
        enemyList.Clear();
        enemyList.AddRange(Data.self.curGroundEnemyBionts);
        enemyList.AddRange(Data.self.curSkyEnemyBionts);

        // Starts as a large float so the first enemy in front always replaces it.
        float tempMinTm = int.MaxValue;
        minDistanceEnemyBiont =null;
        minDistanceCanAttackEnemy = null;
        minDistanceSkyBiont = null;
        for (int i = 0; i < enemyList.Count; i++)//沿着前面来计算 
        {
            
            Biont enemy = enemyList[i];
            float curDistance = Vector3.Distance(enemy.myTF.position, myTF.position);
            if (curDistance < tempMinTm && Vector3.Distance(enemy.myTF.position, myTF.position) <= curDistance)
            {
                if (CheckMonsterIsFront(enemy))
                {
                    tempMinTm = curDistance;
                    minDistanceEnemyBiont = enemy;
                }
            }
        }
        tempMinTm = int.MaxValue;
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {

            Biont SkyEnemy = Data.self.curSkyEnemyBionts[i];
            float curDistance = Vector3.Distance(SkyEnemy.myTF.position, myTF.position);
            if (curDistance< tempMinTm&& Vector3.Distance(SkyEnemy.myTF.position, myTF.position) <= curDistance)
            {
                if (CheckMonsterIsFront(SkyEnemy))
                {
                    tempMinTm = curDistance;
                    minDistanceSkyBiont = SkyEnemy;
                }
            }
           
        }
        tempMinTm = int.MaxValue;
        for (int i = 0; i < enemyList.Count; i++)//沿着前面来计算
        {
            Biont enemy = enemyList[i];
            float curDistance = Vector3.Distance(enemy.myTF.position, myTF.position);
            if (curDistance < tempMinTm && Vector3.Distance(enemy.myTF.position, myTF.position) <= curDistance)
            {
                if (CheckMonsterIsFront(enemy))
                {
                    if (!enemy.BeInvincible || enemy.GetComponent<Monster3>() != null || enemy.GetComponent<BossFly>() != null)
                    {
                        tempMinTm = curDistance;
                        minDistanceCanAttackEnemy = enemy;
                    }
                    
                }
            }
        }
        autoAttackBiont = minDistanceEnemyBiont;
        AutoAttackEnemy = minDistanceCanAttackEnemy;
    }
    void getAttackI()
    {
        // Aims only when the target exists, is not invincible and is inside the camera view;
        // otherwise the gun relaxes toward straight ahead.
        if (AutoAttackEnemy != null && !AutoAttackEnemy.BeInvincible && CameraMgr.self.IsInCameraView(AutoAttackEnemy.myTF.position))
        {
            AutoAttackV3.y = AutoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
            // The absolute z keeps the aim pointing forward locally. For example, a target 3 units
            // above and 4 units ahead gives (0, 3, 4), a pitch of about 37°.
            AutoAttackV3.z = Mathf.Abs(AutoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
            GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(AutoAttackV3), 10f *Tool.deltaTime);
        }
        else
        {
            GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10f * Tool.deltaTime);
        }
    }
    /// <summary>
    /// An enemy exactly level with the body centre on z counts as in front whichever way the player
    /// faces.
    /// </summary>
    bool CheckMonsterIsFront(Biont biont)
    {
        if (isLookRight)
        {
            if (biont.myTF.position.z >= bodyCenterV3.z)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (biont.myTF.position.z <= bodyCenterV3.z)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false when the skill is refused. From SpecialAttack or HardHurt it is allowed only
    /// during the Teach_Tank1_Skill tutorial. A true result means the slot's audio was played.
    /// </summary>
    public bool SetControlSkill(int i)
    {
        if (UiMgr.self.IsPlayerInSkill || IsDisControl||curStateType == StateEnum.Skill || curStateType == StateEnum.Dead || Data.self.isGameWin|| Data.self.isGameOver)
        {
            return false;
        }
        if ( curStateType == StateEnum.SpecialAttack || curStateType==StateEnum.HardHurt)
        {
            if (PanelTeach.bePanelActive())
            {
                if (PanelTeach.self.teachEnum != TeachEnum.Teach_Tank1_Skill)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (IsHaveSkillAnima)
        {
            SetState(StateEnum.SkillPre);
        }
        else
        {
            MySkill[i].SkillTF.gameObject.SetActive(true);
        }
        Data.self.SetPlayEffectAC(Data.self.PlayerPropertys[id].SkillPropertys[i].SkillAudioClip);
        return true;
    }
    /// <summary>
    /// Tweens MyTFBody's local pose: up to the skill pose in 0.1 s, or back to zero in 0.05 s,
    /// after which every tween on the body is killed.
    /// </summary>
    void SetShowSkillMove(bool IsUp)
    {
        float moveDis = 0;
        if (IsUp)
        {
            if (!isGoldJiJia)
            {
                if (isLookRight)
                {
                    // Facing right, the body is moved by its distance to the camera's left edge
                    // plus one width. For example, edge 30, position 20 and width 2 give 12,
                    // raised to 20% of the camera's height range.
                    moveDis = (CameraMgr.self.AreaLeftPos[1] - myTF.position.z) + myTFWidth;
                }
                else
                {
                    Vector3 curTFPos = myTF.position;
                    moveDis = curTFPos.z - CameraMgr.self.getCornersPos()[1].z + myTFWidth;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * 0.2f, moveDis);

                // For id 4 the previous skillGoalRotateV3 is kept rather than copying the body's
                // current rotation.
                if (id != 4)
                {
                    skillGoalRotateV3 = MyTFBody.eulerAngles;
                }
                
            }
            else
            {
                if (isLookRight)
                {
                    // Centres the body in the camera's z range. For example, a range of 40 with
                    // the player 15 past the left edge gives 20 - 15 = 5.
                    moveDis =0.5f* CameraMgr.self.TheCameraZArea-((myTF.position.z - CameraMgr.self.AreaLeftPos[1]));
                }
                else
                {
                    moveDis = (myTF.position.z - CameraMgr.self.AreaLeftPos[1])- 0.5f* CameraMgr.self.TheCameraZArea;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * skillHigh, moveDis);
                if (isLookRight)
                {
                    skillGoalRotateV3 = new Vector3(30, 90, 0);
                }
                else
                {
                    skillGoalRotateV3 = new Vector3(30, -90, 0);
                }
            }
            MyTFBody.DOLocalMove(skillGoalPosV3, 0.1f);
            MyTFBody.DOLocalRotate(skillGoalRotateV3, 0.1f);
        }
        else
        {
            MyTFBody.DOLocalMove(Vector3.zero, 0.05f);
            MyTFBody.DOLocalRotate(Vector3.zero, 0.05f).OnComplete(() => { MyTFBody.DOKill(); });
        }
    }


    public void SetAddCoin(int num)
    {
        // Picked-up coins: the level's tally and the saved coins (the settle reward is apart).
        ChapterMgr.self.TempAchiveGoldNum += num;
        Data.self.saveCoin += num;
    }
    /// <summary>
    /// Adds one combo step while below MaxAngry and clamps on the next call. For example, with a
    /// max of 100 and a step of 30, the values go 30, 60, 90, 120, then 100.
    /// </summary>
    public void SetAddAngle()
    {
        if (curAngry < (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            curAngry += (int)Data.self.PlayerPropertys[id].AngleAddWithCombo;
        }
        else
        {
            curAngry = (int)Data.self.PlayerPropertys[id].MaxAngry;
        }
    }
    /// <summary>
    /// Heals by a fraction of maxHp, capped at the maximum. For example, curHp 200, maxHp 1000 and
    /// 0.25 give 450.
    /// </summary>
    public void SetRecoverHp(float multiple)
    {
        curHp = (int)(curHp + maxHp * multiple);
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
    }
    public void SetRecoverHp(int num)
    {
        curHp +=num;
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
    }
    /// <summary>
    /// Ignores the hit during skill states, the entry slide, trial use, an active shield, the card
    /// shield, the boss camera, the win animation, a win, or when already dead or given zero
    /// damage. Reactions run only if the player survives the hit; otherwise death begins.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        if (curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillEnd || curStateType == StateEnum.Skill|| curHp <= 0 || attack <= 0 || Data.self.isGameWin||isShowTank || isInSkill||IsShiYong|| curShieldBuffTime > 0||Data.self.beUseCardShield|| Data.self.BeBossComeCamera || GamePanel.self.beGameWinAni)
        {
            return;
        }
        curHp -= attack;
        if (curHp > 0)
        {
            switch (hurtType)
            {
                case HurtType.Stun: SetDebuff(HurtType.Stun, debuffTm); break;
                case HurtType.Forzen: SetDebuff(HurtType.Forzen, debuffTm); break;
                case HurtType.SpecialHurt: SetDebuff(HurtType.SpecialHurt, 0); break;
                case HurtType.HardHurt: SetDebuff(HurtType.HardHurt, 0); break;
                // Plain damage only shows the red body objects.
                case HurtType.Red:
                    {
                        for (int i = 0; i < redBody.Length; i++)
                        {
                            redBody[i].gameObject.SetActive(true);
                        }
                        break;
                    }
                case HurtType.Immobilize: SetDebuff(HurtType.Immobilize, debuffTm); break;
            }
        }
        else
        {
            SetDead();
        }
    }
    /// <summary>
    /// Marks the player dead, hides the normal attack and spawns the death effect; the body is
    /// hidden 0.1 s later. curStateType is not changed.
    /// </summary>
    void SetDead()
    {
        isDead = true;
        if (NormalAttackTF.gameObject.activeSelf)
        {
            NormalAttackTF.gameObject.SetActive(false);
        }
        isWaitDead = true;
        Data.self.objectPool.SetSpawn(DeadEffect, myTF.position, Quaternion.identity, null, true);
        StartCoroutine(SetDeadState());
    }
    /// <summary>
    /// After 0.1 s the body is hidden, the relive panel opens and a random death sound plays.
    /// </summary>
    IEnumerator SetDeadState()
    {
        yield return new WaitForSeconds(0.1f);
        MyTFBody.gameObject.SetActive(false);
        PanelGameRelive.OpenPanel();
        Data.self.SetPlayEffectAC(DeadAudio[Random.Range(0, DeadAudio.Length)]);
    }

    public void SetWinState()
    {
        StartCoroutine(StartWinState());
    }
    /// <summary>
    /// Waits, checking every 0.1 s with one reused wait object, until the Skill state has ended,
    /// then disables control and requests Move.
    /// </summary>
    IEnumerator StartWinState()
    {
        var tempWFS = new WaitForSeconds(0.1f);
        while (curStateType == StateEnum.Skill)
        {
            yield return tempWFS;
        }
        IsDisControl = true;
        SetState(StateEnum.Move);
    }
    /// <summary>
    /// Shows the body again and re-runs SetInit, which reloads HP from saved data, then grants a
    /// 5-second shield and counts the revive.
    /// </summary>
    public void SetRevive()
    {
        ReviveEffectTF.gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(reviveAC[Random.Range(0, reviveAC.Length)]);
        MyTFBody.gameObject.SetActive(true);
        SetInit();
        SetShieldBuff(5);
        Data.self.curReviveNum++;
    }
    public void SetShieldBuff(float shieldBuffTime)
    {
        curShieldBuffTime = shieldBuffTime;
        shieldBuffEffectTF.gameObject.SetActive(true);
    }
    /// <summary>
    /// Stun stores its duration before requesting the state. SpecialHurt and HardHurt first remove
    /// the stun effect and the control lock, so the hurt state replaces a running stun.
    /// </summary>
    void SetDebuff(HurtType hurtType, float DebuffTm)
    {
        switch (hurtType)
        {
            case HurtType.Stun:
                {
                    debuffTm = DebuffTm;
                    SetState(StateEnum.Stun);

                    break;
                }
            case HurtType.Forzen:
                {
                    break;
                }
            case HurtType.SpecialHurt:
                {
                    if (curStunTime > 0)//如果眩晕
                    {
                        if (curStateType == StateEnum.Stun)
                        {
                                stunEffectTF.gameObject.SetActive(false);
                                IsDisControl = false;
                        }
                    }
                    SetState(StateEnum.SpecialHurt);
                    break;
                }
            case HurtType.HardHurt:
                {
                    if (curStunTime > 0)//如果眩晕
                    {
                        if (curStateType == StateEnum.Stun)
                        {
                            stunEffectTF.gameObject.SetActive(false);
                            IsDisControl = false;
                        }
                    }
                    HardHurtEffectTF.gameObject.SetActive(true);
                    SetState(StateEnum.HardHurt);
                    break;
                }
        }
    }
    void OnDisable()
    {
        if (MyHPTF)
        {
            MyHPTF.SetActive(false);
        }
    }
    void SetShowSkillEffect(bool isShow, int i)
    {
    }

    /// <summary>
    /// In endless mode the task animation starts directly. Otherwise the chapter index chooses a
    /// tutorial panel or the try-use panel for role 5. If the move tutorial does not open, the task
    /// animation starts instead.
    /// </summary>
    void SetTeach()
    {
        if (Data.self.endlessMode)
        {

            if (GamePanel.self)
            {
                GamePanel.self.setStartTaskAni();
            }
        }
        else
        {
            switch (Data.self.selectChapterI)
            {
                case 0:
                    {
                        if (!PanelTeach.OpenPanel(TeachEnum.Teach_Move, GamePanel.self.joystick.transform,Data.self.selectChapterI))
                        {
                            GamePanel.self.setStartTaskAni();
                        }
                        break;
                    }
                case 4:
                    {
                        GamePanel.self.setStartTaskAni();
                        break;
                    }
                case 2:
                    {
                        if (Data.self._savePlayers[5].level == 0)
                        {
                            PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5, false, false);
                        }
                        else
                        {
                            GamePanel.self.setStartTaskAni();
                        }
                        break;
                    }
                default:
                    {
                        GamePanel.self.setStartTaskAni();
                        break;
                    }
            }
        }
        
    }

    /// <summary>
    /// Captures y on the first call after isSetFrozen is cleared, then pins the root to it on every
    /// call.
    /// </summary>
    void FrozenPlayerPos()
    {
        if (!isSetFrozen)
        {
            PlayerPosY = myTF.position.y;
            isSetFrozen = true;
        }
        Tool.SetPositionY(myTF, PlayerPosY);
    }
    
    /// <summary>
    /// For player index 5, the trial sound plays and then two more sounds follow through nested
    /// delayed callbacks, the last one with a camera shake; index 4 plays a single line.
    /// </summary>
    public void SetTryAudioClip()
    {
        if (Data.self.curPlayerI == 5)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Try);
            Tool.SetCoroutine(this, () => {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Hand);
                Tool.SetCoroutine(this, () => {
                    SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Tank6DuoJiao);
                    CameraMgr.self.shakeScreen(ShakeType.shakeType1);
                }, 1.1f, false);
            }, 1.4f, false);
        }
        else if(Data.self.curPlayerI == 4)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Role1_5);
        }
    }

    /// <summary>
    /// Records the current z as the starting point for GetPlayerMoveDis.
    /// </summary>
    public void StartEndlessModePosCalculation() {
        EndLessModeMgr.Instance.playerPosZ = transform.position.z;
    }

    /// <summary>
    /// Signed z distance from the recorded start; for example, a start at 100 and a current z of
    /// 130 give 30.
    /// </summary>
    public float GetPlayerMoveDis() {
        return transform.position.z - EndLessModeMgr.Instance.playerPosZ;
    }

    [System.Serializable]
    public class TSkill
    {
        /// <summary>
        /// Object activated to run this skill slot.
        /// </summary>
        public Transform SkillTF;
    }

    [System.Serializable]
    public class SpecialAttack
    {
        public Transform SpecialAttackTF;
        [Range(0, 1)]
        public float SpecialAttackAnima;
    }
}
