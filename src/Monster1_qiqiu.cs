/*
 * Controls a monster carried down from the sky by a balloon before it becomes a Monster1 ground
 * enemy. It spawns bornheigh above the player, sinks at movedownSpeed, loses invincibility below
 * nowudiheigh and hovers once within skyidleheigh. When doselfdead pops the balloon it falls at
 * falldownSpeed and lands at the player's height. It then plays jump_insky, after which changerole
 * enables the Monster1 in the parent and disables this controller.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 刚出来的是天空的怪物，自己控制自己的脚本
/// 然后会掉到地上
/// 然后关掉自己的脚本，开启场景的垂直方向的怪物的脚本，等谭到地面
/// </summary>
public class Monster1_qiqiu : SkyEnemy
{
    public float bornheigh;//出生高度
    public float skyidleheigh;//这个高度以下就开始idle
    public float nowudiheigh;//这个高度以下就不无敌了
    public float movedownSpeed;//飞行下降的速度
    public float falldownSpeed;//死掉后下降的速度
    public Transform ball;//破碎也是气球，为了替换刚体所以两个气球
    public Transform ballbom;
    Vector3 ToChangePos;
    bool isidleinsky;
    float m_curheigh;
    float speed;
    bool isonland;
    public AudioClip qiqiuBOMaudioClip;
    /// <summary>
    /// Positions relative to the player only when one is alive; otherwise the current position is
    /// kept. Example: player y 0, bornheigh 10, nowudiheigh 6 and skyidleheigh 4 spawn at 10, turn
    /// vulnerable at 6 and hover at 4.
    /// </summary>
    protected override bool selfinit()
    {
        if (isDead)
        {
            return true;
        }
        isonland = false;
        myAnimator.SetBool("isjumpinsky", false);
        stopcurAni();
        myAnimator.SetBool("isskylog", true);
        myAnimator.SetFloat("log", 0);
        speed = movedownSpeed;
        BeInvincible = true;
        isidleinsky = false;
        Biont p = Player.self;
        if (p && !p.isDead)
        {
            ToChangePos = p.myTF.position;
            Tool.SetPositionX(myTF, p.myTF.position.x);
            Tool.SetPositionY(myTF, p.myTF.position.y + bornheigh);
        }
        m_curheigh = myTF.position.y;
        if (ball)
        {
            ball.gameObject.SetActive(true);
        }
        return true;
    }

    /// <summary>
    /// Pops the balloon rather than ending the monster: it leaves the sky list and the attack count
    /// here. Monster1's LandEnemy.OnEnable adds it back to the ground list and count after landing.
    /// </summary>
    protected override bool doselfdead()
    {
        if (isDead)
        {
            return false;
        }
        if (qiqiuBOMaudioClip)
        {
            Data.self.SetPlayEffectAC(qiqiuBOMaudioClip);
        }
        if (ball)
        {
            ball.gameObject.SetActive(false);
        }
        if (ballbom)
        {
            // Deactivating then reactivating restarts ballbom even if it was already active.
            ballbom.gameObject.SetActive(false);
            ballbom.gameObject.SetActive(true);
        }
        isDead = true;
        speed = falldownSpeed;
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        Data.self.curAttakEnemyNum--;
        Data.self.curSkyEnemyBionts.Remove(this);
        return true;
    }

    protected override void Update()
    {
        if (!isDead && FollowC.self)
        {
            if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.GateEnemy)
            {
                // Outside gate attack mode, an enemy behind the FollowC object's z is deactivated
                // and sent to gotodead.
                if (myTF.position.z < FollowC.self.myTF.position.z)
                {
                    stopcurAni();
                    this.gameObject.SetActive(false);
                    gotodead();
                }
            }
        }
        Data a = Data.self;
        if (!a)
        {
            return;
        }
        if (a.isGameWin)
        {
            gameObject.SetActive(false);
            if (MyHPTF)
            {
                MyHPTF.SetActive(false);
            }
        }
        SetBeInCamera();
        if (isstandby)
        {
            return;
        }
        updateBloodBar();
        if (transform && shoottarpos)
        {
            bodyCenterV3 = shoottarpos.position + capsuleColliderCenterV3;
        }
        autoMove();
    }

    protected override void autoMove()
    {
        Biont p = Player.self;
        if (!p)
        {
            return;
        }
        // Resetting y to the stored height first undoes vertical movement applied elsewhere since
        // the last frame, so only the Translate below changes height.
        keepcurheigh();
        // setNotwudi runs before setidleinsky, so if skyidleheigh exceeds nowudiheigh the monster
        // hovers while still invincible. Both run only while alive: after the pop setidleinsky
        // stops zeroing speed, so falldownSpeed takes effect.
        if (!isDead)
        {
            setNotwudi();
            setidleinsky();
        }
        myTF.Translate(Vector3.down * speed * Tool.deltaTime);
        m_curheigh = myTF.position.y;
        if (m_curheigh - p.myTF.position.y <= 0 && !isonland)
        {
            onland();
        }

        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.IsName("jump_insky") && curAnimatorStateInfo.normalizedTime >= 1f)
        {
            myAnimator.SetBool("isjumpinsky", false);
            SetState(StateEnum.Stand);
            changerole();
        }
    }
    private void onland()
    {
        speed = 0;
        isonland = true;
        myAnimator.SetBool("isskylog", false);
        stopcurAni();
        myAnimator.SetBool("isjumpinsky", true);
    }
    /// <summary>
    /// Monster1 is enabled first, so its OnEnable runs while this controller is still enabled and
    /// takes the normal set-up path.
    /// </summary>
    private void changerole()
    {
        GetComponentInParent<Monster1>().enabled = true;
        GetComponentInParent<Monster1_qiqiu>().enabled = false;
    }
    private void setNotwudi()
    {
        Biont p = Player.self;
        if (p && BeInvincible)
        {
            if (m_curheigh - p.myTF.position.y <= nowudiheigh)
            {
                BeInvincible = false;
            }
        }
    }
    private void setidleinsky()
    {
        Biont p = Player.self;
        if (p)
        {
            if (m_curheigh - p.myTF.position.y <= skyidleheigh)
            {
                speed = 0;
                myAnimator.SetFloat("log", 1);
            }
        }
    }
    /// <summary>
    /// 保持当前的高度
    /// </summary>
    private void keepcurheigh()
    {
        Tool.SetPositionY(myTF, m_curheigh);
    }
    protected override void bodyhurtshow(HurtType hurtType, Vector3 force, float debuffTm)
    {

    }
    protected override void stopcurAni()
    {
        base.stopcurAni();
        myAnimator.SetBool("isjumpinsky", false);
        myAnimator.SetBool("isentershow", false);
        myAnimator.SetBool("isskylog", false);
        myAnimator.SetFloat("log", 0);
    }
}
