/*
 * Runs a walking boss that roars on arrival, then advances under its own camera while invincible
 * until it is close enough to the player. After that it repeats a fixed cycle: Skill a set number
 * of times, one CallMonster, then NormalAttack a set number of times. Update refreshes the body
 * centre, advances the animator-driven states, schedules attacks and ticks the footstep timer.
 * Each attack pauses scheduling until its clip ends. Death switches to the Dead clip, and only
 * after it finishes does the effect coroutine run and unregister the boss.
 */
using UnityEngine;
using System.Collections;
using KV;
using System;
using DG.Tweening;

/// <summary>
/// Boss whose attacks and summons are child objects switched on as their animator clips start.
/// </summary>
public class Boss1 : Enemy
{
    /// <summary>
    /// The enum's ordinal is written to the animator's StateI parameter, so the order of entries
    /// must match the animator's conditions (Idle 0, Dead 1, Move 2 and so on).
    /// </summary>
    public enum StateEnum
    {
        Idle,
        Dead,
        Move,
        NormalAttack,
        CallMonster,
        Skill,
        Roar,
        sprint
    }

    /// <summary>
    /// Refreshed to the player's transform on enable. The Move state measures its z gap to this
    /// transform.
    /// </summary>
    [NonSerialized]
     public Transform targetTF;
    /// <summary>
    /// Boss摄像机
    /// </summary>
    public Transform BossCamera;
    /// <summary>
    /// 技能节点
    /// </summary>
    public Transform SkillTF;
    /// <summary>
    /// 召唤小怪节点
    /// </summary>
    public Transform CallMonsterTF;
    /// <summary>
    /// 普通攻击节点
    /// </summary>
    public Transform NormalAttackTF;
    /// <summary>
    /// boss一开始朝天吼叫节点
    /// </summary>
    public Transform RoarEffectTF;
    /// <summary>
    /// Boss视野边界
    /// </summary>
    [Range(0,1)]
    public float bossEndPosOfView;/// <summary>
    /// Boss攻击范围距离
    /// </summary>
    public float AttackDistance;
    /// <summary>
    /// Boss循环攻击间隔时间
    /// </summary>
    public float LoopAttackIntervalTm;
    /// <summary>
    /// Boss放完技能后召唤小怪间隔时间
    /// </summary>
    public float SkillAndCallMonsterInterval;
    /// <summary>
    /// Boss召唤小怪后普通攻击间隔时间
    /// </summary>
    public float CallMonsterAndNormalAttackInterval;
    /// <summary>
    /// Boss召唤小怪后普通攻击攻击次数
    /// </summary>
    public int NormalAttackNums;
    /// <summary>
    /// Boss两次普通攻击间隔时间
    /// </summary>
    public float NormalAttackInterval;
    /// <summary>
    /// Boss放技能次数
    /// </summary>
    public int SkillAttackNums;
    /// <summary>
    /// Boss两次放技能间隔时间
    /// </summary>
    public float SkillAttackInterval;
    /// <summary>
    /// 设置Boss攻击间隔时间
    /// </summary>
    float attackIntervalTm;
    /// <summary>
    /// 当前关卡下boss血量
    /// </summary>
    int CurChapterBossHpOfOne;
    /// <summary>
    /// 当前攻击模式
    /// </summary>
    int curAttackMode;

    /// <summary>
    /// Boss吼叫声
    /// </summary>
    public AudioClip RoarAudioClip;
    /// <summary>
    /// Boss走路声
    /// </summary>
    public AudioClip WalkAudioClip;
    /// <summary>
    /// 当前Boss类型
    /// </summary>
    public BossType bossType;
    /// <summary>
    /// 是否正在播放Boss移动音效
    /// </summary>
    bool isPlaying;
    /// <summary>
    /// 播放Boss移动音效时间
    /// </summary>
    float moveAudioLength;
    /// <summary>
    /// 是否已开始死亡特效
    /// </summary>
    bool isDeadEffectStarted;

