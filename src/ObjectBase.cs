/*
 * Base for pooled enemies and objects built on Biont. It caches components and recomputes
 * chapter-scaled health and attack on each enable. For enemies it also spawns and times a health
 * bar, and it can spawn reward drops. Subclasses hook in through OnInit after setup, UpdateLogic
 * each frame, OnDispose on disable and SetDead. The transform sits at the pivot, while
 * bodyCenterV3, refreshed every Update, holds the collider center that targeting code reads.
 */
using UnityEngine;

public class ObjectBase : Biont
{
    public ObjectEnum objEnum;

    protected Animator myAnimator;
    protected Rigidbody thisRigidbody;

    [System.NonSerialized]
    public Vector3 capsuleColliderCenterV3;

    /*怪物生命属性*/
    public int baseHp;
    public int baseHpAdd;
    /*怪物攻击属性*/
    public int baseAttack;
    public int baseAttackAdd;

    protected int attackDamage;

    /// <summary>
    /// 血条相关
    /// </summary>
    public ShowHpBar myShowHpBar;

    public bool BeAddRewardObj;                             //是否掉落奖励道具
    [KV.VisibilityWithBool("BeAddRewardObj", true)]
    public AddRewardObj addRewardObj;

    private float curShowHpTime;            //当前实际控制血条显示时间

    public AudioClip ComeInAudioClip;
    public AudioClip HurtAudioClip;
    public AudioClip DeadAudioClip;

    public AddAnimaEffect DeadEffect; // 死亡效果

    protected MovePathControl movePathControl;

    protected float distanceCamera;
    protected string stateValue = "State";
    [System.NonSerialized]
    public float SpecialAnimaTime = 1f;

    void Awake()
    {
        myTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = myTF.GetComponentInChildren<Animator>();
        myCapsuleCollider = GetComponent<CapsuleCollider>();

        movePathControl = GetComponent<MovePathControl>();

        // Collider center scaled by x only; it is the offset between pivot and body center.
        capsuleColliderCenterV3 = myCapsuleCollider.center*myTF.localScale.x;
    }

    void OnEnable()
    {
        BeTrackered = false;
		// Applied on every enable, so the position given at spawn ends up as the body center
		// rather than the pivot.
		myTF.position -= capsuleColliderCenterV3;

        // True for every objEnum except the default value, and for OBJ_Goods. For example, baseHp
        // 100 with baseHpAdd 20 at chapter level 3 gives 160 max and current health.
        if (objEnum != default(ObjectEnum) || objEnum == ObjectEnum.OBJ_Goods)
        {
            maxHp = baseHp + baseHpAdd * Data.self.GetChapterLv();
            curHp = maxHp;
            attackDamage = baseAttack + baseAttackAdd*Data.self.GetChapterLv();
        }


        if (objEnum == ObjectEnum.OBJ_Enemy)
        {
            curShowHpTime = 0;
            // Enemies take a health bar from the UI pool on every enable. A ShowTime of 0 or more
            // starts it hidden, while -1 leaves it visible.
            myShowHpBar.MyHpTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3,Quaternion.identity, null).GetComponent<BiontHp>();
            myShowHpBar.MyHpTF.setFatherTF(this, myShowHpBar.hpBarHeight, maxHp, myShowHpBar.HpWarningNum);
            myShowHpBar.MyHpTF.HpIma.sprite = myShowHpBar.MyHpTF.HpSprite[1];
            if (myShowHpBar.ShowTime >= 0)
            {
                myShowHpBar.MyHpTF.Hp.gameObject.SetActive(false);
            }
        }
        
        if (ComeInAudioClip)
        {
            SoundEffectMgr.self.SetPlayEffectAC(ComeInAudioClip);
        }

