/*
 * Drives a boss's throw attack, which spawns enemies while the boss plays a fixed series of
 * animator clips. SetStart must run first: it binds the boss, its animator and the attack
 * controller, then plays the opening clip. After that, each call to UpdateAnima moves the state
 * machine forward: the opening clip, then one ThrowCons entry after another, then a hand-off to
 * the boss's sky-move state. In left/right mode an entry's enemies spawn once its clip reaches a
 * set point. In back mode (BeThrowBack) they spawn one by one after per-enemy delays.
 */
using UnityEngine;
using KV;

public class BossFly_AttackThrow : MonoBehaviour {

    /// <summary>
    /// Selects the mode: false gives left/right throws timed by the animation, true gives back
    /// throws timed by per-enemy delays and an extra AttackEnd clip.
    /// </summary>
    public bool BeThrowBack = false;
    [VisibilityWithBool("BeThrowBack", false)]
    public GameObject throwLeft;
    [VisibilityWithBool("BeThrowBack", false)]
    public GameObject throwRight;
	[VisibilityWithBool("BeThrowBack", false)]
    public GameObject throwHandAni;


    [VisibilityWithBool("BeThrowBack", true)]
    public GameObject throwBack;
    [VisibilityWithBool("BeThrowBack", true)]
    public GameObject throwBackAni;

