/*
 * Configures the concrete ground monster by type. Normal monsters finish LandEnemy set-up
 * directly, balloon types hand the object to a balloon controller first, and jump and parachute
 * types start an entry show. While a balloon controller is active this component stays disabled
 * and routes hits and the body center to it. The controller re-enables this component after
 * landing, so LandEnemy.OnEnable runs again.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 示例
/// </summary>
public class Monster1 : LandEnemy
{
    /// <summary>
    /// 这个怪物挂在一个空的结点上，模型以局部坐标的形式挂在下面，这样体现了下摆动画的效果
    /// </summary>
    public Transform Model;
    /// <summary>
    /// Selects the branch selfinit takes on each enable.
    /// </summary>
    public MonsterType monstertype = MonsterType.nomal;
    public Transform zhuajieffect;
    public enum MonsterType
    {
        /// <summary>
        /// 正常一般的怪物
        /// </summary>
        nomal,
        /// <summary>
        /// 热气球（上层）
        /// </summary>
        ballonUptype,
        /// <summary>
        /// 热气球（下层）
        /// </summary>
        ballonDowntype,
        /// <summary>
        /// 进场跳的类型
        /// </summary>
        jump,
        /// <summary>
        /// 降落伞
        /// </summary>
        jiangluosan,
    }
    /// <summary>
    /// If the balloon controller in the parent is still disabled, this swaps to it and returns
    /// false, so LandEnemy.OnEnable skips registration. When the controller later re-enables this
    /// component, the controller is still enabled at that moment, so the check fails and set-up
    /// takes the normal path.
    /// </summary>
    protected override bool selfinit()
    {
        if (zhuajieffect)
        {
            zhuajieffect.gameObject.SetActive(false);
        }
        if (monstertype == MonsterType.ballonDowntype)
        {
            Monster1_qiqiu ball = GetComponentInParent<Monster1_qiqiu>();
            if (ball && !ball.enabled)
            {
                GetComponentInParent<Monster1>().enabled = false;
                ball.enabled = true;
                return false;
            }
        }
        else if (monstertype == MonsterType.ballonUptype)
        {
            Monster1_qiqiuUpType ball = GetComponentInParent<Monster1_qiqiuUpType>();
            if (ball && !ball.enabled)
            {
                GetComponentInParent<Monster1>().enabled = false;
                ball.enabled = true;
                return false;
            }
        }
        else if (monstertype == MonsterType.jump)
        {
            doEnterShow = true;
            ToDoEnterShow();
            return true;
        }
        else if (monstertype == MonsterType.jiangluosan)
        {
            doEnterShow = true;
            ToDoEnterShow();
            return true;
        }
        if (Model)
        {
            // (0, 1, 0, 0) is a 180 degree turn about the y axis.
            Model.localRotation = new Quaternion(0, 1, 0, 0);
        }
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(true);
        }
        return true;
    }
    protected virtual void ToDoEnterShow()
    {

    }
    /// <summary>
    /// While this component is disabled, hits go to the active balloon controller as HurtType.Red
    /// with no debuff, whatever type came in, and false is returned here.
    /// </summary>
    protected override bool iscanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0.0f, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        if (!GetComponent<Monster1>().enabled)
        {
            if (monstertype == MonsterType.ballonDowntype)
            {
                Monster1_qiqiu ball = GetComponentInParent<Monster1_qiqiu>();
                if (ball && ball.enabled)
                {
                    ball.SetReceiveAttack(attack, force, isCrit, HurtType.Red, 0f);
                }
            }
            else if (monstertype == MonsterType.ballonUptype)
            {
                Monster1_qiqiuUpType ball = GetComponentInParent<Monster1_qiqiuUpType>();
                if (ball && ball.enabled)
                {
                    ball.SetReceiveAttack(attack, force, isCrit, HurtType.Red, 0f);
                }
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Lets aiming follow the balloon controller's body center during the balloon phase; otherwise
    /// returns this enemy's own.
    /// </summary>
    public override Vector3 getbodyCenterV3()
    {
        if (!GetComponent<Monster1>().enabled)
        {
            if (monstertype == MonsterType.ballonDowntype)
            {
                Monster1_qiqiu ball = GetComponentInParent<Monster1_qiqiu>();
                if (ball && ball.enabled)
                {
                    return ball.bodyCenterV3;
                }
            }
            else if (monstertype == MonsterType.ballonUptype)
            {
                Monster1_qiqiuUpType ball = GetComponentInParent<Monster1_qiqiuUpType>();
                if (ball && ball.enabled)
                {
                    return ball.bodyCenterV3;
                }
            }
        }
        return bodyCenterV3;
    }
    /// <summary>
    /// Also clears the entry and sky animator parameters that the subclasses and balloon
    /// controllers set.
    /// </summary>
    protected override void stopcurAni()
    {
        base.stopcurAni();
        myAnimator.SetBool("isjumpinsky", false);
        myAnimator.SetBool("isentershow", false);
        myAnimator.SetBool("isskylog", false);
        myAnimator.SetFloat("log", 0);
    }
}