    //普通攻击次数
    int NormalAttaclNum;
    //无敌模式
    bool IsInvincible;
    //是否能进行普通攻击
    bool CanNormalAttack;
    //是否召唤怪物
    bool IsCallMonster;
    //是否发射攻击
    bool isAttackFire;
    /// <summary>
    /// 开始攻击
    /// </summary>
    bool IsStartAttack;
    /// <summary>
    /// 产生吼叫特效
    /// </summary>
    bool ShowRoarEffect;
    /// <summary>
    /// 腔哥1形机体动画
    /// </summary>
    public Animator ThisAnimator;
    /// <summary>
    /// 当前状态
    /// </summary>
    public StateEnum curStateEnum;
    /// <summary>
    /// Floating damage numbers are shifted randomly within these ranges around the body centre.
    /// </summary>
    public float HurtNumY = 2f;//弹出数值相对怪物Y值
    public float HurtNumZ = 2f;//弹出数值相对怪物Z值

    /// <summary>
    /// Radius and centre are scaled by the x scale only, as in the other bosses.
    /// </summary>
    void Awake()
    {
        myTF = transform;
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        //计算身体碰撞直径
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
        //计算碰撞体的坐标
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        //自定义宽度
        myTFWidth = 7;
    }
    void Start()
    {


    }
    /// <summary>
    /// Raises curAttackBossNum, which StartDead lowers again, and turns on the boss camera for the
    /// approach.
    /// </summary>
    void OnEnable()
    {
        isDead = false;
        targetTF = Player.self.myTF;
        anispeed = ThisAnimator.speed;
        Data.self.curAttackBossNum++;//增加正在战斗中的小boss总数
        Data.self.curGroundEnemyBionts.Add(this);
        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
        
        // Takes the HP bar unit from the first config matching bossType. Without a match it keeps
        // its previous value.
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        setInit();
    }

