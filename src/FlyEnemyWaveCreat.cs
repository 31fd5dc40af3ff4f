/*
 * Defines one fly-mode wave: enabling it resets its counters and the shared static enemy list.
 * Update then spawns each EnemyInitial in order from the object pool, spaced by the previous
 * entry's NextTime. An entry flagged beDeadCreat halts spawning until that enemy dies or is
 * deactivated. After the last spawn, the wave reports over through BeCreatWaveOver once the shared
 * list and counter are both empty, which FlyEnemyWave polls.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AddMovePath
{
    public Vector3 startAngle;
    public bool BeRotationTargetPath;
    public float moveSpeed;
    public Transform movePath;
}
[System.Serializable]
public class EnemyInitial
{
    public GameObject enemyObj;
    public float CreatPositionOfViewX = 1;
    public float CreatPositionOfViewY = 1;
    public float NextTime;
    public bool beDeadCreat = false;
    public bool IsLeft = false;

    public List<AddMovePath> movePaths;
}

public class FlyEnemyWaveCreat : MonoBehaviour
{
    /// <summary>
    /// Static, so every wave instance shares one list and counter, and enabling any wave clears
    /// both.
    /// </summary>
    public static List<GameObject> enemyList = new List<GameObject>();

    public float waitTime;

    public EnemyInitial[] enemyCreats;
    int curEnemyCreatIndex;
    float curWaitTime;
    float NextWaitTime;
    //死亡创建波数怪物对象
    Biont DeadBiontObj;
    bool beDeadCreatObj=false;
    //死亡刷新波数对象的怪物
    Biont DeadWaveBiontObj;

    bool beWaveCreatOver = false;

    bool BeShowBossCome = false;

    public static int CurFlyEnemyNum = 0;
    void OnEnable()
    {
        curEnemyCreatIndex = 0;
        curWaitTime = 0;
        NextWaitTime = 0;
        beDeadCreatObj = false;
        beWaveCreatOver = false;
        BeShowBossCome = false;
        CurFlyEnemyNum = 0;
        enemyList.Clear();
    }

    void OnDisable()
    {
        DeadBiontObj = null;
        DeadWaveBiontObj = null;
    }

    // Update is called once per frame
    void Update()
    {
        // A tracked enemy that has been destroyed tests false here, so spawning resumes without
        // waiting.
        if (beDeadCreatObj && DeadBiontObj)
        {
            if (DeadBiontObj.isDead || !DeadBiontObj.gameObject.activeSelf)
            {
                beDeadCreatObj = false;
                DeadBiontObj = null;
            }
            return;
        }

        if (curEnemyCreatIndex >= enemyCreats.Length)
        {
            if (enemyList.Count <= 0 && CurFlyEnemyNum <= 0)
            {
                beWaveCreatOver = true;
            }
            return;
        }
        CreateEnemy();
    }

    /// <summary>
    /// 创建怪物
    /// </summary>
    void CreateEnemy()
    {
        // The first entry spawns on the first frame because NextWaitTime starts at zero; entry i's
        // NextTime delays entry i+1.
        EnemyInitial initial = enemyCreats[curEnemyCreatIndex];
        
        curWaitTime += Time.deltaTime;

        if (curWaitTime < NextWaitTime)
            return;
       // Spawn height and depth are fractions of the camera area measured by FlyShootModel. With
       // cameraLimitY 0, cameraYArea 10 and CreatPositionOfViewY 0.5, tarY is 5; x copies the
       // FollowC companion.
       float tarY = FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea * initial.CreatPositionOfViewY;
       float tarZ = FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea * initial.CreatPositionOfViewX;
       Vector3 tarPos = new Vector3(FollowC.self.myTF.position.x, tarY,tarZ);

        Biont curBiont = Data.self.objectPool.SetSpawn(initial.enemyObj, tarPos, Quaternion.identity).GetComponent<Biont>();

        MovePathControl three=curBiont.GetComponent<MovePathControl>();
        if(three)
        {
            // Enemies with MovePathControl get this entry's paths, and BossFly ones are set to fly
            // in the sky.
            three.SetInit(initial.movePaths);
        }
        BossFly flothree = curBiont.GetComponent<BossFly>();
        if(flothree)
        {
            flothree.SetBossFlyInSky(true);
        }
        if (initial.beDeadCreat)
        {
            DeadBiontObj = curBiont;
            beDeadCreatObj = true;
        }

        if (curEnemyCreatIndex == enemyCreats.Length - 1)
        {
            DeadWaveBiontObj = curBiont;
        }

        curEnemyCreatIndex++;

        curWaitTime = 0;
        NextWaitTime = initial.NextTime;

        AddCreateFlyEnemy(curBiont.gameObject);
    }

    public bool BeCreatWaveOver()
    {
        return beWaveCreatOver;
    }
    /// <summary>
    /// 波数中刷的怪物
    /// </summary>
    /// <param name="obj"></param>
    public static void AddCreateFlyEnemy(GameObject obj)
    {
        CurFlyEnemyNum++;
        enemyList.Add(obj);
    }
    /// <summary>
    /// 死亡怪物则减
    /// </summary>
    /// <param name="obj"></param>
    public static void RemoveFlyEnemy(GameObject obj)
    {
        // Only listed objects decrement the counter, so removing the same object twice counts
        // once.
        if (enemyList.Contains(obj))
        {
            enemyList.Remove(obj);
            CurFlyEnemyNum--;
        }
    }
}
