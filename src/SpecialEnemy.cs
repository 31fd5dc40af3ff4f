/*
 * A base for enemies driven by ObjectBase's OnInit, UpdateLogic and OnDispose. Each has a
 * FlyEnemyState machine mapped onto an Animator integer parameter and state names. The enemy sits
 * in Data.curSkyEnemyBionts from init to dispose. Each tick it switches between Move and Idle by
 * whether its position changed, advances finished animations, and drops a stale dialog reference.
 * It disappears once it has passed the first camera check and then leaves the camera rect. Damage
 * plays the hurt animation unless in SpecialIdle and kills the enemy at hp ≤ 0. Touching the
 * player deals attackDamage and then always kills this enemy.
 */
using System.Collections.Generic;
using KV;
using LitJson;
using UnityEngine;

public class SpecialEnemy : ObjectBase
{
    public static int ShowShoesAudioNum = 0;

    public NomalEnemyEnum nomalEnemyType;
    public FlyEnemyState curEnemyState = FlyEnemyState.T_Idle;
    public FlyDialog.FlyDialogType dialogType;
    /// <summary>
    /// The spawned dialog object; UpdateDialogAni clears it once it goes inactive.
    /// </summary>
    private GameObject FlyDialogAni;
    public Transform DialogPosTF;

    [VisibilityWithEnum("nomalEnemyType", true, (int)NomalEnemyEnum.E_Shoes)]
    public AudioClip ShoesMoveAudioClip;

    /// <summary>
    /// Reset to 0 in OnInit. While it is 0, a finished hurt always returns to Move.
    /// </summary>
    private int LastSpecialIdleLoop;
    private Vector3 lastPosition = Vector3.zero;
    /// <summary>
    /// Set the first time Tool.CheckIsOutOfCamera(myTF, 1) is true. From then on, failing
    /// CheckInCameraRect makes the enemy disappear.
    /// </summary>
    private bool BeHasInCamera = false;

    /// <summary>
    /// The order must match FlyEnemyState, because a state's value minus one indexes its name. For
    /// example, a state of value 1 reads "Idle".
    /// </summary>
    protected string[] stateNames = { "Idle", "SpecialIdle", "Move", "Hurt", "Dead", "Dialog" };

    public override void OnInit()
    {
        SetAnimaParam(FlyEnemyState.T_Move);
        Data.self.curSkyEnemyBionts.Add(this);
        LastSpecialIdleLoop = 0;
        BeHasInCamera = false;
        PlayShoesAudio(true);
    }

    public override void OnDispose()
    {
        Data.self.curSkyEnemyBionts.Remove(this);
        PlayShoesAudio(false);
    }

    public override void UpdateLogic()
    {
        CheckMoveStop();
        SetCheckAnimaState();
        UpdateDialogAni();
        if (!BeHasInCamera)
        {
            if (Tool.CheckIsOutOfCamera(myTF, 1))
            {
                BeHasInCamera = true;
            }
        }

        if (BeHasInCamera && !Tool.CheckInCameraRect(myTF, distanceCamera))
        {
            SetDisappear();
            isDead = true;
        }
    }

    private void CheckMoveStop()
    {
        // An unchanged position turns Move into Idle, and a changed one turns Idle into Move.
        // Other states are left alone.
        if (lastPosition == myTF.position)
        {
            if (curEnemyState == FlyEnemyState.T_Move)
            {
                SetAnimaParam(FlyEnemyState.T_Idle);
            }
        }
        else
        {
            if (curEnemyState == FlyEnemyState.T_Idle)
            {
                SetAnimaParam(FlyEnemyState.T_Move);
            }
        }
        lastPosition = myTF.position;
    }

    public void SetAnimaParam(FlyEnemyState newState)
    {
        curStateName = stateNames[(int)(newState - 1)];
        switch (newState)
        {
            case FlyEnemyState.T_Move:
            case FlyEnemyState.T_Hurt:
            case FlyEnemyState.T_Dead:
                // Move, Hurt and Dead are driven by the integer parameter. Idle-like states zero
                // it and force-play their clip from the start, so the clip restarts even when it
                // is already playing.
                myAnimator.SetInteger(stateValue, (int)newState);
                break;
            case FlyEnemyState.T_Idle:
            case FlyEnemyState.T_SpecialIdle:
            case FlyEnemyState.T_Dialog:
                myAnimator.SetInteger(stateValue, 0);
                myAnimator.Play(curStateName, -1, 0);
                break;
        }
        curEnemyState = newState;
        base.SetAnimaParam();
    }

