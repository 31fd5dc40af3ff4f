/*
 * Sequences the fly-mode enemy waves while Data.self.beFlyModel is set, FlyShootModel is in
 * Fly_Run and neither the player nor the companion is dead. Each frame it activates the next
 * FlyEnemyWaveCreat once the current one reports over and the next one's waitTime has passed. It
 * declares the game won when the last wave reports over.
 */
using UnityEngine;

public class FlyEnemyWave : MonoBehaviour {
    public FlyEnemyWaveCreat[] enemyCreatWaves;
    float flyTime;
    int curEnemyWaveIndex;
    FlyEnemyWaveCreat curEnemyCreatWave;
	// Update is called once per frame
	void Update ()
    {
        if (Data.self.isGameWin || !Data.self.beFlyModel||FlyShootModel.self.curFlyModelState!=FlyModelState.Fly_Run)
            return;

        if (Data.self.isGameOver)
            return;

        if (Player.self == null || Player.self.isDead || FollowC.self == null || FollowC.self.isDead)
        {
            return;
        }
        CreateEnemy();
        if (CheckEnemyWaveOver())
        {
            Data.self.isGameWin = true;
            
            if (GamePanel.self)
            {
                GamePanel.self.showGameWin();
            }
        }
	}

    /// <summary>
    /// 波数刷新完毕
    /// </summary>
    /// <returns></returns>
    bool CheckEnemyWaveOver()
    {
       // An empty array with no current wave counts as over at once, so the game is won on the
       // first running frame.
       if(curEnemyWaveIndex>=enemyCreatWaves.Length)
       {
           if(curEnemyCreatWave==null||curEnemyCreatWave.BeCreatWaveOver())
           {
               return true;
           }
       }
        return false;
    }

    /// <summary>
    /// 创建怪物
    /// </summary>
    void CreateEnemy()
    {
        if(curEnemyWaveIndex>=enemyCreatWaves.Length)
            return;

        if(curEnemyCreatWave!=null)
        {
            if (!curEnemyCreatWave.BeCreatWaveOver())
            {
                return;
            }
        }

        // The delay counts only after the previous wave is over: with waitTime 3, the next wave
        // starts about three seconds later, and the old wave object is turned off.
        flyTime += Time.deltaTime;
        FlyEnemyWaveCreat creat = enemyCreatWaves[curEnemyWaveIndex];

        if (flyTime < creat.waitTime)
            return;

        creat.gameObject.SetActive(true);

        if (curEnemyCreatWave)
        {
            curEnemyCreatWave.gameObject.SetActive(false);
        }
        curEnemyCreatWave = creat;
        flyTime = 0;
        curEnemyWaveIndex++;
    }
   

}