        isDead = false;

        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);

        // OnInit runs last, so subclasses see reset health, isDead false and distanceCamera.
        OnInit();

    }

    public virtual void OnInit()
    {
    }

    void OnDisable()
    {
        if (DeadEffect)
        {
            DeadEffect.gameObject.SetActive(false);
        }
        isDead = false;

        // Returns the pooled health bar, and FlyEnemyWaveCreat is told to drop this object.
        if (myShowHpBar.MyHpTF)
        {
            myShowHpBar.MyHpTF.gameObject.SetActive(false);
        }
        OnDispose();
        FlyEnemyWaveCreat.RemoveFlyEnemy(gameObject);
    }

    public virtual void OnDispose()
    {

    }

    void Update()
    {
        // Refreshed before subclass logic so that UpdateLogic sees this frame's body center.
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        if (DeadEffect && DeadEffect.gameObject.activeSelf)
        {
            DeadEffect.UpdateAnima();
        }
        UpdateLogic();
        UpdateShowHp();
    }

    public virtual void UpdateLogic()
    {
    }

    public virtual void SetAnimaParam()
    {
        SpecialAnimaTime = 1;
    }

    public Animator GetAnimator()
    {
        return myAnimator;
    }

    /// <summary>
    /// 伤害和治疗时，执行血量变化
    /// </summary>
    public void UpdateHpNum(int num)
    {
        
        // num is signed: negative values damage and positive values heal. While health stays above
        // 0 and ShowTime is positive or -1, the bar is shown. Damage also restarts the timer, so
        // with ShowTime 2 a hit keeps the bar up for 2 seconds.
        curHp += num;

        //不为0 判断是否显示血条
        if (curHp > 0 )
        {
            if (myShowHpBar.ShowTime > 0 || myShowHpBar.ShowTime == -1)
            {
                if (num < 0)
                {
                    curShowHpTime = myShowHpBar.ShowTime;
                }
                myShowHpBar.MyHpTF.Hp.gameObject.SetActive(true);
            }

        }

    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    public virtual void SetDead() {}

    /// <summary>
    /// 怪物死亡产生道具奖励
    /// </summary>
    protected void DeadAddRewardObj()
    {
        // Drops spawn at the pivot. For random counts, integer Random.Range excludes the maximum,
        // so min 1 and max 3 spawn 1 or 2 items.
        if (addRewardObj == null || BeAddRewardObj == false)
        {
            return;
        }

        if (addRewardObj.rewardObj != null)
        {
            Vector3 pos = myTF.position;
            int num = 0;
            if (addRewardObj.BeRewardProbability)
            {
                num = Random.Range(addRewardObj.minRewardNum, addRewardObj.maxRewardNum);
            }
            else
            {
                num = addRewardObj.RewardNum;
            }

            for (int i = 0; i < num; i++)
            {
                GameObject addRew = Data.self.objectPool.SetSpawn(addRewardObj.rewardObj, pos, Quaternion.identity, null);
            }
        }
    }

    /// <summary>
    ///显示血条
    /// </summary>
    protected void UpdateShowHp()
    {
        // -1 keeps the bar up permanently. Otherwise the countdown runs every frame and hides the
        // bar once it reaches 0.
        if (myShowHpBar.ShowTime == -1)
        {
            return;
        }

        curShowHpTime -= Tool.deltaTime;
        

        if (curShowHpTime <= 0 && myShowHpBar.MyHpTF)
        {
            myShowHpBar.MyHpTF.Hp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 返回 碰撞盒的四个角坐标
    /// </summary>
    /// <returns></returns>
    public Vector3[] GetAttackArea()
    {
        // The corners lie in the y-z plane at the body center's x. Top and bottom sit at radius
        // plus half height, and the sides at plus or minus radius. Radius 0.5 and height 2 give y
        // offsets of ±1.5 and z offsets of ±0.5. The order is top-low z, top-high z, bottom-low z,
        // bottom-high z.
        Vector3[] vertexsV3 = new Vector3[4];
        vertexsV3[0] = new Vector3(bodyCenterV3.x, bodyCenterV3.y + myCapsuleCollider.radius + myCapsuleCollider.height/2, bodyCenterV3.z - myCapsuleCollider.radius);
        vertexsV3[1] = new Vector3(bodyCenterV3.x, bodyCenterV3.y + myCapsuleCollider.radius + myCapsuleCollider.height / 2, bodyCenterV3.z + myCapsuleCollider.radius);
        vertexsV3[2] = new Vector3(bodyCenterV3.x, bodyCenterV3.y - myCapsuleCollider.radius - myCapsuleCollider.height / 2, bodyCenterV3.z - myCapsuleCollider.radius);
        vertexsV3[3] = new Vector3(bodyCenterV3.x, bodyCenterV3.y - myCapsuleCollider.radius - myCapsuleCollider.height / 2, bodyCenterV3.z + myCapsuleCollider.radius);

        return vertexsV3;
    }

}
