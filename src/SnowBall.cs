/*
 * A land enemy whose attack hits Player.self for attackhurtval and then kills itself on the spot.
 * gotodead hides the blood bar, runs godead's bookkeeping and plays the death clip. godead
 * decrements the attack count, removes the enemy from the ground list, spawns coins, bumps the
 * combo, starts the death coroutine and bumps the endless kill count.
 */
using UnityEngine;

public class SnowBall : LandEnemy {

    protected override void ToAttack()
    {
        if (!isDead)
        {
            if(Player.self)
            {
                Player.self.SetReceiveAttack(attackhurtval, Vector3.zero, false, attacktype);
            }
            gotodead();
        }
    }       

    /// <summary>
    /// godead itself does not check isDead, so each call repeats the counter changes. ToAttack
    /// guards its own call with isDead.
    /// </summary>
    private void godead()
    {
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
        SetSpawnCoin();
        ChapterMgr.self.SetEnemyComboNum();
        StartCoroutine(StartDead());
        Data.self.endLessAttackEnemy++;
    }

    protected override void gotodead()
    {
        bh.Hp.gameObject.SetActive(false);
        if (MyHPTF)
        {
            MyHPTF.SetActive(false);
        }
        godead();
        Data.self.SetPlayEffectAC(DeadAudioClip);
    }
}
