/*
 * Drives a ground enemy that walks toward the player along z and attacks once within reach.
 * OnEnable resets per-spawn state and lets a subclass cut set-up short through selfinit. Otherwise
 * it registers the enemy with Data.self, sets HP from the chapter level and takes a health bar
 * from the UI pool. Each Update hands control to entershowupdate during an entry show, or else
 * tries autoattack and falls back to autoMove. setDead undoes the registration once.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 地面怪物的基类(陆地怪物)
/// </summary>
public class LandEnemy : Enemy
{
    /// <summary>
    /// The parachute subclass toggles this during its entry. It is a separate reference from
    /// shadowTF, which setDead hides.
    /// </summary>
    public Transform shadow;

    /// <summary>
    /// Subclass hook run from OnEnable after the shared reset. Returning false stops OnEnable
    /// before registration, HP and health-bar set-up, which Monster1 uses to hand the object to a
    /// balloon controller.
    /// </summary>
    protected virtual bool selfinit()
    {
        return true;
    }

    void OnEnable()
    {
        if (waveEffect) { waveEffect.gameObject.SetActive(false); }
        doEnterShow = false;
        // bornpoint is taken before selfinit runs, so entry subclasses that move the object still
        // see the original spawn position.
        bornpoint = myTF.position;
        isfaceRight = false;
        bodyCenterV3 = new Vector3(myTF.position.x, myTF.position.y + bodyRadius, myTF.position.z);
        curStateType = StateEnum.Stand;
        buffcurstate = StateEnum.Non;
        iscanshoot = true;
        isDead = false;
        isalreadydead = false;
        turnbody();//调整方向。之前调整方向是在update中
        if (!selfinit())
        {
            return;
        }
        EnemyType = enemyType.LandEnemy;
        // The Contains check keeps a re-enable from adding a second list entry or counting the
        // enemy twice.
        if (!Data.self.curGroundEnemyBionts.Contains(this))
        {
            Data.self.curGroundEnemyBionts.Add(this);
            Data.self.curAttakEnemyNum++;
        }
        // HP grows linearly with chapter level: baseblood 100, bloodadd 20 and level 3 give 160.
        maxHp = baseblood + bloodadd * Data.self.GetChapterLv();
        curHp = maxHp;
        anispeed = myAnimator.speed;
        //操作血条
        MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
        bh = MyHPTF.GetComponent<BiontHp>();
        bh.setFatherTF(this, bloodbarheigh, maxHp, HpWarningNum);
        bh.HpIma.sprite = bh.HpSprite[1];
        bh.HpMutipleIma.gameObject.SetActive(false);
        bh.FlashIma.gameObject.SetActive(false);
        bh.Hp.gameObject.SetActive(false);
    }
    void OnDisable()
    {

    }

    protected override void setDead()
    {
        // The isDead guard keeps a second death call from decrementing the counters or spawning
        // coins again.
        if (isDead)
        {
            return;
        }
        isDead = true;
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(false);
        }
        Data.self.curAttakEnemyNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        SetState(StateEnum.Dead);
        SetSpawnCoin();
        ChapterMgr.self.SetEnemyComboNum();
        Data.self.endLessAttackEnemy++; 
    }

    /// <summary>
    /// Returns true when this frame's AI is handled here, so Update skips autoMove. Only a living
    /// Player.self is targeted.
    /// </summary>
    protected virtual bool autoattack()
    {
        bool isAttackFlag = false;
        Biont bionttarget = null;
        if (Player.self && !Player.self.isDead)
        {
            bionttarget = Player.self;
        }
        if (!bionttarget)
        {
            return false;
        }
        // Outside gate attack mode, a player at or beyond this enemy's z makes this return true
        // without attacking, so the enemy neither attacks nor moves.
        if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.GateEnemy)
        {
            if (bionttarget.myTF.position.z >= myTF.position.z)
            {
                return true;
            }
        }
        turnbody();
        CapsuleCollider playerCapsule = ((Player)bionttarget).thisCapsuleCollider;
        CapsuleCollider selfCapsule = thisCapsuleCollider;
        // Reach widens by the capsules' overlap: with radii 0.5 and 0.5 and a vertical offset of
        // 0.6, YrangeF is sqrt(1 - 0.36) = 0.8; Abs keeps the root defined for larger offsets.
        float dealtaYF = (selfCapsule.center.y - playerCapsule.center.y + myTF.position.y - bionttarget.myTF.position.y);
        float YrangeF = Mathf.Sqrt(Mathf.Abs((selfCapsule.radius + playerCapsule.radius) * (selfCapsule.radius + playerCapsule.radius) - dealtaYF * dealtaYF));
        float DisF = 0f;
        if (isfaceRight)
        {
            DisF = myTF.position.z - (selfCapsule.center.z) - (bionttarget.myTF.position.z - playerCapsule.center.z);
        }
        else
        {
            DisF = myTF.position.z + (selfCapsule.center.z) - (bionttarget.myTF.position.z + playerCapsule.center.z);
        }
        // Both sides are truncated to int: canAttackDis 1 plus 0.8 gives 1, so any DisF below 2
        // qualifies. BeInCamera must also be false.
        if ((int)Mathf.Abs(DisF) <= (int)Mathf.Abs(canAttackDis + YrangeF) && !BeInCamera)
        {
            attackobj = bionttarget;
            isAttackFlag = true;
            ToAttack();
        }
        return isAttackFlag;
    }
    /// <summary>
    /// Acts only in Stand, Move or Attack. Without a living player the enemy drops to Stand.
    /// </summary>
    protected virtual void autoMove()
    {
        if (curStateType == StateEnum.Stand || curStateType == StateEnum.Move || curStateType == StateEnum.Attack)
        {
            Vector3 targetPos;
            Biont bionttarget = null;
            if (Player.self && !Player.self.isDead)
            {
                targetPos = Player.self.myTF.position;
                bionttarget = Player.self;
            }
            else
            {
                if (curStateType != StateEnum.Stand)
                {
                    SetState(StateEnum.Stand);
                }
                return;
            }
            // Player z 0, canAttackDis 1 and radii 0.5 each give stopdis 2. An enemy at 2.3 keeps
            // walking; at or below 2 it halts unless isoutofview is true.
            float stopdis = targetPos.z + canAttackDis + ((Player)bionttarget).thisCapsuleCollider.radius + thisCapsuleCollider.radius;
            if (myTF.position.z <= stopdis && !isoutofview(bionttarget))
            {
                return;
            }
            if (curStateType != StateEnum.Attack)
            {
                turnbody();
                if (curStateType != StateEnum.Move)
                {
                    SetState(StateEnum.Move);
                }
                // Translate works in local space, so after turnbody's 180 degree turn Vector3.back
                // moves toward +z. x is then snapped to the player's x.
                myTF.Translate(Vector3.back * MoveSpeed * Tool.deltaTime);
                Tool.SetPositionX(myTF, bionttarget.myTF.position.x);
            }
        }
    }
    /// <summary>
    /// 调整怪物朝向，之前是在update中，
    /// </summary>
    protected void turnbody()
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.GateEnemy)
        {
            Player temp = Player.self;
            if (temp)
            {
                if (temp.myTF.position.z - myTF.position.z <= 0)
                {
                    if (myTF.localRotation.y != selfRotation.y)
                    {
                        myTF.localRotation = selfRotation;
                    }
                    isfaceRight = false;
                }
                else
                {
                    if (myTF.localRotation.y == selfRotation.y)
                    {
                        myTF.Rotate(Vector3.up * 180);
                    }
                    isfaceRight = true;
                }
            }
        }
    }

    protected virtual void entershowupdate()
    {

    }
    protected virtual void Update()
    {
        if (!isDead && Player.self)
        {
            if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.GateEnemy)
            {
                if (myTF.position.z < Player.self.myTF.position.z)
                {
                    stopcurAni();
                    this.gameObject.SetActive(false);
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
        if (myTF && shoottarpos)
        {
            bodyCenterV3 = shoottarpos.position + capsuleColliderCenterV3;
        }
        updateBloodBar();
        // During an entry show only entershowupdate runs; animation checks, buffs and the AI wait
        // until a subclass clears doEnterShow.
        if (doEnterShow)
        {
            entershowupdate();
            return;
        }
        SetCheckAnimState();
        updateBuff();
        if (isDead || curStateType == StateEnum.Dizzy)
        {
            return;
        }
        if (!autoattack())
        {
            autoMove();
        }
    }

    /// <summary>
    /// 地面怪物 不做身体广播攻击 
    /// </summary>
    protected override void doAttack()
    {

    }

}
