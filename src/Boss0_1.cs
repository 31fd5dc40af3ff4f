/*
 * Runs a stationary boss fight that Update drives once per frame. Each frame it refreshes the body
 * centre, reacts to the animator (ShowRobot intro, Idle, Attack), counts down to and fires the
 * next step of the BossLoopAttack cycle, then ticks timers and tutorial prompts. OnEnable
 * registers the boss, finds its per-chapter HP bar unit and calls setInit, which locks the camera,
 * puts followers on standby and disables buttons until the intro clip ends. Hits are ignored until
 * then; at zero HP a one-second delay leads to setDead, whose coroutine plays the death effects
 * and unregisters the boss.
 */
using KV;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
/// Boss whose attacks are child objects switched on and off in step with animator states rather
/// than spawned projectiles.
/// </summary>
public class Boss0_1 : Enemy
{
    /// <summary>
    /// Boss类型
    /// </summary>
    public BossType bossType;
    /// <summary>
    /// Boss循环攻击类型以及间隔时间
    /// </summary>
    [System.Serializable]
    public class attNumAndTime
    {
        /// <summary>
        /// 技能是否是持续技能
        /// </summary>
        public bool isContinueAttack;
        /// <summary>
        /// 如果不是持续技能，需要发射几次
        /// </summary>
        [VisibilityWithBool("isContinueAttack", false)]
        public int attackNum;
        /// <summary>
        /// 如果是持续技能，需要发射几秒
        /// </summary>
        [VisibilityWithBool("isContinueAttack", true)]
        public float attackContinueTm;
        /// <summary>
        /// 如果不是持续技能，两次攻击的间隔
        /// </summary>
        [VisibilityWithBool("isContinueAttack", false)]
        public float attackIntervalTime;
    }
    /// <summary>
    /// One step of the attack loop. Its index in BossLoopAttack is also the AttackI animator value,
    /// the BossAttackTFs slot and the "Attack"+index state name, so all of these must be kept in
    /// the same order.
    /// </summary>
    [System.Serializable]
    public class attackType
    {
        /// <summary>
        /// Boss循环攻击类型1
        /// </summary>
        public attNumAndTime attackNumAndTm;
        /// <summary>
        /// 两个技能之间的间隔时间技能
        /// </summary>
        public float attackTypeIntervalTm;
        /// <summary>
        /// 每个攻击预警显示挂点
        /// </summary>
        public Transform[] LightSign;
    }
    /// <summary>
    /// 攻击循环类型
    /// </summary>
    public attackType[] BossLoopAttack;
    /// <summary>
    /// 攻击的发射部位
    /// </summary>
    public Transform[] BossAttackTFs;
    /// <summary>
    /// 红色配置
    /// </summary>
    public Transform[] RedBodyTF;
    /// <summary>
    /// 部位怪本体
    /// </summary>
    public Transform MyBodyTF;

    /// <summary>
    /// 大导弹节点
    /// </summary>
    public Transform BigDaoDanTF;

    /// <summary>
    /// Refilled with the player's transform on every enable; NonSerialized keeps it out of the
    /// inspector and saved data.
    /// </summary>
    [NonSerialized]
    public Transform targetTF;
    /// <summary>
    /// 设置Boss攻击间隔时间
    /// </summary>
    public float LoopAttackIntervalTm;
    /// <summary>
    /// 设置Boss攻击预警，恶心什么时间后开始
    /// </summary>
    public float LoopAttackPreTm;
    /// <summary>
    /// 设置Boss攻击间隔时间
    /// </summary>
    float attackIntervalTm;
    /// <summary>
    /// 设置Boss攻击持续时间
    /// </summary>
    float attackContinueTm;
    /// <summary>
    /// 能否攻击
    /// </summary>
    bool CanAttack;
    /// <summary>
    /// 是否发射攻击
    /// </summary>
    bool isAttackFire;
    /// <summary>
    /// 能否被攻击
    /// </summary>
    bool isCanBeAttack;

    /// <summary>
    /// Depth and height used with CameraMgr.SetCameraMove when setInit locks the screen for the
    /// intro.
    /// </summary>
    public float CameraSetDeepth;

    public float CameraSetWide;

