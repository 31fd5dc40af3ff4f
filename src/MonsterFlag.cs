/*
 * A land enemy that belongs to a flag group. The monster marked isMainFlgMonster registers itself
 * with Data. Each other member looks up a captain by the current wave number and stays invincible
 * while copying the captain's moves. Once the captain is gone or dead, a follower drops its
 * invincibility and attacks or moves on its own. Update also drives the shared walk loop sound,
 * removes the monster when it falls behind the player outside follow mode, hides it on a win, and
 * updates its blood bar and animation.
 */
using UnityEngine;
public class MonsterFlag : LandEnemy{
    public bool isMainFlgMonster = false;  //是否为主要生成旗帜的怪物
    Enemy Captain;
    public AudioClip haichongsing;
    bool isSinged = false;
    public AudioClip walkaudio;
    /// <summary>
    /// A main monster resets its one-time song flag. A follower becomes invincible and takes its
    /// captain from whatever Data holds for the wave in ChapterMgr.
    /// </summary>
    protected override bool selfinit()
    {
        if (isMainFlgMonster)
        {
            isSinged = false;
            Data.self.setFlagMonster(this);
        }
        else
        {
            BeInvincible = true;
            Captain = Data.self.getFlagMonster(ChapterMgr.self.CurResucedEnemyWaveNum);
        }
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(true);
        }
        return true;
    }
    protected override void Update()
    {
        // The walk clip starts only when this monster is moving, the loop player is idle and the
        // monster is on screen. Any non-moving state calls SetPlayloopAC(false).
        if (curStateType == StateEnum.Move
            && !SoundEffectMgr.self.loopaudio.isPlaying
            && CameraMgr.self.IsInCameraView(myTF.position))
        {
            SoundEffectMgr.self.SetPlayloopAC(walkaudio);
        }
        else if (curStateType != StateEnum.Move)
        {
            SoundEffectMgr.self.SetPlayloopAC(false);
        }
        if (!isDead && Player.self)
        {
            // Outside follow attack mode, a monster whose z drops below the player's is
            // deactivated and sent down the death path.
            if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.follow)
            {
                if (myTF.position.z < Player.self.myTF.position.z)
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
        if (myTF && shoottarpos) //射击目标的位置与身躯中心位置
        {
            bodyCenterV3 = shoottarpos.position + capsuleColliderCenterV3;
        }
        updateBloodBar();
        SetCheckAnimState();

        // This runs for a main monster, or for a follower whose captain is missing or dead. In
        // that case the follower also loses its invincibility here.
        if (isMainFlgMonster || !Captain ||  Captain.isDead)
        {
            if (BeInvincible && !isMainFlgMonster)
            {
                BeInvincible = false;
            }
            if (!autoattack())
            {
                autoMove();
            }
            // The song plays at most once per init, the first frame the main monster is on screen
            // and no story dialog panel is active.
            if(isMainFlgMonster && !isSinged && CameraMgr.self.IsInCameraView(myTF.position)&&!PanelStoryDialog.bePanelActive())
            {
                isSinged = true;
                if (haichongsing)
                {
                    Data.self.SetPlayEffectAC(haichongsing);
                }
            }
        }
        else
        {
                // A follower moves while its captain moves and stands while the captain attacks.
                // In any other captain state, the follower's state is left as it is.
                if (Captain.curStateType == StateEnum.Move)
                {
                    autoMove();
                }
                else if (Captain.curStateType == StateEnum.Attack)
                {
                    if (curStateType != StateEnum.Stand)
                    {
                        SetState(StateEnum.Stand);
                    }
                }
        }

    }
    /// <summary>
    /// Taking damage only tints this monster red and triggers no other hurt reaction.
    /// </summary>
    protected override void bodyhurtshow(HurtType hurtType, Vector3 force, float debuffTm)
    {
        turnRed();
    }

}
