/*
 * Controls a monster carried up from below by a balloon before it becomes a Monster1 ground enemy.
 * selfinit places it at bornpoint plus bornPos with gravity off and tweens it over uptime to
 * skyidleheigh above the player, at bornpoint's z. On reaching that height it stops rising, turns
 * gravity on and becomes vulnerable, while keepcurheigh pins y. Popping the balloon in doselfdead
 * starts the fall. At the player's height it plays jump_insky and changerole hands control to
 * Monster1.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 刚出来的是天空的怪物，自己控制自己的脚本
/// 从地下，集中属性，往上运动
/// 然后被冻住，停止运动
/// 然后关掉自己的脚本，开启场景的垂直方向的怪物的脚本，等谭到地面
/// </summary>
public class Monster1_qiqiuUpType : SkyEnemy
{
    public Vector3 bornPos;
    public float skyidleheigh;//这个高度以下就开始idle
    float movedownSpeed;//飞行下降的速度
    public float uptime;
    public float falldownSpeed;//死掉后下降的速度
    public Transform ball;//破碎也是气球，为了替换刚体所以两个气球
    public Transform ballbom;
    bool isidleinsky;
    float m_curheigh;
    float speed;
    bool isonland;
    bool isfalldown;
    bool ismoveup;
    public AudioClip qiqiuBOMaudioClip;
    protected override bool selfinit()
    {
        if (isDead)
        {
            return true;
        }
        // Gravity stays off during the rise. setidleinsky turns it on at the hover height, where
        // keepcurheigh holds y each frame.
        myRigidbody.useGravity = false;
        ismoveup = true;
        isfalldown = false;
        isonland = false;
        myAnimator.SetBool("isjumpinsky", false);
        stopcurAni();
        myAnimator.SetBool("isskylog", true);
        myAnimator.SetFloat("log", 0);
        speed = movedownSpeed;
        BeInvincible = true;
        isidleinsky = false;
        Tool.SetPositionX(myTF, bornpoint.x + bornPos.x);
        Tool.SetPositionY(myTF, bornpoint.y + bornPos.y);
        Tool.SetPositionZ(myTF, bornpoint.z + bornPos.z);
        m_curheigh = myTF.position.y;
        if (ball)
        {
            ball.gameObject.SetActive(true);
        }
        // Example: bornpoint y 0, bornPos y -3, player y 0 and skyidleheigh 4 start the body at -3
        // and tween it to 4.
        domoveup();
        return true;
    }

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
            ballbom.gameObject.SetActive(false);
            ballbom.gameObject.SetActive(true);
        }
        // isfalldown lets autoMove get past its early return and apply the falldownSpeed
        // Translate.
        isfalldown = true;
        isDead = true;
        speed = falldownSpeed;
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        // The balloon leaves the sky list and attack count here. Monster1's LandEnemy.OnEnable
        // adds it to the ground list and count after landing.
        Data.self.curAttakEnemyNum--;
        Data.self.curSkyEnemyBionts.Remove(this);
        return true;
    }
    protected override void Update()
    {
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
    private void domoveup()
    {
        Biont p = Player.self;
        if (p && !p.isDead)
        {
            // The tween ends at the same height above the player that setNotwudi and setidleinsky
            // test for. Without a living player no tween starts and the body stays at its start
            // position.
            myTF.DOMove(new Vector3(p.myTF.position.x, p.myTF.position.y + skyidleheigh, bornpoint.z), uptime).OnComplete(() =>
            {
                BeInvincible = false;
            });
        }
    }
    protected override void autoMove()
    {
        Biont p = Player.self;
        if (!p)
        {
            return;
        }
        if (!ismoveup && !isfalldown)//移动时一直读取当前高度的话，会把Y的速度归0；
        {
            keepcurheigh();
        }
        if (!isDead)
        {
            setNotwudi();
            setidleinsky();
        }
        // Before the pop nothing below runs, so the body moves only by the tween, and once
        // hovering it stays pinned by keepcurheigh.
        if (!isfalldown)
        {
            return;
        }
        myTF.Translate(Vector3.down * speed * Tool.deltaTime);
        m_curheigh = myTF.position.y;
        // The isonland flag keeps onland from restarting jump_insky on every frame spent at or
        // below the player's y.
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
    /// Monster1 is enabled first, so its OnEnable sees this controller still enabled and follows
    /// the normal set-up path.
    /// </summary>
    private void changerole()
    {
        GetComponentInParent<Monster1>().enabled = true;
        GetComponentInParent<Monster1_qiqiuUpType>().enabled = false;
    }
    /// <summary>
    /// Unlike the falling type, both height checks here test upward, at or above skyidleheigh over
    /// the player, and both refresh m_curheigh from the current y.
    /// </summary>
    private void setNotwudi()
    {
        Biont p = Player.self;
        m_curheigh = myTF.position.y;
        if (p && BeInvincible)
        {
            if (m_curheigh - p.myTF.position.y >= skyidleheigh)
            {
                BeInvincible = false;
            }
        }
    }
    private void setidleinsky()
    {
        Biont p = Player.self;
        m_curheigh = myTF.position.y;
        if (p)
        {
            if (m_curheigh - p.myTF.position.y >= skyidleheigh)
            {
                ismoveup = false;
                myRigidbody.useGravity = true;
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