    public float CameraSetHeigh;
    /// <summary>
    /// 攻击模式
    /// </summary>
    int curAttackI;
    /// <summary>
    /// 攻击模式
    /// </summary>
    int curAttackMode;
    /// <summary>
    /// 攻击次数
    /// </summary>
    int curAttackNum;
    /// <summary>
    /// 当前关卡下boss血量
    /// </summary>
    int CurChapterBossHpOfOne;
    /// <summary>
    /// 出生声效
    /// </summary>
    public AudioClip BornAudio;
    /// <summary>
    /// 导弹警示声效
    /// </summary>
    public AudioClip BigDaoDanTip;
    /// <summary>
    /// 显示战士
    /// </summary>
    public AudioClip ShowRobotReday;
    /// <summary>
    /// boss腔哥声效
    /// </summary>
    public AudioClip[] QianggeFaile;
    /// <summary>
    /// 腔哥机体动画
    /// </summary>
    public Animator ThisAnimator;
    /// <summary>
    /// 锵锵强动画
    /// </summary>
    public Animator GuangTouQiangAnimator;
    /// <summary>
    /// 当前状态
    /// </summary>
    public StateEnum curStateEnum;
    /// <summary>
    /// FollowC是否已经死亡
    /// </summary>
    bool isFollowCAlreadDead;
    /// <summary>
    /// 是否使用机器人坦克提示
    /// </summary>
    bool IsUseRobotTank;
    /// <summary>
    /// 是否是教学技能回血
    /// </summary>
    bool IsTeachSkill;
    /// <summary>
    /// Fraction of max HP at which the trial tank panel opens once in chapter 0; with 0.75 and max
    /// HP 2000 it triggers at 1500 HP or less.
    /// </summary>
    [CNName("试用角色", false)]
    public float tryRoleHpPercent = 0.75f;
    /// <summary>
    /// Fraction of max HP at which the skill tutorial opens once in chapter 0, for example 400 of
    /// 2000 HP at 0.2.
    /// </summary>
    [CNName("技能教学", false)]
    public float teachSkillHpPercent = 0.2f;

    /// <summary>
    /// Damage numbers appear at the body centre, shifted by a random amount within plus or minus
    /// HurtNumY vertically and plus or minus HurtNumZ in depth.
    /// </summary>
    public float HurtNumY = 2;//弹出数值相对怪物Y值
    public float HurtNumZ = 2f;//弹出数值相对怪物Z值

    /// <summary>
    /// The integer values are written to the animator's StateI parameter, so they must match the
    /// animator's transition conditions.
    /// </summary>
    public enum StateEnum
    {
        ShowRobot = 0, //展示机器人 
        Idle = 1, //Idle
        Attack = 2, //攻击
    }
    /// <summary>
    /// Radius and centre are both scaled by the x scale alone; for example, radius 2 at scale 3
    /// gives bodyRadius 6.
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