    /// <summary>
    /// Starts the fight invincible with scheduling paused, and enters Roar. The player, followers
    /// and buttons stay locked until the Move state reaches its stop distance.
    /// </summary>
    void setInit()
    {
        maxHp = baseblood + bloodadd * Data.self.GetChapterLv();
        curHp = maxHp;
        myTF.eulerAngles = new Vector3(0, 180, 0);
        IsInvincible=true;
        CanNormalAttack = false;
        IsStartAttack = false;
        curStateEnum = StateEnum.Idle;
        SetState(StateEnum.Roar);
        //进入战斗前，锁屏锁控制
        ChapterMgr.self.CurLockBoss = this;
        Player.self.IsDisControl = true;
        if (FollowT.self)
        {
            FollowT.self.setisstandby(true);
        }
        if (FollowC.self)
        {
            FollowC.self.setisstandby(true);
        }
        Data.self.beBtnDisable = true;
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Pig);
        }

    }
    void SetState(StateEnum stateEnum)
    {
        SetAnimParam(stateEnum);
    }
    private static string stateI_Str = "StateI";//动画参数
    /// <summary>
    /// Roar and CallMonster arm the roar effect. Skill, CallMonster and NormalAttack clear
    /// IsStartAttack so SetBossAttack waits for the clip to end, and set isAttackFire so
    /// SetCheckAnimState activates the attack object once.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case  StateEnum.Roar:
                ShowRoarEffect = true;
                break;
            case StateEnum.Skill:
                IsStartAttack = false;
                isAttackFire = true;
                break;
            case StateEnum.CallMonster:
                ShowRoarEffect = true;
                IsStartAttack = false;
                isAttackFire = true;
                break;
            case StateEnum.NormalAttack:
                IsStartAttack = false;
                isAttackFire = true;
                break;
        }
        ThisAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateEnum = stateEnum;

    }
    void SetCheckAnimState()
    {
        curAnimatorStateInfo = ThisAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateEnum)
        {
            // At 40% of the roar clip the roar effect and sound are shown once. Only after that
            // does the end-of-clip check run and start the walk.
            case StateEnum.Roar:
                if (curAnimatorStateInfo.IsName("Roar"))
                {
                    if (ShowRoarEffect)
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 0.4)
                        {
                            RoarEffectTF.gameObject.SetActive(true);
                            ShowRoarEffect = false;
                            Data.self.SetPlayEffectAC(RoarAudioClip);
                        }

                    }
                    else
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            SetState(StateEnum.Move);
                        }

                    }


                }
                break;
            // Walks along local forward. With a Y rotation of 180 set in setInit, this is world
            // minus z, closing the gap to the player. It stops once the gap is at most
            // bossEndPosOfView times TheCameraZArea; for example, 0.6 and 30 stop it 18 units
            // ahead.
            case StateEnum.Move:
                if (curAnimatorStateInfo.IsName("Move"))
                {
                    Vector3 mypos = myTF.position;
                    if ((mypos.z - targetTF.position.z) <= bossEndPosOfView * CameraMgr.self.TheCameraZArea)
                    {
                         // On arrival, invincibility ends, the attack cycle starts, the boss
                         // camera turns off, and control returns to the player and followers.
                         // bePlayerShieldStartTime is set, and the arena door closes at the boss
                         // position plus 8.
                         SetState(StateEnum.Idle);
                        IsInvincible = false;
                        IsStartAttack = true;
                        BossCamera.gameObject.SetActive(false);
                        Data.self.BeBossComeCamera = false;
                        Player.self.IsDisControl = false;
                        if (FollowT.self)
                        {
                            FollowT.self.setisstandby(false);
                        }
                        if (FollowC.self)
                        {
                            FollowC.self.setisstandby(false);
                        }
                        Data.self.beBtnDisable = false;
                        Data.self.bePlayerShieldStartTime = true;
                      
                        CameraMgr.self.SetDoor(false, myTF.position + new Vector3(0, 0, 8) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), myTF.position + new Vector3(0, 0, 8));
                    }
                    else
                    {
                        // A footstep sound is requested every frame, but playMoveAudio lets one
                        // through only every 0.8 seconds.
                        myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
                        playMoveAudio();
                    }
                   
                }
                break;
            // The skill object turns on at the first frame of the clip. When the clip ends,
            // IsStartAttack returns control to the scheduler.
            case StateEnum.Skill:
                if (curAnimatorStateInfo.IsName("Skill"))
                {
                    if (isAttackFire)
                    {
                        SkillTF.gameObject.SetActive(true);
                        isAttackFire = false;
                    }
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        IsStartAttack = true;
                        SetState(StateEnum.Idle);
                    }

                }
                break;
            // The summon object turns on at once, and the roar effect appears at 40% of the clip.
            // The end-of-clip check waits until the roar has been shown.
            case StateEnum.CallMonster:
                if (curAnimatorStateInfo.IsName("CallMonster"))
                {
                    if (isAttackFire)
                    {
                        isAttackFire = false;
                        CallMonsterTF.gameObject.SetActive(true);
                    }
                    if (ShowRoarEffect)
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 0.4)
                        {
                            RoarEffectTF.gameObject.SetActive(true);
                            ShowRoarEffect = false;
                            Data.self.SetPlayEffectAC(RoarAudioClip);
                        }

                    }
                    else
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            IsStartAttack = true;
                            SetState(StateEnum.Idle);
                        }

                    }

                }
                break;
            case StateEnum.NormalAttack:
                if (curAnimatorStateInfo.IsName("NormalAttack"))
                {
                    if (isAttackFire)
                    {
                        NormalAttackTF.gameObject.SetActive(true);
                        isAttackFire = false;
                    }
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        IsStartAttack = true;
                        SetState(StateEnum.Idle);
                    }

                }
                break;
            // The death coroutine and sound start once, after the Dead clip completes.
            // isDeadEffectStarted stops them from restarting on later frames.
            case StateEnum.Dead:
                if (curAnimatorStateInfo.IsName("Dead"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1 && !isDeadEffectStarted)
                    {
                        isDeadEffectStarted = true;
                        StartCoroutine(StartDead());
                        if (DeadAudioClip != null)
                        {
                            Data.self.SetPlayEffectAC(DeadAudioClip);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs only while IsStartAttack is true, so each wait is measured from the end of the previous
    /// attack clip. With SkillAttackNums 2 and NormalAttackNums 3 the order is: Skill (wait
    /// SkillAttackInterval), Skill (wait SkillAndCallMonsterInterval), CallMonster (wait
    /// CallMonsterAndNormalAttackInterval), NormalAttack twice (NormalAttackInterval each), a third
    /// NormalAttack (wait LoopAttackIntervalTm), then repeat.
    /// </summary>
    void SetBossAttack()
    {
        if (isDead||!IsStartAttack)
        {
            return;
        }
        if (attackIntervalTm <= 0)
        {
            //执行攻击
            if (!CanNormalAttack)
            {
                SetState(StateEnum.Skill);
                // NormalAttaclNum counts both skill and normal firings. It is reset each time the
                // phase switches.
                NormalAttaclNum += 1;
                if (NormalAttaclNum >= SkillAttackNums)
                {
                    CanNormalAttack = true;
                    attackIntervalTm = SkillAndCallMonsterInterval;
                    NormalAttaclNum = 0;
                }
                else
                {
                    attackIntervalTm = SkillAttackInterval;
                }
            }
            else
            {
                if (IsCallMonster)
                {
                    SetState(StateEnum.NormalAttack);
                    NormalAttaclNum += 1;
                    if (NormalAttaclNum >= NormalAttackNums)
                    {
                        CanNormalAttack = false;
                        IsCallMonster = false;
                        attackIntervalTm = LoopAttackIntervalTm;
                        NormalAttaclNum = 0;
                    }
                    else
                    {
                        attackIntervalTm = NormalAttackInterval;
                    }
                }
                else
                {
                    SetState(StateEnum.CallMonster);
                    IsCallMonster = true;
                    attackIntervalTm = CallMonsterAndNormalAttackInterval;
                }
            }
        }
        else
        {
            attackIntervalTm -= Tool.deltaTime;
           
        }


    }
    /// <summary>
    /// Only the footstep timer needs per-frame ticking here.
    /// </summary>
    void SetCheckData()
    {
        checkMoveAudio();
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType, float debuffTm, HurtEffectType hurtEffectType)
    {
        // Hits are ignored while invincible, that is until the walk-in ends, once HP is zero, and
        // for non-positive damage.
        if (curHp <= 0 || attack <= 0|| IsInvincible)
        {
            return;
        }
        curHp -= attack;
        // Hits of 9999 or more reduce HP but show no floating number.
        if (attack < 9999)
        {
            Vector3 HurtNumPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y+UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z+ UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));

            if (isCrit)
                Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, HurtNumPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            else
                Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, HurtNumPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
        }
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Pig);
        }

        if (curHp <= 0)
        {
            setDead();

        }


    }
    /// <summary>
    /// Repeated calls return early. It hides the attack objects and enters the Dead state; the
    /// effects wait for SetCheckAnimState to see the Dead clip finish. Any fog or sky weather is
    /// restored over one second.
    /// </summary>
    protected override void  setDead()//设置死亡
    {
        if (isDead)
            return;
        isDead = true;//设置死亡
        isDeadEffectStarted = false;
        setNonAttack();
        SetState(StateEnum.Dead);
        //关闭迷雾
        if (WeatherMgr.Instance.isFog)
        {
            WeatherMgr.Instance.BackFog(0, 1f);
        }
        if (WeatherMgr.Instance.isSky)
        {
            WeatherMgr.Instance.BackSky(1f);
        }
    }
    /// <summary>
    /// Plays each _Dead entry in order, at its own point or the body centre, with optional sound
    /// and camera shake, waiting EffectCD between entries. Afterwards it unregisters the boss and
    /// clears the screen lock.
    /// </summary>
    IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity);
            if (_Dead[i].effectAC != null)
            {
                Data.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
        ChapterMgr.self.CurLockBoss = null;
        // Deactivating the object triggers OnDisable, which hides the attack objects.
        gameObject.SetActive(false);
        Data.self.endLessAttackEnemy++;

    }

    /// <summary>
    /// Switches off the three attack objects. It is used on death and on disable so a pooled boss
    /// does not come back with effects running.
    /// </summary>
    void setNonAttack()
    {
        NormalAttackTF.gameObject.SetActive(false);
        SkillTF.gameObject.SetActive(false);
        CallMonsterTF.gameObject.SetActive(false);
    }
    void Update()
    {
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckAnimState();
        SetBossAttack();
        SetCheckData();
    }
    void OnDisable()
    {
        setNonAttack();
    }
    /// <summary>
    /// Throttles footsteps. A clip starts only when none is marked as playing, then isPlaying stays
    /// set for 0.8 seconds, roughly 48 frames at 60 frames per second.
    /// </summary>
    void playMoveAudio()
    {
        if (isPlaying)
            return;
        SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
        isPlaying = true;
        moveAudioLength = 0.8f;
    }
    /// <summary>
    /// Counts down the footstep window. Once it reaches zero, the next Move frame may start another
    /// step sound.
    /// </summary>
    void checkMoveAudio()
    {
        if (isPlaying)
        {
            if (moveAudioLength <= 0)
            {
                isPlaying = false;
                moveAudioLength = 0;
            }
            else
            {
                moveAudioLength -= Tool.deltaTime;
            }

        }
    }
}