    /// <summary>
    /// Half-height of the random vertical spread for spawn points: a value of 2 places enemies
    /// anywhere from 2 below to 2 above the anchor's y.
    /// </summary>
    public float CreateEnemyYRange;
    public AttackThrow[] ThrowCons;
    /// <summary>
    /// Index of the ThrowCons entry being played; once it reaches ThrowCons.Length, UpdateThrow
    /// does nothing.
    /// </summary>
    private int curThrowI = 0;
    /// <summary>
    /// Index of the next enemy to spawn within the current entry; it returns to 0 whenever a new
    /// entry starts.
    /// </summary>
    private int curThrowEnemyI = 0;
    private ThrowState curThrowState;
    private string curThrowName;
    private BossFly_AttackControl attackControl;
    /// <summary>
    /// Indexed by ThrowState value minus one, so a state with value 1 plays Attack1Start; the order
    /// of this array must follow the enum.
    /// </summary>
    public static string[] aniName = { "Attack1Start", "AttackLeft","AttackRight", "AttackIdle",  "Attack2Start","AttackBack" ,"AttackEnd" };
    private BossFly bossTarget;
    private Animator myAnimator;
    private AnimatorStateInfo animaInfo;
    /// <summary>
    /// Countdown used only in back mode; SetStart does not reset it, so a new attack starts with
    /// whatever value is left.
    /// </summary>
    private float throwDelayTime = 0f;
    /// <summary>
    /// initialization
    /// </summary>
    public void SetStart(BossFly _bossTarget, BossFly_AttackControl attackcontrol)
    {
        curThrowI = 0;
        curThrowEnemyI = 0;
        bossTarget = _bossTarget;
        myAnimator = bossTarget.GetAnimator();
        attackControl = attackcontrol;
       
        // The opening clip depends on the mode; UpdateAnima waits for it to finish before the
        // first ThrowCons entry begins.
        SetAnimaParam(BeThrowBack ? ThrowState.ThrowStart2 : ThrowState.ThrowStart1);
    }
    /// <summary>
    /// Records the state, then restarts its clip at normalized time 0, so a state entered twice in
    /// a row still replays from the start.
    /// </summary>
    private void SetAnimaParam(ThrowState newThrow)
    {
        curThrowState = newThrow;
        curThrowName = aniName[(int)newThrow - 1];
        myAnimator.Play(curThrowName, -1, 0);
        // The back-throw effect object is visible only during AttackBack, and the gas sound plays
        // each time that state is entered.
        if (curThrowName.Equals("AttackBack"))
        {
            if (throwBackAni) throwBackAni.SetActive(true);
			SoundEffectMgr.self.SetPlayEffectAC(bossTarget.GasAudioClip);
        }
        else
        {
            if (throwBackAni) throwBackAni.SetActive(false);
        }
    }
    /// <summary>
    /// Expects the animator's current state info on every frame; each check also uses IsName, so a
    /// frame still blending from the previous clip is not taken as the new one.
    /// </summary>
    public void UpdateAnima(Animator animator, AnimatorStateInfo stateInfo)
    {
        animaInfo = stateInfo;
        switch(curThrowState)
        {
            case ThrowState.ThrowStart1:
            case ThrowState.ThrowStart2:
                if (animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
                {
                    // The opening clip has finished, so the first entry's clip starts (curThrowI
                    // is 0 after SetStart).
                    SetAnimaParam(ThrowCons[curThrowI].throwState);
                }
                break;
            case ThrowState.ThrowEnd:
                if (animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
                {
                    // Only back mode reaches ThrowEnd; when AttackEnd finishes, control goes back
                    // to the boss.
                    bossTarget.SetAnimaParam(BossFlyState.T_SkyMove);
                }
                break;
            default:
                UpdateThrow();
                break;
        }
    }
    private void UpdateThrow()
    {
        if (curThrowI >= ThrowCons.Length) return;
        throwDelayTime -= Tool.deltaTime;
        // Can spawn several enemies in one frame. In left/right mode the time check stays true, so
        // all of an entry's enemies appear together. In back mode a zero ThrowNextTime lets the
        // next one follow at once.
        while (curThrowEnemyI < ThrowCons[curThrowI].ThrowEnemys.Length)
        {
            if (CheckThrowEnemy())
            {
                AddThrowEnemy(ThrowCons[curThrowI]);
            }else
            {
                break;
            }
            curThrowEnemyI += 1;
        }
        // Checked after spawning, so an entry that ends on the same frame as its last spawn still
        // sends that enemy.
        if(CheckThrowEnd())
        {
            curThrowI += 1;
            if (curThrowI >= ThrowCons.Length)
            {
                // Left/right mode hands control back to the boss at once, while back mode first
                // plays AttackEnd.
                if (!BeThrowBack)
                    bossTarget.SetAnimaParam(BossFlyState.T_SkyMove);
                else SetAnimaParam(ThrowState.ThrowEnd);
                return;
            }
            curThrowEnemyI = 0;
            SetAnimaParam(ThrowCons[curThrowI].throwState);
        }
    }
    /// <summary>
    /// There are three ways an entry can end. An idle entry ends after loopTimes plays of its clip
    /// (2 means normalized time 2.0). A left/right entry ends after one full play. A back entry
    /// ends once all its enemies are spawned.
    /// </summary>
    private bool CheckThrowEnd()
    {
        if (ThrowCons[curThrowI].throwState == ThrowState.ThrowIdle && animaInfo.normalizedTime >= ThrowCons[curThrowI].loopTimes 
            && animaInfo.IsName(curThrowName))
            return true;
        if (!BeThrowBack && animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
            {
                return true;
            }
        if(BeThrowBack && curThrowEnemyI >= ThrowCons[curThrowI].ThrowEnemys.Length)
        {
            return true;
        }
        return false;
    }
    private bool CheckThrowEnemy()
    {
        // Idle entries never spawn anything; they only pause for their loop count.
        if (curThrowState == ThrowState.ThrowIdle || curThrowEnemyI >= ThrowCons[curThrowI].ThrowEnemys.Length) return false;
        if (!BeThrowBack)
        {
            // ThrowAniTimes is a normalized clip time: 0.4 releases the enemies 40% of the way
            // through the throw clip.
            if (animaInfo.normalizedTime >= ThrowCons[curThrowI].ThrowAniTimes && animaInfo.IsName(curThrowName))
            {
                return true;
            }
        }else
        {
            if(throwDelayTime <= 0)
            {
                // The delay is taken from the enemy being spawned now, so its ThrowNextTime is the
                // wait before the next enemy.
                throwDelayTime = ThrowCons[curThrowI].ThrowEnemys[curThrowEnemyI].ThrowNextTime;
                return true;
            }
        }
        return false;
    }
    private void AddThrowEnemy(AttackThrow attachThrow)
    {
        if (attachThrow.ThrowEnemys.Length <= 0 && curThrowEnemyI >= attachThrow.ThrowEnemys.Length) return;
        Vector3 throwPos = Vector3.zero;
        // Left and right states use their own anchors; every other state uses throwBack.
        if(curThrowState == ThrowState.ThrowLeft)
        {
            throwPos = throwLeft.transform.position;
        } else if(curThrowState == ThrowState.ThrowRight)
        {
            throwPos = throwRight.transform.position;
        }else
        {
            throwPos = throwBack.transform.position;
        }
        // x comes from the boss, y from the anchor plus random spread, and z from the anchor.
        throwPos.Set(bossTarget.myTF.position.x, throwPos.y + Random.Range(-CreateEnemyYRange, CreateEnemyYRange), throwPos.z);
		if (throwHandAni)
            Data.self.objectPool.SetSpawn(throwHandAni, throwPos, Quaternion.identity);
        // The spawned enemy's MovePathControl, if it has one, receives this entry's extra paths
        // for the same enemy index.
        GameObject objEnemy = Data.self.objectPool.SetSpawn(attachThrow.ThrowEnemys[curThrowEnemyI].nomalEnemy, throwPos, Quaternion.identity);
        MovePathControl movePath = objEnemy.GetComponent<MovePathControl>();
        if (movePath)
        {
            movePath.SetInit(attachThrow.ThrowEnemys[curThrowEnemyI].addMovePaths);
        }
    }
}