    /// <summary>
    /// Runs on every activation, so all per-fight flags are reset here before setInit. The boss is
    /// added to curGroundEnemyBionts, and StartDead removes it again.
    /// </summary>
    void OnEnable()
    {
        IsUseRobotTank = false;
        IsTeachSkill = false;
        isFollowCAlreadDead = false;
        isDead = false;
        targetTF = Player.self.myTF;
        MyBodyTF.gameObject.SetActive(true);
        Data.self.curGroundEnemyBionts.Add(this);
        // Takes the first HP config whose bossType matches. If none matches, CurChapterBossHpOfOne
        // keeps its previous value, which is zero for a new instance.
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
    void setInit()
    {
        // Max HP grows linearly with chapter level; for example, baseblood 1000, bloodadd 200 and
        // level 3 give 1600.
        maxHp = baseblood + bloodadd * Data.self.GetChapterLv();
        curHp = maxHp;
        CanAttack = false;
        isCanBeAttack = false;
        curAttackI = 0;
        curAttackNum = 0;
        curAttackMode = 0;
        // Faces the boss 180 degrees about Y, toward the player's side.
        myTF.eulerAngles = new Vector3(0, 180, 0);
        Data.self.SetPlayEffectAC(BornAudio);
        curStateEnum = StateEnum.ShowRobot;
        //锁屏
        CameraMgr.self.SetCameraMove(false, CameraSetDeepth, CameraSetHeigh, CameraMgr.self.myTF.position.z - Player.self.myTF.position.z - 13, 0.5f);
      
        // The first attack waits LoopAttackPreTm instead of the full loop interval. CanAttack
        // stays false until the intro finishes, so this countdown does not run yet.
        attackIntervalTm = LoopAttackPreTm;
        ChapterMgr.self.CurLockBoss = this;
        //角色等待
        if (FollowT.self)
        {
            FollowT.self.setisstandby(true);
        }
        if (FollowC.self)
        {
            FollowC.self.setisstandby(true);
        }
        // Buttons stay disabled until SetCheckAnimState sees the ShowRobot clip complete.
        Data.self.beBtnDisable = true;
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_QG);
        }

    }
    void SetState(StateEnum stateEnum)
    {
        SetAnimParam(stateEnum);
    }
    private static string stateI_Str = "StateI";//动画参数
    /// <summary>
    /// Besides setting StateI, handles side effects per state. For Attack, AttackI is written
    /// before StateI so the animator picks the right clip. isAttackFire makes SetCheckAnimState
    /// switch the attack object on once, and clearing CanAttack stops SetBossAttack from scheduling
    /// until the attack ends. Attack 3 hides the big missile model while it runs.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.ShowRobot:
                Data.self.SetPlayEffectAC(BornAudio);
                break;
            case StateEnum.Attack:
                isAttackFire = true;
                CanAttack = false;
                ThisAnimator.SetInteger("AttackI", curAttackI);
                if (curAttackI == 3)
                {
                    BigDaoDanTF.gameObject.SetActive(false);
                }
                break;

        }
        ThisAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateEnum = stateEnum;

    }
    /// <summary>
    /// Polls animator layer 0 each frame. Every branch first checks that the named clip is really
    /// playing, so frames spent in a transition are ignored.
    /// </summary>
    void SetCheckAnimState()
    {
        curAnimatorStateInfo = ThisAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateEnum)
        {
            case StateEnum.Idle:
                break;
            case StateEnum.ShowRobot:
                if (curAnimatorStateInfo.IsName("ShowRobot"))
                {
                    // normalizedTime of 1 or more means the intro clip has played through once.
                    // The fight then starts: damage and attacks are enabled, control returns to
                    // the player and followers, and the arena door closes.
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        SetState(StateEnum.Idle);
                        GuangTouQiangAnimator.Play("Start");
                        CanAttack = true;
                        isCanBeAttack = true;
                        Player.self.IsDisControl = false;
                        if (FollowT.self)
                        {
                            FollowT.self.setisstandby(false);
                        }
                        if (FollowC.self)
                        {
                            FollowC.self.setisstandby(false);
                        }
                        Data.self.SetPlayEffectAC(ShowRobotReday);
                        Data.self.beBtnDisable = false;
                        // Door bounds in z run from the boss position plus 10 minus the camera's z
                        // area, up to the boss position plus 10.
                        CameraMgr.self.SetDoor(false, myTF.position + new Vector3(0, 0, 10) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), myTF.position + new Vector3(0, 0, 10));
                    }

                }
                break;
            case StateEnum.Attack:
                // For example, curAttackI 2 waits for the state named "Attack2".
                if (curAnimatorStateInfo.IsName("Attack" + (curAttackI)))
                {
                    // On the first frame inside the attack clip, the matching attack object is
                    // activated exactly once.
                    if (isAttackFire)
                    {
                        isAttackFire = false;
                        BossAttackTFs[curAttackI].gameObject.SetActive(true);
                    }
                    else
                    {
                        // A continuous attack ends when attackContinueTm, counted down in
                        // SetCheckData, reaches zero. A counted attack ends when its attack object
                        // has gone inactive on its own.
                        if (BossLoopAttack[curAttackI].attackNumAndTm.isContinueAttack)
                        {
                            if (attackContinueTm <= 0)
                            {
                                BossAttackTFs[curAttackI].gameObject.SetActive(false);
                                // Passing Idle through SetAnimParam only writes StateI, because
                                // Idle has no case. Restoring CanAttack lets SetBossAttack count
                                // down to the next attack.
                                SetAnimParam(StateEnum.Idle);
                                CanAttack = true;
                                if (curAttackI == 3)
                                {
                                    BigDaoDanTF.gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            if (!BossAttackTFs[curAttackI].gameObject.activeSelf)
                            {
                                SetAnimParam(StateEnum.Idle);
                                CanAttack = true;
                                if (curAttackI == 3)
                                {
                                    BigDaoDanTF.gameObject.SetActive(true);
                                }
                            }
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Does nothing after death. While CanAttack is false, every warning marker is hidden.
    /// Otherwise it counts attackIntervalTm down, showing the upcoming attack's markers, and at
    /// zero fires curAttackMode and chooses the next mode and wait.
    /// </summary>
    void SetBossAttack()
    {
        if (isDead)
        {
            return;
        }
        if (!CanAttack)
        {
            for (int i = 0; i < BossLoopAttack.Length; i++)
            {
                for (int j = 0; j < BossLoopAttack[i].LightSign.Length; j++)
                {
                    BossLoopAttack[i].LightSign[j].gameObject.SetActive(false);
                }

            }
        }
        else
        {
            if (attackIntervalTm <= 0)
            {
                curAttackI = curAttackMode;
                SetState(StateEnum.Attack);
                // Continuous attacks use one firing per mode. The run time is loaded into
                // attackContinueTm and the cycle advances at once.
                if (BossLoopAttack[curAttackMode].attackNumAndTm.isContinueAttack)
                {
                    attackContinueTm = BossLoopAttack[curAttackMode].attackNumAndTm.attackContinueTm;
                    curAttackMode += 1;
                    curAttackNum = 0;
                    // Past the last mode the cycle wraps to 0 and waits the longer
                    // LoopAttackIntervalTm. Otherwise it waits the next mode's
                    // attackTypeIntervalTm.
                    if (curAttackMode >= BossLoopAttack.Length)
                    {
                        curAttackMode = 0;
                        attackIntervalTm = LoopAttackIntervalTm;
                        GuangTouQiangAnimator.Play("Happy");
                    }
                    else
                    {
                        attackIntervalTm = BossLoopAttack[curAttackMode].attackTypeIntervalTm;
                    }
                }
                else
                {
                    // Counted attacks repeat within a mode. With attackNum 3 and
                    // attackIntervalTime 0.5, the first two firings each wait 0.5 seconds; the
                    // third moves to the next mode and waits its attackTypeIntervalTm. An
                    // attackNum of 0 or 1 advances after one firing.
                    curAttackNum += 1;
                    if (curAttackNum >= BossLoopAttack[curAttackMode].attackNumAndTm.attackNum)
                    {
                        curAttackMode += 1;
                        curAttackNum = 0;
                        if (curAttackMode >= BossLoopAttack.Length)
                        {
                            curAttackMode = 0;
                            attackIntervalTm = LoopAttackIntervalTm;
                            GuangTouQiangAnimator.Play("Happy");
                        }
                        else
                        {
                            attackIntervalTm = BossLoopAttack[curAttackMode].attackTypeIntervalTm;
                        }
                    }
                    else
                    {
                        attackIntervalTm = BossLoopAttack[curAttackMode].attackNumAndTm.attackIntervalTime;
                    }
                }
                // Once FollowC has died, modes 0 and 1 are shifted by 2, so the cycle only uses
                // types 2 and above. For example, finishing type 0 moves to 1, which becomes 3,
                // and a wrap to 0 becomes 2. The Happy animation marks the restart of the cycle.
                if (isFollowCAlreadDead)
                {
                    if (curAttackMode == 0 || curAttackMode == 1)
                    {
                        curAttackMode += 2;
                    }
                    if (curAttackMode == 2)
                    {
                        GuangTouQiangAnimator.Play("Happy");
                    }
                }
                else
                {
                    if (curAttackMode == 0)
                    {
                        GuangTouQiangAnimator.Play("Happy");
                    }
                }

            }
            else
            {
                // During the countdown, the markers for the upcoming mode are turned on. For mode
                // 3, the missile warning sound plays each time a marker goes from inactive to
                // active.
                attackIntervalTm -= Tool.deltaTime;
                for (int j = 0; j < BossLoopAttack[curAttackMode].LightSign.Length; j++)
                {
                    if (!BossLoopAttack[curAttackMode].LightSign[j].gameObject.activeSelf)
                    {
                        BossLoopAttack[curAttackMode].LightSign[j].gameObject.SetActive(true);
                        if (curAttackMode == 3)
                        {
                            Data.self.SetPlayEffectAC(BigDaoDanTip);
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Latches the follower's death so the attack cycle can skip modes 0 and 1. It ticks the
    /// continuous-attack timer and clamps it at zero, so the end check in SetCheckAnimState sees
    /// exactly zero or less.
    /// </summary>
    void SetCheckData()
    {
        //检查角色死亡
        if (FollowC.self)
        {
            if (FollowC.self.isDead)
            {
                if (!isFollowCAlreadDead)
                {
                    isFollowCAlreadDead = true;
                }
            }
        }
       
        if (attackContinueTm <= 0)
        {
            attackContinueTm = 0;
        }
        else
        {
            attackContinueTm -= Tool.deltaTime;
        }

        SetTeach();
    }

    public  override  void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType, float debuffTm, HurtEffectType hurtEffectType)
    {
        // Hits are ignored once HP is already zero, for non-positive damage, and before the intro
        // has finished.
        if (curHp <= 0 || attack <= 0||!isCanBeAttack)
        {
            return;
        }
        curHp -= attack;
        
        // Hits of 9999 or more reduce HP but spawn no floating number.
        if (attack < 9999)
        {
            Vector3 HurtNumPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));

            if (isCrit)
                Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, HurtNumPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            else
                Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, HurtNumPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
        }
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_QG);
        }
        // Plays Angry and delays setDead by one second through Tool.SetCoroutine. Further hits in
        // that second are ignored because curHp is already zero or less.
        if (curHp <= 0)
        {
            GuangTouQiangAnimator.Play("Angry");
            Tool.SetCoroutine(this, delegate ()
            {
                setDead();
            }, 1, false);

        }


    }
    /// <summary>
    /// The isDead guard makes repeated calls harmless. It switches off every attack object, starts
    /// the death sequence, plays one random clip from QianggeFaile and restores any fog or sky
    /// weather over one second.
    /// </summary>
    protected override void  setDead()//设置死亡
    {
        if (isDead)
            return;

        isDead = true;
      

        setNonAttack();
       
        StartCoroutine(StartDead());
        Data.self.SetPlayEffectAC(QianggeFaile[UnityEngine.Random.Range(0,QianggeFaile.Length)]);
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
    /// For each _Dead entry in order, spawns its effect at its own point or at the body centre,
    /// optionally plays a sound and shakes the camera, then waits EffectCD. The body is hidden on
    /// the last entry, before its final wait.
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
            if (i == (_Dead.Length - 1))
            {
                MyBodyTF.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        
        // Only after every effect has finished is the boss removed from the battle lists and the
        // screen lock cleared.
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
        ChapterMgr.self.CurLockBoss = null;
        
        // Deactivating the object triggers OnDisable, which switches off the attack objects again.
        gameObject.SetActive(false);
        Data.self.endLessAttackEnemy++;

    }
    /// <summary>
    /// The body centre is updated first because damage numbers and death effects use it. State
    /// checks run before scheduling, so a CanAttack restored at the end of an attack is seen in the
    /// same frame.
    /// </summary>
    void Update()
    {
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckAnimState();
        SetBossAttack();
        SetCheckData();
    }

   
    /// <summary>
    /// Switches off every attack object. It runs on death and on disable so a pooled boss never
    /// comes back with attacks still active.
    /// </summary>
    void setNonAttack()
    {
        for (int i = 0; i < BossAttackTFs.Length; i++)
        {
            BossAttackTFs[i].gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        setNonAttack();
    }
    /// <summary>
    /// Tutorial prompts run only outside endless mode, when the game panel exists, and in chapter
    /// 0. The HP ratio recomputes max HP from the same formula as setInit. Each prompt opens at
    /// most once per enable, because its flag is reset in OnEnable.
    /// </summary>
    void SetTeach()
    {
        if (Data.self.endlessMode||GamePanel.self==null)
            return;
        if (Data.self.selectChapterI == 0)
        {
            // The trial tank is offered only when the current player index is not 4.
            if (Data.self.curPlayerI != 4 && ((float)curHp / (baseblood + bloodadd * Data.self.GetChapterLv()) <= tryRoleHpPercent) && !IsUseRobotTank)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Tank,4, false, false);
                IsUseRobotTank = true;
            }
            if ((float)curHp / (baseblood + bloodadd * Data.self.GetChapterLv()) <= teachSkillHpPercent && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Tank1_Skill, GamePanel.self.playerSkillBtn[0].transform,Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }
}
