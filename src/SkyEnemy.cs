/*
 * A base class for flying enemies. OnEnable lifts the spawn point by flyheigh, resets state flags
 * and runs the subclass hook selfinit. If that succeeds, it registers the enemy once in Data's sky
 * list and attack count, sets hp from the chapter level and spawns a blood bar from uiPool. Each
 * Update may remove the enemy when it is behind FollowC, hides it on a game win, and skips all
 * logic during an enter show. Otherwise it updates buffs, the blood bar and animation, then tries
 * autoattack and falls back to autoMove. setDead undoes the registration, and subclasses can
 * replace it through doselfdead.
 */
using UnityEngine;

public class SkyEnemy : Enemy
{
    /// <summary>
    /// Toggled off then on in doAttack so its effect restarts with each attack, but only when
    /// enemyattack is set.
    /// </summary>
    public GameObject qiangkoufire;
    /// <summary>
    /// Added to the spawn y in OnEnable.
    /// </summary>
    public float flyheigh;
    void OnEnable()
    {
        if (waveEffect)
        {
            waveEffect.gameObject.SetActive(false);
        }
        doEnterShow = false;
        // bornpoint keeps the ground-level spawn position from before the lift.
        bornpoint = myTF.position;
        Tool.SetPositionY(myTF, myTF.position.y + flyheigh);
        Vector3 borntf = myTF.position;
        bodyCenterV3 = new Vector3(borntf.x, borntf.y + bodyRadius, borntf.z);
        curStateType = StateEnum.Stand;
        iscanshoot = true;
        isDead = false;
        isalreadydead = false;
        anispeed = myAnimator.speed;

        turnbody();
        // If selfinit fails, the enemy stays active but is not counted or listed, and gets no hp
        // or blood bar.
        if (!selfinit())
        {
            return;
        }
        EnemyType = enemyType.SkyEnemy;
        // The Contains check keeps a re-enabled enemy that is still listed from being counted
        // twice.
        if (!Data.self.curSkyEnemyBionts.Contains(this))
        {
            Data.self.curAttakEnemyNum++;
            Data.self.curSkyEnemyBionts.Add(this);
        }
        // Example: baseblood 100, bloodadd 20 and chapter level 3 give 160.
        maxHp = baseblood + bloodadd * Data.self.GetChapterLv();
        curHp = maxHp;
        MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
        bh = MyHPTF.GetComponent<BiontHp>();
        bh.setFatherTF(this, bloodbarheigh, maxHp, HpWarningNum);
        // The bar uses sprite index 1, and its multiplier, flash and Hp children start hidden.
        bh.HpIma.sprite = bh.HpSprite[1];
        bh.HpMutipleIma.gameObject.SetActive(false);
        bh.FlashIma.gameObject.SetActive(false);
        bh.Hp.gameObject.SetActive(false);
    }
    protected virtual bool selfinit()
    {
        return true;
    }
    void OnDisable()
    {
        
    }
    protected virtual bool doselfdead()
    {
        return false;
    }
    /// <summary>
    /// A subclass returning true from doselfdead takes over death completely. The isDead guard
    /// makes repeat calls do nothing, so the counter and list are updated once per life.
    /// </summary>
    protected override void setDead()
    {
        if (doselfdead())
        {
            return;
        }
        if (isDead)
        {
            return;
        }
        isDead = true;
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        Data.self.curAttakEnemyNum--;
        Data.self.curSkyEnemyBionts.Remove(this);
        SetState(StateEnum.Dead);
        SetSpawnCoin();
        ChapterMgr.self.SetEnemyComboNum();
        Data.self.endLessAttackEnemy++;
    }

    protected virtual void autoMove()
    {
        // Movement is allowed only in these states. default(StateEnum) is the enum's zero value.
        if (curStateType == StateEnum.Stand ||
        curStateType == StateEnum.Move ||
        curStateType == StateEnum.Attack ||
        curStateType == default(StateEnum))
        {

            Vector3 followtarget;
            Biont followobj = null;
            CapsuleCollider followCapsuleCollider = null;
            // The target is a living FollowC first, then a living Player. With neither, the enemy
            // stands.
            if (FollowC.self && !FollowC.self.isDead)
            {
                followtarget = FollowC.self.transform.position;
                followobj = FollowC.self;
                followCapsuleCollider = followobj.thisCapsuleCollider;
            }
            else if (Player.self && !Player.self.isDead)
            {
                followtarget = Player.self.transform.position;
                followobj = Player.self;
                followCapsuleCollider = followobj.thisCapsuleCollider;
            }
            else
            {
                if (curStateType != StateEnum.Stand)
                {
                    SetState(StateEnum.Stand);
                }
                return;
            }
            if (!followobj || !followCapsuleCollider)
            {
                return;
            }
            // This is a z threshold. Example: target z 10, canAttackDis 5 and radii 1 and 2 give
            // 18. An enemy at z 25, or one the target cannot see, moves toward the target.
            float followheight = followtarget.z + canAttackDis + followCapsuleCollider.radius + thisCapsuleCollider.radius;
            if (transform.position.z > followheight || isoutofview(followobj))
            {
                if (curStateType != StateEnum.Attack)
                {
                    turnbody();
                    
                        if (curStateType != StateEnum.Move)
                        {
                            SetState(StateEnum.Move);
                        }
                        // Moving along local back depends on turnbody's rotation. The x coordinate
                        // snaps to the target's x each frame.
                        transform.Translate(Vector3.back * MoveSpeed * Tool.deltaTime);
                        Tool.SetPositionX(transform, followobj.transform.position.x);
                }
            }          
        }
    }
    protected virtual void Update()
    {
        // Unlike autoattack and autoMove, this removal check compares only against FollowC.
        if (!isDead && FollowC.self)
        {
            if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.follow)
            {
                if (myTF.position.z < FollowC.self.myTF.position.z)
                {
                    stopcurAni();
                    gameObject.SetActive(false);
                    gotodead();
                }
            }
        }
        if (Data.self.isGameWin)
        {
            gameObject.SetActive(false);
            if (MyHPTF)
            {
                MyHPTF.SetActive(false);
            }
        }