    private void SetCheckAnimaState()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curEnemyState)
        {
            case FlyEnemyState.T_SpecialIdle:
                // normalizedTime counts clip loops, so SpecialIdle ends after SpecialAnimaTime
                // loops. IsName ignores the previous state's info while the transition is still
                // running.
                if (curAnimatorStateInfo.normalizedTime >= SpecialAnimaTime && curAnimatorStateInfo.IsName(stateNames[(int)(curEnemyState - 1)]))
                {
                    SetAnimaParam(FlyEnemyState.T_Move);
                }
                break;
            case FlyEnemyState.T_Move:
                break;
            case FlyEnemyState.T_Hurt:
                if (curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName(stateNames[(int)(curEnemyState - 1)]))
                {
                    // The hurt resumes SpecialIdle with the remaining loops. Example:
                    // SpecialAnimaTime 5 and LastSpecialIdleLoop 2 leave 3. SpecialAnimaTime stays
                    // reduced afterwards.
                    if (LastSpecialIdleLoop != 0 && LastSpecialIdleLoop < SpecialAnimaTime)
                    {
                        SpecialAnimaTime = SpecialAnimaTime - LastSpecialIdleLoop;
                        SetAnimaParam(FlyEnemyState.T_SpecialIdle);
                    }
                    else
                    {
                        SetAnimaParam(FlyEnemyState.T_Move);
                    }
                }
                break;
            case FlyEnemyState.T_Dialog:
                if (curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName(stateNames[(int)(curEnemyState - 1)]))
                {
                    SetAnimaParam(FlyEnemyState.T_Move);
                }
                break;
            case FlyEnemyState.T_Dead:
                if (curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName(stateNames[(int)(curEnemyState - 1)]))
                {
                    gameObject.SetActive(false);
                }
                break;
        }
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal)
    {
        if (isDead)
        {
            return;
        }
        // isDead is set before SetDead runs, so hits landing during death return early.
        UpdateHpNum(-attack);
        if (curEnemyState != FlyEnemyState.T_SpecialIdle)
        {
            SetAnimaParam(FlyEnemyState.T_Hurt);
        }
        if (curHp <= 0)
        {
            isDead = true;
            SetDead();
        }
    }

    public override void SetDead()
    {
        SetAnimaParam(FlyEnemyState.T_Dead);
        AddDeadEff();
        gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
    }

    public void AddDeadEff()
    {
        // Each dead effect spawns at its transform plus disPos, and plays its clip only when one
        // is assigned.
        for (int i = 0; i < DeadEffect.pointEffects.Length; i++)
        {
            Data.self.objectPool.SetSpawn(DeadEffect.pointEffects[i].effectObj, DeadEffect.pointEffects[i].effectPos.position + DeadEffect.pointEffects[i].disPos, Quaternion.identity);
            if (DeadEffect.pointEffects[i].effectAudioClip)
            {
                SoundEffectMgr.self.SetPlayEffectAC(DeadEffect.pointEffects[i].effectAudioClip);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Contact kills this enemy regardless of its hp.
        if (other.CompareTag("Player") && !isDead)
        {
            var tempBiont = other.gameObject.GetComponent<Biont>();
            tempBiont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON);
            isDead = true;
            SetDead();
        }
    }

    public void SetDialogAni()
    {
        // Only one dialog exists at a time; a new one spawns only when none is held or the held
        // one is inactive.
        if (FlyDialogAni && FlyDialogAni.activeSelf)
        {
            return;
        }
        FlyDialogAni = Data.self.uiPool.SetSpawn(Data.self.FlyDialogObj, myTF.position, Quaternion.identity);
        FlyDialogAni.GetComponent<FlyDialog>().SetDialog(dialogType, this);
    }

    private void UpdateDialogAni()
    {
        if (FlyDialogAni)
        {
            if (!FlyDialogAni.activeSelf)
            {
                FlyDialogAni = null;
            }
        }
    }

    private void PlayShoesAudio(bool isplay)
    {
        if (nomalEnemyType == NomalEnemyEnum.E_Shoes)
        {
        }
    }
}
