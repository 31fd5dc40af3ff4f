/*
 * Plays a jumping entry: the monster is shifted by toBornPos, then tweened back to bornpoint over
 * jumpstime along an arc that rises jumpsheigh and falls. It stays invincible until the x tween
 * completes.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 跳着进场的类型
/// </summary>
public class Monster1_jump : Monster1
{
    public Vector3 toBornPos;
    public float jumpstime;
    public float jumpsheigh;
    Vector3 tojumppos;
    protected override void ToDoEnterShow()
    {
        BeInvincible = true;
        // bornpoint was stored by LandEnemy.OnEnable before this offset, so the tweens return to
        // the real spawn.
        tojumppos = myTF.position + toBornPos;
        myTF.position = tojumppos;
        playEnterani();
        doEnterJump();

    }

    private void doEnterJump()
    {
        myTF.DOMoveY(myTF.position.y + jumpsheigh, jumpstime / 2).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            myTF.DOMoveY(bornpoint.y, jumpstime / 2).SetEase(Ease.InQuad);
        });
        myTF.DOMoveZ(bornpoint.z, jumpstime);
        myTF.DOMoveX(bornpoint.x, jumpstime).OnComplete(() =>
        {
            myAnimator.SetBool("isentershow", false);
            doEnterShow = false;
            BeInvincible = false;
        });
    }
    private void playEnterani()
    {
        myAnimator.SetBool("isentershow", true);
    }
}