        if (transform && shoottarpos) //射击目标的位置与身躯中心位置
        {
            bodyCenterV3 = shoottarpos.position + capsuleColliderCenterV3;
        }
        // During an enter show, buffs, the bar, animation and AI are all skipped.
        if (doEnterShow)
        {
            return;
        }
        updateBuff();
        updateBloodBar();
        SetCheckAnimState();
        if (isDead || curStateType == StateEnum.Dizzy)
        {
            return;
        }
        if (!autoattack())
        {
            autoMove();
        }
    }
    protected virtual bool autoattack()
    {
        CapsuleCollider sourceCapsuleCollider = null;
        CapsuleCollider targetCapsuleCollider = null;

        bool isAttack = false;
        Biont checkedobj = null;
        if (FollowC.self && !FollowC.self.isDead)
        {
            checkedobj = FollowC.self;
            sourceCapsuleCollider = checkedobj.thisCapsuleCollider;
        }
        else if (Player.self && !Player.self.isDead)
        {
            checkedobj = Player.self;
            sourceCapsuleCollider = checkedobj.thisCapsuleCollider;
        }
        if (!checkedobj || !sourceCapsuleCollider)
        {
            return false;
        }
        // Outside follow mode, a target at or past this enemy's z returns true, which skips
        // autoMove without starting an attack.
        if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.follow)//甩狗模式下玩家死亡直接跳动玩家身后
        {
            if (checkedobj.myTF.position.z >= myTF.position.z)
            {
                return true;
            }
        }

        turnbody();
        targetCapsuleCollider = thisCapsuleCollider;

        // radiuBegin is the vertical offset between the two collider centres. radiuBehind is the
        // horizontal reach when the colliders touch: sqrt(|(r1+r2)² − dy²|). Example: a radius sum
        // of 5 and dy of 3 give 4.
        float radiuBegin = targetCapsuleCollider.center.y - sourceCapsuleCollider.center.y + transform.position.y - checkedobj.transform.position.y;
        float radiuBehind = Mathf.Sqrt(Mathf.Abs((targetCapsuleCollider.radius + sourceCapsuleCollider.radius) * (targetCapsuleCollider.radius + sourceCapsuleCollider.radius) - radiuBegin * radiuBegin));

        float disz = 0.0f;
        if (isfaceRight)
        {
            // The z gap is measured between the collider centres, with the sign of the z offsets
            // taken from the facing.
            disz = transform.position.z - targetCapsuleCollider.center.z - (checkedobj.transform.position.z - sourceCapsuleCollider.center.z);
        }
        else
        {
            disz = transform.position.z + targetCapsuleCollider.center.z - (checkedobj.transform.position.z + sourceCapsuleCollider.center.z);
        }
        // Both sides are truncated to int before comparing. Example: disz 8.7 becomes 8, and
        // canAttackDis 4 plus reach 4 also gives 8, so the attack fires, provided BeInCamera is
        // false.
        if ((int)Mathf.Abs(disz) <= (int)Mathf.Abs(canAttackDis + radiuBehind)&&(!BeInCamera))
        {
            attackobj = checkedobj;
            isAttack = true;
            ToAttack();
        }
        return isAttack;
    }

    /// <summary>
    /// Acts only in follow attack mode. It turns 180° when the target is ahead in +z while the
    /// enemy still has its spawn rotation, and restores selfRotation when the target is level or
    /// behind. Only the quaternions' y components are compared.
    /// </summary>
    protected void turnbody()
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.follow)//甩狗模式下玩家死亡直接跳动玩家身后
        {
            Biont attackedpos = null;
            if (FollowC.self && !FollowC.self.isDead)
            {
                attackedpos = FollowC.self;
            }
            else if (Player.self && !Player.self.isDead)
            {
                attackedpos = Player.self;
            }
            if (attackedpos)
            {
                if (attackedpos.myTF.position.z - myTF.position.z <= 0)
                {
                    if (myTF.localRotation.y != selfRotation.y)
                    {
                        myTF.localRotation = selfRotation;
                        isfaceRight = false;
                    }
                }
                else if (myTF.localRotation.y == selfRotation.y)
                {
                    myTF.Rotate(Vector3.up * 180);
                    isfaceRight = true;
                }
            }
        }

    }
    /// <summary>
    /// Switching the attack object off and on again restarts it even if it was already active.
    /// </summary>
    protected override void doAttack()
    {
        if (enemyattack)
        {
            enemyattack.gameObject.SetActive(false);
            enemyattack.gameObject.SetActive(true);
            if (qiangkoufire)
            {
                qiangkoufire.SetActive(false);
                qiangkoufire.SetActive(true);
            }
        }
    }
}
