/*
 * Drives a ground boss through a walk-in intro, a looping left and right attack pattern, damage
 * intake and a death that either deactivates it or spawns a larger follow-up boss. OnEnable
 * registers the boss with the shared game data and reads its HP bar setting from the chapter
 * config. It then calls setInit, which plays the start clip while player input, followers and
 * buttons are locked. Each Update recomputes the body center and then runs three steps in order:
 * SetCheckAnimState advances the state by polling the animator, SetBossAttack schedules attacks
 * from BossLoopAttack, and SetCheckData counts down the continuous-attack timer. The state,
 * CanAttack, isAttackFire and the timers are shared between these steps, and each step reads what
 * the others set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss0_0 : Enemy
{
    /// <summary>
    /// Each value is cast to int and written to the animator's "StateI" parameter, so reordering
    /// the values changes the integers the animator receives.
    /// </summary>
    public enum StateEnum
    {
        Idle,
        Move,
        LeftAttack,
        RightAttack,
        ShowRobotPre,
        ShowStart
    }
    /// <summary>
    /// One attack phase is either continuous, lasting attackContinueTm seconds, or counted, made of
    /// attackNum attacks spaced attackIntervalTime apart. attackContinueTm only keeps the
    /// LeftAttack hitbox alive; RightAttack always ends with its clip.
    /// </summary>
    [System.Serializable]
    public class attNumAndTime
    {
        public bool isContinueAttack;
        [KV.VisibilityWithBool("isContinueAttack", false)]
        public int attackNum;
        [KV.VisibilityWithBool("isContinueAttack", true)]
        public float attackContinueTm;
        [KV.VisibilityWithBool("isContinueAttack", false)]
        public float attackIntervalTime;
    }
    /// <summary>
    /// attackTypeIntervalTm is the wait before this entry starts when the loop advances into it.
    /// Entry 0 waits LoopAttackIntervalTm instead, so its own attackTypeIntervalTm is never read.
    /// </summary>
    [System.Serializable]
    public class attackType
    {
        public attNumAndTime attackNumAndTm;
        public float attackTypeIntervalTm;
    }
    /// <summary>
    /// Index 0 plays LeftAttack and every other index plays RightAttack. Once attacks begin, the
    /// array needs at least one entry.
    /// </summary>
    public attackType[] BossLoopAttack;
    /// <summary>
    /// Fraction of the camera's Z area. For example, with TheCameraZArea = 20, the walk-in stops
    /// when the boss is 10 or fewer units ahead of the player on z.
    /// </summary>
    float bossEndPosOfView = 0.5f;
    public BossType bossType;
    public GameObject BigBoss;
    public Transform[] Attacks;
    public Transform RightAttackLight;
    public Transform BossCamera;
    public float showBigBossTm = 1;
    public float RightAttackAnima;
    public Transform[] RedBodyTF;
    public Transform[] BodyTF;
    /// <summary>
    /// Half-ranges of the random y and z offset applied to floating damage numbers around the body
    /// center.
    /// </summary>
    public float HurtNumY = 2, HurtNumZ = 2;
    [System.NonSerialized]
    public new Transform targetTF;
    public float LoopAttackIntervalTm;
    float attackIntervalTm;
    float attackContinueTm;
    bool CanAttack;
    bool isAttackFire;
    bool isCanBeAttack;
    /// <summary>
    /// curAttackMode indexes BossLoopAttack; curAttackNum counts the attacks already made in a
    /// counted entry.
    /// </summary>
    int curAttackMode, curAttackNum, curAttackI;
    /// <summary>
    /// Taken from the first chapter config entry whose bossType matches. If no entry matches, the
    /// previous value (0 at first) is kept.
    /// </summary>
    private int CurChapterBossHpOfOne;
    public AudioClip XiongErSpeak;
    public AudioClip QianggeCome, QianggeAngry, RightAttackAudio;
    public Animator ThisAnimator, GuangTouQiangAnimator;
    public StateEnum curStateEnum;
    /// <summary>
    /// Caches the collider radius and center scaled by localScale.x only, for use by the Enemy base
    /// members.
    /// </summary>
    private new void Awake()
    {
        myTF = transform;
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        myTFWidth = 20;
    }
    /// <summary>
    /// Runs on every activation, including reuse. The HP config lookup has to happen before
    /// setInit, because setInit passes that value to the HP bar.
    /// </summary>
    void OnEnable()
    {
        targetTF = Player.self.myTF;
        Data.self.curAttackBossNum++;
        Data.self.curGroundEnemyBionts.Add(this);

        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
        for (int m = 0; m < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; m++)
        {
            if(ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[m].bossType==bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[m].BossHpOfOne;
                break;
            }
        }
        // Re-shows the body parts that StartDead hid on an earlier death.
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(true);
        }
        setInit();
    }
    void setInit()
    {
        isDead = false;
        // HP scales with chapter level. For example, baseblood 1000 with bloodadd 200 at level 3
        // gives 1000 + 200 * 3 = 1600.
        maxHp = baseblood + bloodadd * Data.self.GetChapterLv();
        curHp = maxHp;
        isCanBeAttack = false;
        CanAttack = false;
        curAttackMode = 0;
        curAttackNum = 0;
        myTF.eulerAngles = new Vector3(0, 180, 0);
        // Resetting to Idle first matters on reuse: after a ShowRobotPre death curStateEnum is
        // still ShowRobotPre, and SetState would otherwise refuse to start the intro.
        curStateEnum = StateEnum.Idle;
        SetState(StateEnum.ShowStart);
        attackIntervalTm = LoopAttackIntervalTm;

        // These locks are released in SetCheckAnimState once the walk-in reaches its stop
        // distance.
        Player.self.IsDisControl = true;
        ChapterMgr.self.CurLockBoss = this;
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
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_QG);
        }
    }
    static string stateI_Str = "StateI";
    /// <summary>
    /// Once ShowRobotPre has been entered, no further state change is accepted, so attack
    /// scheduling cannot interrupt the follow-up boss sequence. Returning to Idle after an attack
    /// calls SetAnimParam directly, which bypasses this guard.
    /// </summary>
    void SetState(StateEnum stateEnum)
    {
        if (curStateEnum == StateEnum.ShowRobotPre)
        {
            return;
        }
        SetAnimParam(stateEnum);
    }
    /// <summary>
    /// Applies each state's side effects, then writes the animator int and records curStateEnum.
    /// The attack states set isAttackFire, so the hitbox is armed once, and clear CanAttack, so
    /// SetBossAttack pauses until the attack ends.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.ShowStart:
                GuangTouQiangAnimator.Play("Start");
                Data.self.SetPlayEffectAC(QianggeCome);
                break;
            case StateEnum.LeftAttack:
                isAttackFire = true;
                CanAttack = false;
                break;
            case StateEnum.RightAttack:
                isAttackFire = true;
                CanAttack = false;
                RightAttackLight.gameObject.SetActive(true);
                break;
            case StateEnum.ShowRobotPre:
                GuangTouQiangAnimator.Play("Angry");
                Data.self.SetPlayEffectAC(QianggeAngry);
                break;
        }
        ThisAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateEnum = stateEnum;
    }
    /// <summary>
    /// Each branch acts only after the animator's current layer-0 state has the matching name. This
    /// means a state whose clip has not yet been entered leaves everything unchanged.
    /// </summary>
    void SetCheckAnimState()
    {
        curAnimatorStateInfo = ThisAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateEnum)
        {
            case StateEnum.Move:
                if (curAnimatorStateInfo.IsName("Move"))
                {
                    Vector3 v3 = myTF.position;
                    // For example, with the player at z = 0 and a camera Z area of 20, the boss
                    // keeps walking until its z is 10 or less.
                    if (v3.z - targetTF.position.z <= bossEndPosOfView * CameraMgr.self.TheCameraZArea)
                    {
                        SetState(StateEnum.Idle);
                        Data.self.SetPlayEffectAC(XiongErSpeak);
                        CanAttack = true;
                        isCanBeAttack = true;
                        Data.self.BeBossComeCamera = false;
                        BossCamera.gameObject.SetActive(false);
                        Player.self.IsDisControl = false;
                        if (FollowT.self)
                        {
                            FollowT.self.setisstandby(false);
                        }
                        if (FollowC.self)
                        {
                            FollowC.self.setisstandby(false);
                        }
                        if (GamePanel.self)
                        {
                            GamePanel.self.SetShowBossStart(false);
                        }
                        Data.self.beBtnDisable = false;
                        Data.self.bePlayerShieldStartTime = true;
                        // Passes two z bounds measured from the boss. With the boss at z = 100 and
                        // a Z area of 20, they are 95 and 115.
                        CameraMgr.self.SetDoor(false, myTF.position + new Vector3(0, 0, 15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea),
                            myTF.position + new Vector3(0, 0, 15));
                    }
                    else
                    {
                        // setInit turned the boss to yaw 180, so local forward is world minus z,
                        // towards the player.
                        myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
                    }
                }
                break;
            case StateEnum.ShowStart:
                if (curAnimatorStateInfo.IsName("Start"))
                {
                    // A normalizedTime of 1 means the clip has played through once.
                    if (curAnimatorStateInfo.normalizedTime>=1)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.LeftAttack:
                if (curAnimatorStateInfo.IsName("LeftAttack"))
                {
                    // The hitbox is enabled on the first frame of the state and stays on until
                    // attackContinueTm reaches 0. Counted entries do not set that timer, so it
                    // usually reads 0 already and the hitbox switches off on the next frame.
                    if (isAttackFire)
                    {
                        isAttackFire = false;
                        Attacks[0].gameObject.SetActive(true);
                    }
                    else if (attackContinueTm <= 0)
                    {
                        Attacks[0].gameObject.SetActive(false);
                        SetAnimParam(StateEnum.Idle);
                        CanAttack = true;
                    }
                }
                break;
            case StateEnum.RightAttack:
                if (curAnimatorStateInfo.IsName("RightAttack"))
                {
                    if (isAttackFire)
                    {
                        // RightAttackAnima is the fraction of the clip at which the hit lands. For
                        // example, 0.4 lands it 40% of the way through, and not at all if the boss
                        // is dead.
                        if (curAnimatorStateInfo.normalizedTime >= RightAttackAnima && !isDead)
                        {
                            isAttackFire = false;
                            Attacks[1].gameObject.SetActive(true);
                            Data.self.SetPlayEffectAC(RightAttackAudio);
                        }
                    }
                    else
                    {
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            Attacks[1].gameObject.SetActive(false);
                            SetAnimParam(StateEnum.Idle);
                            CanAttack = true;
                            RightAttackLight.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case StateEnum.ShowRobotPre:
                if (curAnimatorStateInfo.IsName("ShowRobotPre"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1)
                    {
                        // After the angry clip finishes, showBigBoss hands over to the follow-up
                        // boss.
                        StartCoroutine(showBigBoss());
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Waits showBigBossTm, clears the locked-boss reference, spawns BigBoss at this position
    /// through the pool and deactivates this object, which in turn runs OnDisable.
    /// </summary>
    IEnumerator showBigBoss()
    {
        yield return new WaitForSeconds(showBigBossTm);
        ChapterMgr.self.CurLockBoss = null;
        Data.self.objectPool.SetSpawn(BigBoss, myTF.position, Quaternion.identity,null,true);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// The countdown only runs while CanAttack is true, so each wait is measured from the end of
    /// the previous attack. Example with Loop 5 and entries [counted, 3 attacks, interval 1] and
    /// [continuous 2s, typeInterval 4]: wait 5, then Left, wait 1, Left, wait 1, Left, wait 4, then
    /// Right with a 2s timer, then wrap around and wait 5.
    /// </summary>
    void SetBossAttack()
    {
        if (CanAttack && !isDead)
        {
            if (attackIntervalTm <= 0)
            {
                if (curAttackMode == 0)
                {
                    SetState(StateEnum.LeftAttack);
                }
                else
                {
                    SetState(StateEnum.RightAttack);
                }
                if (curAttackMode == 0)
                {
                    GuangTouQiangAnimator.Play("Happy");
                }
                if (BossLoopAttack[curAttackMode].attackNumAndTm.isContinueAttack)
                {
                    // A continuous entry counts as one attack and advances straight to the next
                    // entry.
                    attackContinueTm = BossLoopAttack[curAttackMode].attackNumAndTm.attackContinueTm;
                    curAttackMode++;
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
                    curAttackNum++;
                    // An attackNum of 0 or 1 advances after a single attack.
                    if (curAttackNum >= BossLoopAttack[curAttackMode].attackNumAndTm.attackNum)
                    {
                        curAttackMode++;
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
            }
            else
            {
                attackIntervalTm -= Tool.deltaTime;
            }
        }
    }
    void SetCheckData()
    {
        if (attackContinueTm <= 0)
        {
            attackContinueTm = 0;
        }
        else
        {
            attackContinueTm -= Tool.deltaTime;
        }
        checkMoveAudio();
    }
    /// <summary>
    /// Hits are ignored during the intro (isCanBeAttack is false until the walk-in ends), once HP
    /// is at or below 0, or when damage is not positive. curHp may go below 0, and damage of 9999
    /// or more shows no floating number.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType, float debuffTm,HurtEffectType hurtEffectType)
    {
        if (curHp <= 0 || attack <= 0 || !isCanBeAttack)
        {
            return;
        }
        curHp -= attack;
        if (attack < 9999)
        {
            Vector3 hurtPoint = new Vector3(bodyCenterV3.x, bodyCenterV3.y + Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
            if (isCrit)
            {
                Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, hurtPoint, Quaternion.identity)
                .GetComponent<UINumber>().SetImaNum(attack);
            }
            else
            {
                Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, hurtPoint, Quaternion.identity)
                .GetComponent<UINumber>().SetImaNum(attack);
            }
        }
        if (GamePanel.self)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_QG);
        }
        if (curHp <= 0)
        {
            setDead();
        }
    }
    private void Update()
    {
        // Computed first because damage numbers and death effects read bodyCenterV3.
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckAnimState();
        SetBossAttack();
        SetCheckData();
    }
    
    /// <summary>
    /// The isDead guard keeps the counters from changing twice. The boss count is decremented only
    /// when no follow-up boss will appear.
    /// </summary>
    protected override void setDead()
    {
        if(isDead)
            return;
        isDead = true;
        if (!IsHaveBigBoss)
        {
            Data.self.curAttackBossNum--;
        }
        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.endLessAttackEnemy++;
        setNonAttack();
        StartCoroutine(StartDead());
    }
    IEnumerator StartDead()
    {
        // Plays each death effect at its own point, or at the body center if none is set, waiting
        // EffectCD between effects.
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity,null,true);
            if (_Dead[i].effectAC != null)
            {
                Data.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(false);
        }
        if (IsHaveBigBoss)
        {
            // isDead stays true, so SetBossAttack stays idle, and entering this state locks out
            // every later SetState call.
            SetState(StateEnum.ShowRobotPre);
            Player.self.IsDisControl = true;
        }
        else
        {
            gameObject.SetActive(false);
        }        
    }
    void setNonAttack()
    {
        for(int i=0;i<Attacks.Length;i++)
        {
            Attacks[i].gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
        setNonAttack();
    }

    public AudioClip WalkAudioClip;
    public GameObject shakeCamera;
    public bool IsHaveBigBoss;
    bool isPlaying;
    float moveAudioLength;
    /// <summary>
    /// Plays the walk clip and turns on shakeCamera if one is assigned.
    /// </summary>
    public void playMoveAudio()
    {
        SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
        isPlaying = true;
        moveAudioLength = 0.8f;
        if (shakeCamera != null)
        {
            shakeCamera.SetActive(true);
        }
    }
    void checkMoveAudio()
    {
    }
}
