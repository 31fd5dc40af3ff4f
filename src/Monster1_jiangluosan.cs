using UnityEngine;
using DG.Tweening;

public class Monster1_jiangluosan : Monster1
{
    public Transform jiangluosan;
    public float movedownSpeed;
    private float speed;
    Biont p;
    float m_curheigh;
    bool isonland;
    bool isentershow1over;
    bool isentershow2over;
    bool isjumpinskyover;
    public float jumpheigh;

    protected override void ToDoEnterShow()
    {
        BeInvincible = true;
        isentershow1over = false;
        isentershow2over = false;
        isjumpinskyover = false;
        speed = movedownSpeed;
        if (isDead)
        {
            return;
        }
        myAnimator.SetBool("isentershow2", false);
        myAnimator.SetBool("isjumpinsky", false);
        jiangluosan.gameObject.SetActive(true);
        shadow.gameObject.SetActive(false);
        playEnterani();
        p = Player.self;

        isonland = false;
    }
    private void playEnterani()
    {
        if (isDead)
        {
            return;
        }
        myAnimator.SetBool("isentershow1", true);
    }

    protected override void entershowupdate()
    {
        if (!p || isjumpinskyover)
        {
            return;
        }
        if (isDead)
        {
            return;
        }
        myTF.Translate(Vector3.down * speed * Tool.deltaTime);
        m_curheigh = myTF.position.y;
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (!isentershow1over && curAnimatorStateInfo.IsName("EnterShow1") && curAnimatorStateInfo.normalizedTime >= 1)
        {
            stopcurAni();
            myAnimator.SetBool("isentershow2", true);
            isentershow1over = true;
        }
        // Finishing jump_insky ends the entry: the shadow returns, state becomes Move and
        // doEnterShow is cleared so LandEnemy.Update resumes the AI.
        if (curAnimatorStateInfo.IsName("jump_insky") && curAnimatorStateInfo.normalizedTime >= 1f)
        {
            shadow.gameObject.SetActive(true);
            isjumpinskyover = true;
            stopcurAni();
            SetState(StateEnum.Move);
            doEnterShow = false;
            BeInvincible = false;
        }
        if (!isonland)
        {
            // Landing triggers above the player's feet: player y 0, collider radius 0.5 and
            // jumpheigh 2 trigger it once y drops to 2.5.
            if (m_curheigh - thisCapsuleCollider.radius - jumpheigh - p.myTF.position.y <= 0)
            {
                onland();
            }
        }
    }
    private void onland()
    {
        if (isDead)
        {
            return;
        }
        // Zero speed stops the Translate in entershowupdate from moving the body further.
        speed = 0;
        isonland = true;
        jiangluosan.gameObject.SetActive(false);
        stopcurAni();
        myAnimator.SetBool("isjumpinsky", true);
    }
    protected override void stopcurAni()
    {
        base.stopcurAni();
        myAnimator.SetBool("isjumpinsky", false);
        myAnimator.SetBool("isentershow1", false);
        myAnimator.SetBool("isentershow2", false);
        myAnimator.SetBool("isskylog", false);
        myAnimator.SetFloat("log", 0);
    }
}
