/*
 * Base behaviour for monsters built on Biont: it holds the state machine, damage handling,
 * debuffs, coin drops and death effects. Subclasses hook in through virtual methods such as
 * doAttack, setDead and iscanReceiveAttack. Each state request goes through SetState, which
 * filters it by the current state and the debuff lock; SetAnimParam then clears the old animator
 * bool via stopcurAni, sets the new one and records curStateType. SetCheckAnimState reads the
 * animator and moves one-shot clips on once they finish, for example Hurt back to Stand. Hits
 * enter through SetReceiveAttack, which shows a damage number, applies a reaction in bodyhurtshow,
 * subtracts HP and calls gotodead at zero; debuffs expire through updateBuff and FinishBuff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Biont {

    /// <summary>
    /// The order of these values matters. bodyhurtshow tests curStateType &gt;= Special, so Special
    /// and every value after it (Down, Up, Dizzy, FlyAway, Hurt, Dead) block new stuns, freezes,
    /// immobilizes, knock-downs and knock-aways. Inserting or moving a value changes which states
    /// block.
    /// </summary>
    public enum StateEnum
    {      
        Non,
        Stand, //待机
        Move,  //移动
        Attack,//攻击
        Skill,  //技能
        Special,//特殊
        Down,  //击落
        Up,    //着陆
        Dizzy, //眩晕
        FlyAway,//被击飞
        Hurt, //普通受击
        Dead,//死亡
    }


    public enum enemyType {
        LandEnemy,
        SkyEnemy,
    }
   
   /// <summary>
   /// One step of the death sequence. StartDead spawns EffectObj at effectPointTF, or at
   /// bodyCenterV3 when that is null, plays effectAC if set, optionally shakes the camera, then
   /// waits EffectCD seconds before the next step.
   /// </summary>
   [System.Serializable]
    public class DeadClass
    {
        public GameObject EffectObj;
        public AudioClip effectAC;
        public float EffectCD;
        public Transform effectPointTF;
        public bool isShakeCamera;
    }

    public DeadClass[] _Dead;
    public GameObject silverCoinObj;
    public GameObject goldCoinObj;
    protected int curLevel;          //怪物的等级根据这个等级转换成具体的数据
    //怪物能够掉落金币的个数下限和上限
    public int MinDropGold;
    /// <summary>
    /// SetSpawnCoin passes these to the int Random.Range, whose upper bound is exclusive.
    /// MinDropGold 3 and MaxDropGold 6 therefore drop 3, 4 or 5 coins.
    /// </summary>
    public int MaxDropGold;

    protected Animator myAnimator;
    /// <summary>
    /// The collider radius is scaled by the x scale only: radius 0.5 at scale 2 gives 1. The
    /// collider centre below is scaled the same way, so both match the world size only under
    /// uniform scale.
    /// </summary>
    protected float bodyRadius;           //当前怪物的半径
    [System.NonSerialized]
    public Rigidbody myRigidbody;                    //当前怪物的刚体
    [System.NonSerialized]
    protected Vector3 capsuleColliderCenterV3;             //当前怪物的碰撞体的中心点

    public enemyType EnemyType = enemyType.LandEnemy;      //怪物类型：地面怪物或者空中怪物

    protected Biont biont;
    /// <summary>
    /// Time.time of the last hit that showed the bar. Zero means no hit yet, and updateBloodBar
    /// then leaves the bar alone.
    /// </summary>
    protected float bloodbartime;
    public float bloodbarshowtime;  //血条显示时间

    /// <summary>
    /// The speed that stopcurAni, FinishBuff and the death step put back on the animator. Freeze
    /// and immobilize set the speed to 0 until one of these runs.
    /// </summary>
    protected float anispeed;     //动画播放速度
    public Transform attackeffect;
    protected GameObject MyHPTF;
    protected BiontHp bh;
    public float bloodbarheigh;   //怪物头顶距离血条的高度
    /// <summary>
    /// Set when the Dead clip finishes, so StartDead is started only once even though
    /// SetCheckAnimState keeps seeing the finished clip.
    /// </summary>
    protected bool isalreadydead;    //是否已经死亡

    public Transform DizzyEffect;
    public AudioClip DeadAudioClip;
    /// <summary>
    /// Duration of the running debuff in seconds, together with buffstartTime (a Time.time stamp);
    /// updateBuff ends the debuff once the difference reaches this.
    /// </summary>
    protected float bufftime;          //怪物中的debuftime
    protected float buffstartTime;     //怪物中debuff的开始时间

    /// <summary>
    /// True from the moment a stun, freeze or immobilize is applied until FinishBuff clears it.
    /// </summary>
    protected bool isBuffing;          //是否处于buffing状态
    private string pauseaniname;
    private float pauseanitime;
    public HurtType attacktype;
    public float attackdizzytime;
    public bool isskilled;             //是否技能击中
    /// <summary>
    /// Decides the knock-away impulse: facing right pushes along -z, otherwise along +z.
    /// </summary>
    protected bool isfaceRight;       //怪物面向是否是朝向右侧

    protected Quaternion selfRotation;
    protected Quaternion modelRotation;

    protected bool doEnterShow;

    /// <summary>
    /// Changed only at the end of SetAnimParam, after the animator bools are set, so stopcurAni
    /// always sees the state being left.
    /// </summary>
    public StateEnum curStateType = StateEnum.Non;     //当前owner的状态

    /// <summary>
    /// Layer-0 clip names that iscanbuff accepts. Up is not listed, so an enemy playing its Up clip
    /// or any other clip cannot be frozen or immobilized.
    /// </summary>
    private string[] statename = new string[] { "Attack", "Hurt", "Stand", "Idle", "Walk", "Dead", "FlyAway", "Down", "Dizzy", "Skill" };

    /// <summary>
    /// The state the enemy was in when it was immobilized.
    /// </summary>
    protected StateEnum buffcurstate;  //记录buff冰冻或者定身的时候动画的某一状态
    /// <summary>
    /// Attack cooldown flag. It is cleared when an attack fires and restored by resetiscanshoot
    /// after pershoottime, and it is also cleared for a short delay after getting up.
    /// </summary>
    protected bool iscanshoot;
    protected Color oldcol;
    public GameObject[] monsterbody;
    public float pershoottime;
    public float MoveSpeed;
    public EnemyAttack enemyattack;
    public float canAttackDis;
    [System.NonSerialized]
    public int attackblood;
    public GameObject shootpoint;
    /// <summary>
    /// Debuff lock. While true, SetState rejects everything but Dead, SetCheckAnimState returns
    /// before reading the animator, and Down, Fly and new debuffs of another type are refused.
    /// </summary>
    protected bool isstandby;
    public Transform waveEffect;
    public int attackhurtval;
    [System.NonSerialized]
    public Biont attackobj;
    [System.NonSerialized]
    public SkinnedMeshRenderer bodyskin;
    /// <summary>
    /// The last debuff type applied. It lets a debuff of the same type pass the lock check while
    /// isstandby is still set.
    /// </summary>
    private HurtType curhurttype;
    public int baseblood;
    public int bloodadd;
    public int attacksadd;
    public Vector3 deadeffectfixpos;
    public int addforce;
    public Transform shoottarpos;
    protected Vector3 bornpoint;
    [Range(0f, 1f)]
    public float HpWarningNum = 0.2f;

    /// <summary>
    /// Caches the animator, the collider-derived sizes, the rigidbody and the parent Biont.
    /// GetComponentInParent also searches this object itself, so biont may be this enemy.
    /// </summary>
    protected void Awake()
    {
        myAnimator = GetComponentInChildren<Animator>();
        

        myTF = transform;                                     //初始化自身的变换
        selfRotation = myTF.localRotation;                    //初始化自身的旋转

        //碰撞体
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;

        //刚体
        myRigidbody = GetComponent<Rigidbody>();

        //胶囊碰撞体的中心点
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        biont = GetComponentInParent<Biont>();

        //初始化怪物的颜色
        if (monsterbody.Length > 0)
        {
            Material m = null;
            if (monsterbody[0])
            {
                // The tint stored here comes from material index 1 of the first body, so that
                // renderer needs at least two materials. resetbodycol writes this colour back onto
                // every body's last material.
                m = monsterbody[0].GetComponent<Renderer>().materials[1];
                if (m)
                {
                    oldcol = m.GetColor("_TintColor");
                }
            }
            
        }

        // Starting at NON means the first stun, freeze or immobilize is decided by isstandby
        // alone.
        curhurttype = HurtType.NON;
    }

    //掉落金币
    protected void SetSpawnCoin()
    {

        // Each coin is spawned one unit above the enemy and thrown at once. A roll of 0 to 9 above
        // 7 (8 or 9) makes a gold coin, so about 20% are gold and 80% silver.
        int val = Random.Range(MinDropGold, MaxDropGold);
        for (int i = 0; i < val; i++)
        {
           int rate= Random.Range(0, 10);
            if (rate > 7)//产生金币
            {
                // The spawned object must carry a Coin component, or GetComponent returns null
                // before CoinExplode.
                Data.self.objectPool.SetSpawn(goldCoinObj, myTF.position + Vector3.up, myTF.rotation).GetComponent<Coin>().CoinExplode();
            }
            else
            {
                Data.self.objectPool.SetSpawn(silverCoinObj, myTF.position + Vector3.up, myTF.rotation).GetComponent<Coin>().CoinExplode();
            }
        }

    }

    // Use this for initialization
    void Start()
    {
    }

    void setPostion(Vector3  pos)
    {
        myTF.position = pos;
    }
    /// <summary>
    /// Tints the last material of each body half-transparent red, then restores it 0.3 s later.
    /// Bodies with a single material are skipped. Several hits within 0.3 s queue several restores,
    /// and each writes the same colour back.
    /// </summary>
    public void turnRed()
    {
        for (int i = 0; i < monsterbody.Length; i++)
        {
            if (monsterbody[i])
            {
                int materiallen = monsterbody[i].GetComponent<Renderer>().materials.Length;
                if (materiallen >1)
                {
                    monsterbody[i].GetComponent<Renderer>().materials[materiallen - 1].SetColor("_TintColor", new Color(1, 0, 0, 0.25f));
                }
            }
        }
        Invoke("resetbodycol", 0.3f);
    }
    void resetbodycol()
    {
        for (int i = 0; i < monsterbody.Length; i++)
        {
            if (monsterbody[i])
            {
                int materiallen = monsterbody[i].GetComponent<Renderer>().materials.Length;
                if (materiallen > 1)
                {                   
                    monsterbody[i].GetComponent<Renderer>().materials[materiallen - 1].SetColor("_TintColor",oldcol);
                }
            }
        }
    }
    /// <summary>
    /// Only logs the name when touching an object named Player or FollowT; it changes no game
    /// state.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        string temp = collision.gameObject.name;
        if (temp == "Player" || temp == "FollowT")
        {
            MonoBehaviour.print(temp);
        }
    }

    /// <summary>
    /// Fires only while the animator shows Idle, Walk or Attack and the cooldown is open. With
    /// pershoottime 1.5, doAttack runs at most once every 1.5 s.
    /// </summary>
    protected virtual void doselfattack()
    {
        if (curAnimatorStateInfo.IsName("Idle") || curAnimatorStateInfo.IsName("Walk") || curAnimatorStateInfo.IsName("Attack"))
        {
            if (!iscanshoot)
                return;
            iscanshoot = false;
            Invoke("resetiscanshoot", pershoottime);
            doAttack();
        }
    }

    /// <summary>
    /// SetBeInCamera runs before the lock check, so the camera flag stays current even while a
    /// debuff freezes everything else. A normalizedTime of 1 or more means the one-shot clip has
    /// played through once.
    /// </summary>
    protected void SetCheckAnimState()
    {

        SetBeInCamera();//检测是否可攻击状态
        if (isstandby)
            return;

        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType)
        {
            case StateEnum.Move:
                break;
            case StateEnum.Stand:
                break;
            case StateEnum.Attack:
                doselfattack();
                if (curAnimatorStateInfo.IsName("Attack") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetState(StateEnum.Stand);
                }
                
                break;
            case StateEnum.Hurt:
                if (curAnimatorStateInfo.IsName("Hurt") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetState(StateEnum.Stand);
                }
                break;
            case StateEnum.Dead:
                // Restores the animator speed so a frozen animator can't stall the Dead clip
                // before the death sequence starts.
                if (curAnimatorStateInfo.IsName("Dead") && curAnimatorStateInfo.normalizedTime >= 1&& !isalreadydead)
                {
                    myAnimator.speed = anispeed;
					isalreadydead = true;
                    StartCoroutine(StartDead());
                }
                break;
            case StateEnum.FlyAway:
               
                if (curAnimatorStateInfo.IsName("FlyAway") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    // Monster3, Monster4 and Monster6 skip the Up clip and go straight to Stand;
                    // every other enemy goes through Up first.
                    if (GetComponent<Monster3>() || GetComponent<Monster4>() || GetComponent<Monster6>()) {
                        SetState(StateEnum.Stand);
                    }
                    else {
                        SetState(StateEnum.Up);
                    }
                }
                break;
            case StateEnum.Down:
                if (curAnimatorStateInfo.IsName("Down") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    if (GetComponent<Monster3>() || GetComponent<Monster4>() || GetComponent<Monster6>()) {
                        SetState(StateEnum.Stand);
                        // Attacks stay blocked until the delegate given to Tool.SetCoroutine sets
                        // iscanshoot back, so the enemy cannot fire the moment it stands up.
                        iscanshoot = false;
                        Tool.SetCoroutine(this, delegate () {
                            iscanshoot = true;
                        }, 0.8f);

                    }
                    else {
                        SetState(StateEnum.Up);
                    }
                }
                break;
            case StateEnum.Up:
                if (curAnimatorStateInfo.IsName("Up") && curAnimatorStateInfo.normalizedTime >= 1)
                {
                    SetState(StateEnum.Stand);
                    iscanshoot = false;
                    Tool.SetCoroutine(this, delegate () {
                        iscanshoot = true;
                    }, 0.8f);
                }
                break;
            case StateEnum.Dizzy:
               
                break;
        }
    }
    /// <summary>
    /// Hook called from gotodead; it does nothing here.
    /// </summary>
    protected virtual void setDead()
    {

    }


    /// <summary>
    /// Steps run in array order with their waits in between, then the object is deactivated. Two
    /// steps with EffectCD 0.5 and 1 deactivate it 1.5 s after the sequence starts.
    /// </summary>
    protected virtual System.Collections.IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity);
            if (_Dead[i].effectAC != null)
            {
                Data.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera) {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dead is final, and Dizzy accepts only Dead, Dizzy or Stand. The lock check comes after, so a
    /// request for Stand from Dizzy still fails while isstandby is set.
    /// </summary>
    protected virtual void SetState(StateEnum state)
    {
        switch (curStateType)
        {
            case StateEnum.Dead:
                return;
            case StateEnum.Dizzy:
                if (state != StateEnum.Dead && state != StateEnum.Dizzy && state != StateEnum.Stand)
                    return;
                break;
            default:
                break;
        }
        if (isstandby && state != StateEnum.Dead)
            return;
        SetAnimParam(state);

    }
    /// <summary>
    /// Clears the animator bool of the state being left; Up uses the parameter named iscanup. Non
    /// and Special have no bool. The speed reset also undoes a freeze.
    /// </summary>
    protected virtual  void stopcurAni()
    {
        switch (curStateType)
        {
            case StateEnum.Stand:
                myAnimator.SetBool("isstand", false);
                break;
            case StateEnum.Hurt:
                myAnimator.SetBool("ishurt", false);
                break;
            case StateEnum.Move:
                myAnimator.SetBool("ismove", false);
                break;
            case StateEnum.Down:
                myAnimator.SetBool("isdown", false);
                break;
            case StateEnum.Up:
                myAnimator.SetBool("iscanup", false);
                break;
            case StateEnum.Dizzy:
                myAnimator.SetBool("isdizzy", false);
                break;
            case StateEnum.FlyAway:
                myAnimator.SetBool("isflyaway", false);
                break;
            case StateEnum.Dead:
                myAnimator.SetBool("isdead", false);
                break;
            case StateEnum.Attack:
                myAnimator.SetBool("isattack", false);
                break;
            case StateEnum.Skill:
                myAnimator.SetBool("isskill", false);
                break;
            default:
                break;
        }
        myAnimator.speed = anispeed;
    }
    


    /// <summary>
    /// Stand maps to Idle and Move to Walk. Up, Special and Non get "Non", which skips the speed
    /// writes below.
    /// </summary>
    void SetAnimParam(StateEnum stateEnum)
    {
        string toaninamestr = getcuraniname(stateEnum);
        if (!curAnimatorStateInfo.IsName(toaninamestr)&& toaninamestr !="Non")
        {   //设置某个动画的动了力强制播放
            myAnimator.speed = 0;
            myAnimator.speed = anispeed;
        }

        switch (stateEnum)
        {
            case StateEnum.Attack:
                // A refused attack returns before curStateType is updated, so the enemy stays in
                // its current state.
                if (curStateType == StateEnum.Attack|| (iscanshoot==false))
                    return;
                stopcurAni();
                myAnimator.SetBool("isattack", true);
                break;
            case StateEnum.Hurt:
                stopcurAni();
                myAnimator.SetBool("ishurt", true);
                break;
            case StateEnum.Stand:
                stopcurAni();
                myAnimator.SetBool("isstand", true);
                break;
            case StateEnum.Move:
                stopcurAni();
                myAnimator.SetBool("ismove", true);
                break;
            case StateEnum.Dead:
                stopcurAni();
                myAnimator.SetBool("isdead", true);
                break;
            case StateEnum.FlyAway:
                stopcurAni();
                myAnimator.SetBool("isflyaway", true);             
                break;
            case StateEnum.Down:
                stopcurAni();
                myAnimator.SetBool("isdown", true);               
                break;
            case StateEnum.Up:
                stopcurAni();
                myAnimator.SetBool("iscanup", true);              
                break;
            case StateEnum.Dizzy:
                stopcurAni();
                myAnimator.SetBool("isdizzy", true);
                break;
            case StateEnum.Non:
                stopcurAni();
                break;
            default:
                break;
        }
        // Stored last, so stopcurAni in the next call clears the bool set here.
        curStateType = stateEnum;
    }
    /// <summary>
    /// Called by name through Invoke in doselfattack, so renaming it silently stops the cooldown
    /// from ending.
    /// </summary>
    void resetiscanshoot()
    {
        iscanshoot = true;
    }

    void OnDisable() {
       
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    protected virtual void updateBuff()
    {
        // Debuffs end only through this check. With bufftime 2 applied at Time.time 10, FinishBuff
        // runs on the first call at 12 or later.
        if (isBuffing && Time.time - buffstartTime >= bufftime)
        {
            FinishBuff();
        }
    }

    /// <summary>
    /// Any state without a case, such as Up or Special, falls through to "Non".
    /// </summary>
    string getcuraniname(StateEnum statetype)
    {
        string str = "Non";
        switch (statetype)
        {
            case StateEnum.Attack:
                str = "Attack";
                break;
            case StateEnum.Hurt:
                str = "Hurt";
                break;
            case StateEnum.Stand:
                str = "Idle";
                break;
            case StateEnum.Move:
                str = "Walk";
                break;
            case StateEnum.Dead:
                str = "Dead";
                break;
            case StateEnum.FlyAway:
                str = "FlyAway";
                break;
            case StateEnum.Down:
                str = "Down";
                break;
            case StateEnum.Dizzy:
                str = "Dizzy";
                break;
            case StateEnum.Skill:
                str = "Skill";
                break;
        }
        return str;
    }
    /// <summary>
    /// 完成buff动作
    /// </summary>
    protected virtual void FinishBuff()
    {
          // isstandby is cleared before SetState(Stand), because SetState rejects Stand while the
          // lock is on. Only a stunned enemy changes state here; frozen or immobilized enemies
          // never left their state and simply resume through the speed reset below.
          isstandby = false;
          isBuffing = false;
          buffstartTime = 0;
        if (!isDead) {
            if (curStateType == StateEnum.Dizzy) {
                SetState(StateEnum.Stand);
                if (DizzyEffect) {
                    DizzyEffect.gameObject.SetActive(false);
                }
            }
        }
        myAnimator.speed = anispeed;
    }

  

    /// <summary>
    /// 更新血条
    /// </summary>
    protected virtual void updateBloodBar()
    {
        // With a hit at Time.time 5 and bloodbarshowtime 3, the bar is hidden from 8 on.
        if (bloodbartime != 0 && Time.time - bloodbartime >= bloodbarshowtime)
        {
            if (MyHPTF)
                bh.Hp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 检测是否可以进入起状态对应的动画
    /// </summary>
    bool iscanbuff()
    {
        // Returns true when the layer-0 clip is one of statename. Otherwise it logs the clip info
        // and state and returns false, which makes freeze and immobilize do nothing.
        bool isexit = false;
        AnimatorStateInfo curaninfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        for (int i = 0; i < statename.Length; i++)
        {
            if (curaninfo.IsName(statename[i]))
            {
                isexit = true;
                break;
            }
        }
        if (isexit == false)
        {
            print(curaninfo+"++++++++++iscan");
            print(curStateType + "++++++++++iscan");
        }
        return isexit;
    }
    #region 完成身体碰撞
    /// <summary>
    /// 完成身体碰撞
    /// </summary>
    /// <param name="hurtType"></param>
    /// <param name="force"></param>
    /// 不同的怪物分别会有不同的表现
    protected virtual void bodyhurtshow(HurtType hurtType,Vector3 force,float debuffTm)
    {
        // An enemy playing Up ignores every reaction, including the red flash.
        if (curStateType == StateEnum.Up)
            return;

        if (hurtType==HurtType.Red)
        {
            turnRed();
        }
        else if (hurtType == HurtType.HardHurt)
        {
            SetState(StateEnum.Hurt);
        }
        else if (hurtType == HurtType.Stun)
        {
            // Stun sets Dizzy through SetState before the lock flags are raised; the other order
            // would have SetState reject the Dizzy request.
            if (isstandby==false || curhurttype== hurtType)
            {
                if (curStateType >= StateEnum.Special)
                    return;
                SetState(StateEnum.Dizzy);
                bufftime = debuffTm;
                buffstartTime = Time.time;
                isBuffing = true;
                isstandby = true;
                curhurttype = hurtType;
                if (DizzyEffect)
                {
                    DizzyEffect.gameObject.SetActive(true);
                }
            }

        }

        else if (hurtType == HurtType.Forzen)
        {
            // Freeze leaves the state alone and stops the animator at its current frame, so the
            // enemy holds whatever pose it was in.
            if (isstandby == false || curhurttype == hurtType)
            {
                if (curStateType >= StateEnum.Special)
                    return;
                if (!iscanbuff())
                    return;

                bufftime = debuffTm;
                buffstartTime = Time.time;
                isBuffing = true;
                isstandby = true;
                curhurttype = hurtType;
                myAnimator.speed = 0;
            }

        }

        else if (hurtType == HurtType.Immobilize)
        {
            if (isstandby == false||curhurttype== hurtType)
            {
                if (curStateType >= StateEnum.Special)
                    return;
                if (!iscanbuff())
                    return;
                // The current state is recorded before the animator is stopped.
                buffcurstate = curStateType;
                bufftime = debuffTm;
                buffstartTime = Time.time;
                isBuffing = true;
                isstandby = true;
                curhurttype = hurtType;
                myAnimator.speed = 0;
               
            }
            
        }
        else if (hurtType == HurtType.Down)//上帖地板怪物
        {
            // Only lands a knock-down when the enemy is not locked by a debuff and is below
            // Special.
            if (curStateType != StateEnum.Down)
            {
                if (isstandby)
                    return;
                if (curStateType >= StateEnum.Special)
                    return;
                SetState(StateEnum.Down);
              
                
            }

        }
        else if (hurtType == HurtType.Fly)//被击飞
        {
            if (curStateType !=StateEnum.FlyAway)
            {
                if (isstandby)
                    return;
                if (curStateType >= StateEnum.Special)
                    return;
                // The impulse is 10 times addforce: addforce 3 pushes with 30 along z, away from
                // the side the enemy faces.
                SetState(StateEnum.FlyAway);
                if (!isfaceRight) {
                    myRigidbody.AddForce(10*addforce * Vector3.forward, ForceMode.Impulse);
                }
                else {
                    myRigidbody.AddForce(10 * addforce * Vector3.back, ForceMode.Impulse);
                }

            }

        }
    }
    #endregion

    //做一些其它的工作。
    protected virtual bool iscanReceiveAttack(int attack,Vector3 force,bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        
        // Hook that lets subclasses refuse a hit before anything else runs; here it accepts every
        // hit.
        return true;
    }


    /// <summary>
    /// 设置发送攻击给Biont，让其接收攻击，主要是技能
    /// </summary>
    /// <param name="attack">攻击力</param>
    /// <param name="force">攻击位移</param>
    /// <param name="hurtEffectType">受击特效类型</param>
    /// <param name="hurtType">受击类型(目前版本你就理解为颜色类也就是红不红)</param>
    /// <param name="debuffTm">debuff的时间</param>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        if (!iscanReceiveAttack(attack,force,isCrit,HurtType.Red, 0, HurtEffectType.Normal))
        {
            return;
        }
        // Attacks below 9999 are dropped while BeInCamera is set; 9999 or more still land.
        if (isDead|| (BeInCamera && attack< 9999))
            return;
        if (BeInvincible)
            return;

        //血条，受击数字那些做的

        if (MyHPTF)
        {
            // Stamps the time for updateBloodBar and shows the bar again.
            bloodbartime = Time.time;
            bh.Hp.gameObject.SetActive(true);
        }

        // Damage numbers appear only for attacks below 9999. They are spawned at the body centre,
        // shifted randomly by up to 2 on y and on z, and a critical hit uses the critical number
        // prefab.
        if (attack < 9999)
        {
            float attackofratenoise = 2;//攻击表现的噪音
            float attackofrateMoveUp = 2;//攻击表现的噪音
            Vector3 attackofpos = new Vector3(bodyCenterV3.x, (bodyCenterV3.y + Random.Range(-attackofratenoise, attackofratenoise)), (bodyCenterV3.z + Random.Range(-attackofrateMoveUp, attackofrateMoveUp)));
            if (!isCrit)
            {
                Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, attackofpos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            }
            else
            {
                Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, attackofpos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            }
        }
        // The reaction runs before HP is reduced, so a killing blow still triggers its flash, stun
        // or knock-back.
        bodyhurtshow(hurtType, force, debuffTm);
        // With curHp 5 and an attack of 8, HP becomes -3 and gotodead runs; every later hit stops
        // here, after its reaction.
        if (curHp < 0)
            return;
        curHp -= attack;
        if (curHp <= 0)
        {
            gotodead();
        }
            
    }

    /// <summary>
    /// Hides the health bar and dizzy effect, calls the setDead hook and plays the death sound. It
    /// does not itself switch to the Dead state.
    /// </summary>
    protected virtual void gotodead()
    {

        bh.Hp.gameObject.SetActive(false);
        if (MyHPTF) {
            MyHPTF.SetActive(false);
        }
        if (DizzyEffect) {
            DizzyEffect.gameObject.SetActive(false);
        }
        setDead();
        Data.self.SetPlayEffectAC(DeadAudioClip);
    }
    /// <summary>
    /// Takes attackblood straight off the target's curHp, bypassing its SetReceiveAttack checks and
    /// reactions.
    /// </summary>
    protected virtual  void setTarBlood(Biont obj)
    {
        obj.curHp -= attackblood;
    }

    /// <summary>
    /// Acts only from Stand, Move or Non: it requests Attack if the cooldown is open, otherwise
    /// Stand.
    /// </summary>
    protected virtual void ToAttack()
    {
            if (curStateType == StateEnum.Stand || curStateType == StateEnum.Move|| curStateType == StateEnum.Non)
            {
                if (iscanshoot)
                {
                    SetState(StateEnum.Attack);
                }
                else
                {
                    SetState(StateEnum.Stand);
                }
               
            }
    }
    /// <summary>
    /// Returns the CameraMgr.self.IsInCameraView result for the target's position unchanged.
    /// </summary>
    protected bool isoutofview(Biont obj)
    {
        return CameraMgr.self.IsInCameraView(obj.transform.position);
    }
    /// <summary>
    /// Clears invincibility, then requests Stand, which SetState can still refuse while dead, dizzy
    /// or locked.
    /// </summary>
    public void setcurstate()
    {
        BeInvincible = false;
       SetState(StateEnum.Stand);
    }

    /// <summary>
    /// Hook run by doselfattack when an attack fires; it does nothing here.
    /// </summary>
    protected virtual void doAttack()
    {

    }
    /// <summary>
    /// Debug input: K knocks the enemy away with a zero impulse, M plays Hurt, and L does nothing.
    /// </summary>
    void SetCheckKeyboard()
    {
        if (Input.GetKey(KeyCode.K))
        {
            SetState(StateEnum.FlyAway);
            myRigidbody.AddForce(Vector3.zero, ForceMode.Impulse);
        }
        else if (Input.GetKey(KeyCode.L))
        {

        }
        else if (Input.GetKey(KeyCode.M))
        {         
            SetState(StateEnum.Hurt);
        }
      
    }
}
