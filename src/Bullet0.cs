/*
 * Drives a pooled trigger projectile used by both sides. SetInit rolls damage and debuff time when
 * the object starts or is re-enabled, arms the box trigger with optional delays, and resets speed
 * and lifetime. Update moves the bullet forward and recycles it when it times out, or when the
 * game is won if it is an enemy shot. Trigger callbacks route contacts to SetTriggerOperate, which
 * damages targets on the layer chosen by the base class, reacts to scene geometry and shakes the
 * camera at most once per enable. In Loop mode, FixedUpdate gates OnTriggerStay into periodic
 * hits.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
/// <summary>
/// 敵我攻击共用子弹類
/// </summary>
public class Bullet0 : Bullet
{
    private BoxCollider myBoxCollider;
    public bool isAutoDestroy;
    [KV.VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime = 30;
    private float curAutoDestroyDelayTime;

    public bool isCameraShake;
    [KV.VisibilityWithBool("isCameraShake", true)]
    public ShakeType shakeType;
    /// <summary>
    /// 創生音效
    /// </summary>
    public AudioClip bornAC;
    /// <summary>
    /// 碰到目標音效
    /// </summary>
    public AudioClip hitBiontAC;
    /// <summary>
    /// 碰到目標特效
    /// </summary>
    public GameObject hitBiontEffectObj;

    /// <summary>
    /// When true, SetInit fixes damage at 1 ahead of every other rule.
    /// </summary>
    private bool isAttackOneHp;
    /// <summary>
    /// 攻擊力數值
    /// </summary>
    public int AttackBase;
    public int AttackAddWithlevel;

    public float MinDamagePercent = 1;
    public float MaxDamagePercent = 1;

    public HurtType hurtType;
    /// <summary>
    /// debuff持續時間數值
    /// </summary>
    public float DebuffTm;
    public float DebuffTmAddWithLevel;
    /// <summary>
    /// 受傷特效類別
    /// </summary>
    public HurtEffectType hurtEffectType = HurtEffectType.Normal;
    /// <summary>
    /// When true, SetInit uses AttackBase with no level scaling or random spread.
    /// </summary>
    private bool isAllAttack;
    /// <summary>
    /// Limits the camera shake to once per enable; OnEnable clears it.
    /// </summary>
    private bool haseShake;

    private int attack;
    private float debuffTm;
    /// <summary>
    /// 是否穿透目標
    /// </summary>
    public bool isPenetrateTarget;

    public enum SceneAffectMode
    {
        Null,
        Destroy,
        Stay
    }
    /// <summary>
    /// 碰到場景模式
    /// </summary>
    public SceneAffectMode sceneAffectMode;
    public enum AttackMode
    {
        Once,
        Loop,
        Collider
    }
    /// <summary>
    /// 攻擊模式
    /// </summary>
    public AttackMode attackMode;
    /// <summary>
    /// 攻擊CD時間間隔
    /// </summary>
    [KV.VisibilityWithEnum("attackMode", true, new int[]{(int)AttackMode.Loop})]
    public float attackCd = .5f;
    /// <summary>
    /// 啟動觸發器延時時間
    /// </summary>
    public float triggerDelayTime;
    /// <summary>
    /// 是否自動關閉觸發器
    /// </summary>
    [KV.VisibilityWithEnum("attackMode", false, new int[] { (int)AttackMode.Once })]
    public bool isAutoStopTrigger = false;
    /// <summary>
    /// 關閉觸發器延時時間
    /// </summary>
    [KV.VisibilityWithBoolAndEnum("isAutoStopTrigger", true, "attackMode", false, new int[] { (int)AttackMode.Once })]
    public float autoStopTriggerTime = .5f;

    /// <summary>
    /// Time at which the next Loop hit window may open; FixedUpdate compares it with Tool.time.
    /// </summary>
    private float curAttackCdTime;
    private bool curIsPauseAttack;

    /// <summary>
    /// 子彈移動速度
    /// </summary>
    public float speed;
    private float curSpeed;
    private bool IsCriticl;
    /// <summary>
    /// 力作用類型
    /// </summary>
    public ForceType forceType;
    /// <summary> 碰撞的力 for effect </summary>
    public Vector3 forceV3;
    /// <summary> 自我消亡特效 </summary>
    public GameObject destroyEffectObj;
    /// <summary>
    /// Set in Start so OnEnable reinitializes only on later pooled re-enables; the first enable is
    /// handled by Start, because OnEnable runs before Start.
    /// </summary>
    private bool isStarted;
    public enum ForceType
    {
        RelativeWorld,
        RelativeSelf,
        RandomZ
    }

    /// <summary>
    /// Editor Reset hook: makes the collider a trigger and ensures a gravity-free Rigidbody, since
    /// Unity needs a Rigidbody on one side of a pair to raise trigger callbacks.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }
    void Awake()
    {
        thisTF = transform;
        myBoxCollider = GetComponent<BoxCollider>();
        // The layer is fixed at Awake, so changing selfType later does not retarget the bullet.
        SetCheckTargetLayerMask();
    }
    void OnEnable()
    {
        haseShake = false;
        if (isStarted)
        {
            SetInit();
        }
    }
    void Start()
    {
        isStarted = true;
        SetInit();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void SetInit()
    {
        if (bornAC != null)
        {
            Data.self.SetPlayEffectAC(bornAC);
        }
        if (isAttackOneHp)
        {
            attack = 1;
        }
        else if (isAllAttack)
        {
            attack = AttackBase;
        }
        else if (selfType == SelfType.Player)
        {
            int tempi = AttackBase + AttackAddWithlevel * Player.self.curLevel;
            // Damage is rolled between the table's min and max percent of the scaled base. For
            // example, base 100 with 0.9 to 1.2 gives 90 to 120 before truncation, and any result
            // above 100 is flagged as critical.
            attack = (int)UnityEngine.Random.Range(tempi * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, tempi * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            IsCriticl = attack > tempi;
            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * Player.self.curLevel;
            }
        }
        else if (selfType == SelfType.FollowC)
        {
            int tempi = AttackBase + AttackAddWithlevel * FollowC.self.level;
            attack = (int)UnityEngine.Random.Range(tempi * Data.self.FollowCPropertys[Data.self.curFollowCI].MinDamagePercent, tempi * Data.self.FollowCPropertys[Data.self.curFollowCI].MaxDamagePercent);
            IsCriticl = attack > tempi;
            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * FollowC.self.level;
            }
        }
        else if (selfType == SelfType.Enemy)
        {
            // Enemy damage scales with chapter level and has no random spread.
            attack = AttackBase + AttackAddWithlevel * Data.self.GetChapterLv();
            if (hurtType == HurtType.Stun)
            {
                // Enemy stun time does not scale with level.
                debuffTm = DebuffTm;
            }
        }

        // With a delay, the trigger stays off until the delay passes. In Once mode it then stays
        // open for only 0.1 seconds, so the bullet hits in one short burst.
        if (triggerDelayTime > 0)
        {
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = true;
                if (attackMode == AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () =>
                    {
                        myBoxCollider.enabled = false;
                    }, 0.1f);
                }
            }, triggerDelayTime);
        }
        else
        {
            myBoxCollider.enabled = true;
            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () =>
                {
                    myBoxCollider.enabled = false;
                }, 0.1f);
            }
        }
        // Scheduled independently of the start delay, so autoStopTriggerTime counts from SetInit,
        // not from when the trigger opened.
        if (isAutoStopTrigger)
        {
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = false;
            }, autoStopTriggerTime);
        }
        // Absolute deadline checked in Update, e.g. Tool.time 12 plus 30 gives 42.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        if (attackMode == AttackMode.Loop)
        {
            // Loop starts paused; FixedUpdate unpauses it on the first physics step whose cooldown
            // has expired.
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }
        // Restores speed that a Stay scene hit may have zeroed during an earlier use.
        curSpeed = speed;
    }
    void FixedUpdate()
    {
        if (attackMode == AttackMode.Loop)
        {
            // Opens a hit window for a single physics step every attackCd seconds; OnTriggerStay
            // hits only in that step.
            if (curAttackCdTime <= Tool.time)
            {
                // With attackCd 0.5 at time 3.0, the next window opens at or after 3.5.
                curAttackCdTime = attackCd + Tool.time;
                curIsPauseAttack = false;
            }
            else
            {
                curIsPauseAttack = true;
            }
        }
    }
    void Update()
    {
        if (curSpeed != 0)
        {
            // Moves along the bullet's own forward axis, since Translate defaults to local space.
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }
        if (isAutoDestroy && curAutoDestroyDelayTime <= Tool.time)
        {
            if (destroyEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity, null, true);
            }
            Pool.SetRecycleOrDestroy(gameObject);
        }
        // Enemy shots are cleared once the game is won.
        if (Data.self.isGameWin && selfType == SelfType.Enemy)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Loop mode hits each overlapping collider only during unpaused physics steps.
        if (attackMode != AttackMode.Loop || curIsPauseAttack) { return; }
        SetTriggerOperate(other.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        // Other modes hit on entry only, once per collider contact.
        if (attackMode == AttackMode.Loop) { return; }
        SetTriggerOperate(other.gameObject);
    }
    /// <summary>
    /// 設置碰撞觸發後執行動作
    /// </summary>
    private void SetTriggerOperate(GameObject other)
    {
        // A target-layer contact expects the object to carry a Biont component.
        if (other.layer == attackTargetLayer)
        {
            other.GetComponent<Biont>().SetReceiveAttack(attack, GetForceV3(), IsCriticl, hurtType, debuffTm, hurtEffectType);
            if (hitBiontAC != null)
            {
                Data.self.SetPlayEffectAC(hitBiontAC);
            }
            if (hitBiontEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position, Quaternion.identity, null, true);
            }
            // A non-penetrating bullet ends on its first target hit; a penetrating one keeps
            // flying and can hit more.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity, null, true);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        else if (other.layer == Data.self.sceneLayer)
        {
            // Scene geometry: Null passes through, Destroy recycles the bullet with its destroy
            // effect, and Stay halts it in place with the trigger still active. The hit sound
            // plays on any scene contact.
            if (sceneAffectMode != SceneAffectMode.Null)
            {
                if (sceneAffectMode == SceneAffectMode.Destroy)
                {
                    if (destroyEffectObj != null)
                    {
                        Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity, null, true);
                    }
                    Pool.SetRecycleOrDestroy(gameObject);
                }
                else if (sceneAffectMode == SceneAffectMode.Stay)
                {
                    curSpeed = 0;
                }
            }
            if (hitBiontAC != null)
            {
                Data.self.SetPlayEffectAC(hitBiontAC);
            }
        }

        // The shake fires on any trigger contact, including layers that are neither targets nor
        // scene, but only once per enable.
        if (isCameraShake && !haseShake)
        {
            haseShake = true;
            CameraMgr.self.shakeScreen(shakeType);
        }
    }

    /// <summary>
    /// Force sent with the hit. RelativeSelf rotates forceV3 into world space along the bullet's
    /// facing. RandomZ keeps x and y and picks z uniformly between -forceV3.z and forceV3.z.
    /// RelativeWorld uses the value unchanged.
    /// </summary>
    private Vector3 GetForceV3()
    {
        switch(forceType){
            case ForceType.RelativeSelf:
                return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                return new Vector3(forceV3.x,forceV3.y,UnityEngine.Random.Range(-forceV3.z,forceV3.z));
            default:
                return forceV3;
        }
    }
}
