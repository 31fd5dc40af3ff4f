/*
 * Spawns a chapter's enemy waves one enemy at a time in front of the player and turns itself off
 * once every wave is spent. Update counts down the spawn timer and calls CreatEnemy whenever the
 * timer has run out and no blocking enemy is alive. CreatEnemy either spawns the wave's next enemy
 * or, when the wave is fully spawned, checks whether it may move on to the next wave. The wave and
 * enemy indices, the timer and the tracked enemies are shared state that OnEnable resets on each
 * activation.
 */
using UnityEngine;

public class Boss1CallMonster : MonoBehaviour {
    Biont specialBiont;
    Biont deadCreatBiont;
    Biont LastBiontOfWave;
    bool ishaveSpecialBiont;
    bool isDeadCreat;
    float WaitTime;
    int CurWaveI;   
    int CurBiontCreatI;

    Vector3 creatPos;
    ChapterMgr.Wave[] EnemyWaves;

    void OnEnable() {
        CurWaveI = 0;
        CurBiontCreatI = 0;
        WaitTime = 0;
        specialBiont = null;
        deadCreatBiont = null;
        LastBiontOfWave = null;
        isDeadCreat = false;
        ishaveSpecialBiont = false;
        // Endless mode always takes its waves from chapter slot 2, not from the selected chapter.
        if (Data.self.endlessMode) {
            EnemyWaves = ChapterMgr.self.chaptersCtrl[2].EnemyWaves;
        }
        else {
            EnemyWaves = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].EnemyWaves;
        }
    }

    void Start() {

    }


    void Update() {
        // LastBiontOfWave stays null until a wave's final enemy has spawned, so the timer runs
        // freely until then and afterwards pauses while that enemy lives.
        if (LastBiontOfWave == null || LastBiontOfWave.isDead) {
            WaitTime -= Tool.deltaTime;
        }
        // A spawn marked isDeadCreat blocks all further spawning until that enemy dies or is gone.
        if (isDeadCreat) {
            if (deadCreatBiont == null || deadCreatBiont.isDead) {
                isDeadCreat = false;
                deadCreatBiont = null;
            }
        }
        // Once a wave is fully spawned, this runs every frame and polls CreatEnemy for the
        // wave-advance check.
        if (WaitTime <= 0 && !isDeadCreat) {
            CreatEnemy();
        }
    }

    void CreatEnemy() {
        if (CurWaveI < EnemyWaves.Length) {
            if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length) {
                // The spawn point is offset along world z from the player; for example, a camera z
                // area of 40 and CreatPositionOfView of 0.5 place the enemy 20 units ahead.
                creatPos = Player.self.myTF.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                Biont theBiont = Data.self.objectPool.SetSpawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity).GetComponent<Biont>();
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isSpecialEnemy) {
                    specialBiont = theBiont;
                    ishaveSpecialBiont = true;
                }
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isDeadCreat) {
                    WaitTime = 0;
                    isDeadCreat = true;
                    deadCreatBiont = theBiont;
                }
                else {
                    // For example, NextTime 2 gives about two seconds, counted through
                    // Tool.deltaTime, before the next spawn.
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
                    isDeadCreat = false;

                }

                CurBiontCreatI++;

                if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length) {
                    LastBiontOfWave = theBiont;
                }
            }
            else {
                // A wave with a special enemy ends only when that enemy dies; otherwise it ends
                // when the count of attacking enemies drops to zero.
                if (ishaveSpecialBiont) {
                    if (specialBiont.isDead) {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                        ishaveSpecialBiont = false;
                    }
                }
                else {
                    if (Data.self.curAttakEnemyNum <= 0) {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                    }

                }
            }
        }
        else {
            this.gameObject.SetActive(false);
        }
    }

}
