/*
 * Runs one combat room: when the player enters its trigger, it shuts the room's doors, fixes the
 * camera to the room, and after FirstEnemyCreatTm starts spawning enemy waves from the object
 * pool. Update is gated on game state and a live player and companion; it drives
 * createEnemyWithWaves, which waits on WaitTime and dead-creat blockers before calling CreatEnemy
 * to spawn the next entry or advance the wave. A wave with bosses diverts into the StartSetBoss
 * coroutine. Progress is shared through Data.self's active enemy and boss counters; once every
 * wave is out and both counters are empty, the room ends with a win or by reopening the doors.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using KV;

public class EnemyCreat : MonoBehaviour
{
    #region 大门
    /// <summary>
    /// Needs at least two entries, since Awake and OnEnable index 0 and 1 directly; the loops below
    /// treat every entry alike.
    /// </summary>
    public Transform[] DoorTFs;//大门
    /// <summary>
    /// Move slides the doors along local y by DoorMoveLocalY with a DOTween tween; Light just
    /// toggles the door objects. It starts as Light and is not reassigned in this class.
    /// </summary>
    private DoorEnum _doorEnum = DoorEnum.Light;
    private float DoorMoveTime = 0.5f;//大门移动时间
    private float DoorMoveLocalY = 10.0f;//大门移动世界高度
    #endregion

    #region 怪物
    /// <summary>
    /// Freedom places enemies relative to the player and the camera's z span and lets the camera
    /// follow again after the room; other values place enemies beyond the camera corners and use
    /// each boss's authored spawn point.
    /// </summary>
    public EnemyCreatType enemyCreateType = EnemyCreatType.Freedom;//怪物创建方式

    [VisibilityWithEnum("enemyCreateType", true, new int[] { (int)EnemyCreatType.Freedom })]
    public float enemyCreatHigh = 0f;//怪物创建高度

    public float FirstEnemyCreatTm = 0.1f;//第一波怪到来前停顿时间
    public Wave[] EnemyWaves;//怪物波数
    /// <summary>
    /// When a wave contains a special enemy, the wave advances on that enemy's death instead of on
    /// the global enemy count reaching zero; a later special in the same wave replaces the earlier
    /// one.
    /// </summary>
    private Biont specialBiont;//特殊的怪
    /// <summary>
    /// deadCreatBiont blocks further spawns while alive. LastBiontOfWave is the final enemy spawned
    /// for the most recent wave, and while it lives the spawn countdown is frozen.
    /// </summary>
    private Biont deadCreatBiont,LastBiontOfWave; //上一个怪物引用
    public bool isEndAttackRoom;//为最后一个战斗房间
    #endregion

    #region 标记
    private bool ishaveSpecialBiont = false;//是否有特殊怪
    private bool isSpawnOver = false;//是否怪物刷新完了
    private bool isModeStart = false;//怪物刷新开始
    private bool isModeOver = false;//刷新怪物结束 用于保存(innerModeChapterBaseByEnemyCreate)
    private bool isCreatBoss = false;//是否创建boss
    private bool isCreatingBoss = false;//是否正在创建boss

    private bool isDeadCreat = false;//死亡创建小怪，等待上一波怪物死亡才能新增怪物
    #endregion
    /// <summary>
    /// Seconds until the next spawn attempt: the spawned entry's NextTime, or zero for a dead-creat
    /// entry so the next spawn follows its death at once.
    /// </summary>
    private float WaitTime = 0.0f;//等待时间
    public int CurWaveI = 0;//当前波数
    int CurBiontCreatI = 0;//当前创建怪物数
    int bossEnemyCreatLoopI = 0;//boss之前创建的循环数
    private Vector3 creatPos = Vector3.zero;//创建的位置
    #region  IENUM
    ////摄像头改变时间

    [System.Serializable]
    public class CameraScene
    {
        public float deepth;
        public float heigh;
        public float wide;
        public float tm;
    }
    [System.Serializable]
    public class BossClass
    {
        public GameObject Obj;
        public Transform enemyCreatPosition;
    }
    ////怪物波数
    [System.Serializable]
    public class Wave
    {
        //一波中的怪物
        public EnemyClass[] Enemys;
        //一波中的Boss
        public BossClass[] BossEnemys;
    }
    #endregion
    public enum DoorEnum
    {
        Move,
        Light,
    }

    public enum TargetEnum
    {
        KiillAll,
        KillBoss
    }

    private bool recordDoor0;//是否记录大门状态
    private bool recordDoor1;

    /// <summary>
    /// Captures the authored active state of the first two doors so OnEnable and the endless-mode
    /// room end can put them back.
    /// </summary>
    void Awake()
    {
        recordDoor0 = DoorTFs[0].gameObject.activeSelf;
        recordDoor1 = DoorTFs[1].gameObject.activeSelf;
    }

    /// <summary>
    /// Wave progress resets on every enable, but the start, over and spawn-over flags reset only in
    /// endless mode; elsewhere they keep their values from the previous run.
    /// </summary>
    void OnEnable()
    {
        ishaveSpecialBiont = false;
        CurWaveI = 0;
        CurBiontCreatI = 0;
        isDeadCreat = false;
        if (Data.self.endlessMode)
        {
            isModeStart = false;
            isModeOver = false;
            isSpawnOver = false;
        }

        DoorTFs[0].gameObject.SetActive(recordDoor0);
        DoorTFs[1].gameObject.SetActive(recordDoor1);
    }

    //创建怪
    void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)
        {
            // A wave with any bosses goes to the boss stage first. StartCoroutine runs
            // StartSetBoss up to its first yield at once, and isCreatingBoss is set before that
            // yield, so later calls skip this and spawn the wave's normal enemies.
            if (EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)
            {
                StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
                return;
            }
            if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
            {
                //怪物创建点
                if (enemyCreateType == EnemyCreatType.Freedom)
                {
                    // Freedom: one unit above the player and a fraction of the camera's z span
                    // ahead; with TheCameraZArea 20 and CreatPositionOfView 0.5, the enemy appears
                    // 10 units along z.
                    creatPos = Player.self.myTF.position + new Vector3(0, 1, CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                }
                else
                {
                    // Other modes spawn just outside the camera corners on the chosen side, pushed
                    // further out as CreatPositionOfView grows: corner 0 toward -z, corner 1
                    // toward +z.
                    if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].IsLeft)
                    {
                        creatPos = new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y + 1, CameraMgr.self.getCornersPos()[0].z - CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                    }
                    else
                    {
                        creatPos = new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y + 1, CameraMgr.self.getCornersPos()[1].z + CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);

                    }
                }

                //创建地面高度需要：CameraMgr.self.GroundHeigh + 等
                Biont E = Data.self.objectPool.SetSpawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity).GetComponent<Biont>();

                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isSpecialEnemy)
                {
                    specialBiont = E;
                    ishaveSpecialBiont = true;
                }

                BossFly ownlyFly;
                // Ground rooms keep flying enemies out of the sky; FlyEnemyWaveCreat passes true
                // for the same call.
                if (E)
                {
                    ownlyFly = E.GetComponent<BossFly>();
                    if (ownlyFly)
                    {
                        ownlyFly.SetBossFlyInSky(false);
                    }
                }

                // A dead-creat entry zeroes the delay and blocks spawning until this enemy dies.
                // Other entries wait NextTime seconds of running countdown, so NextTime 1.5 puts
                // the next entry about 1.5 seconds later.
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isDeadCreat)
                {
                    WaitTime = 0.0f;
                    isDeadCreat = true;
                    deadCreatBiont = E;
                }
                else
                {
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
                    isDeadCreat = false;
                }


                // Incrementing before the length check means the last entry of the wave is
                // recorded as LastBiontOfWave.
                CurBiontCreatI++;
                if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    LastBiontOfWave = E;
                }
            }
            else
            {
                // Every entry of the wave is out. The wave advances only when its clear condition
                // holds; otherwise, with WaitTime still at or below zero, CreatEnemy is retried on
                // each later frame.
                if (ishaveSpecialBiont)
                {
                    if (specialBiont.isDead)
                    {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                        ishaveSpecialBiont = false;
                        ChapterMgr.self.CurResucedEnemyWaveNum += 1;

                        if (CurWaveI < EnemyWaves.Length)
                        {
                            ShowEnemyWaves();
                        }
                    }
                }
                else
                {
                    // Without a special enemy, the wave clears only when the shared active-enemy
                    // count reaches zero, so any enemy still counted keeps it open.
                    if (Data.self.curAttakEnemyNum <= 0)
                    {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                        ChapterMgr.self.CurResucedEnemyWaveNum += 1;
                        if (CurWaveI < EnemyWaves.Length)
                        {
                            ShowEnemyWaves();
                        }
                    }
                }

                //刷怪时出现boss，直接进入boss阶段
                if (isCreatingBoss)
                {
                    // While the boss stage runs, the wave index is pinned to bossEnemyCreatLoopI.
                    // It stays there until Update sees the boss count reach zero and jumps past
                    // the last wave.
                    CurWaveI = bossEnemyCreatLoopI;
                }
            }
        }
        else
        {
            // Past the last wave, spawning counts as over only once both shared counters are
            // empty; Update then runs the room end.
            if (Data.self.curAttakEnemyNum <= 0 && Data.self.curAttackBossNum <= 0)
            {
                isSpawnOver = true;
            }
        }
    }

    /// <summary>
    /// Freezes player control and both followers, shows the boss warning and switches music. After
    /// 2.5 seconds it spawns only the first BossClass entry, then applies the same door change as
    /// the room end.
    /// </summary>
    IEnumerator StartSetBoss(BossClass[] BossEnemys)
    {
        Player.self.IsDisControl = true;//玩家停止操控
        if (FollowT.self)
        {
            FollowT.self.setisstandby(true);//tank进入idle状态
        }

        if (FollowC.self)
        {
            FollowC.self.setisstandby(true); //猫进入idle状态
        }

        if (GamePanel.self)
        {
            GamePanel.self.SetShowBossCome();
        }

        UiMgr.self.setBgAudio(UiMgr.self.BossBgAudio);
        isCreatingBoss = true;
        yield return new WaitForSeconds(2.5f);//boss来了就停2.5秒

        Data.self.beEndLessBoss = true;

        //boss创建位置
        if (enemyCreateType == EnemyCreatType.Freedom)
        {
            creatPos = Player.self.myTF.position + new Vector3(0, enemyCreatHigh, CameraMgr.self.TheCameraZArea);
        }
        else
        {
            // Non-Freedom rooms use the first boss's authored spawn point.
            creatPos = BossEnemys[0].enemyCreatPosition.position;
        }
        Biont boss = Data.self.objectPool.SetSpawn(BossEnemys[0].Obj, creatPos, Quaternion.identity, null, false).GetComponent<Biont>();
        boss.gameObject.SetActive(true);

        BossFly bossFly = boss.GetComponent<BossFly>();
        if (bossFly)
        {
            bossFly.SetBossFlyInSky(false);
        }

        // Only a Boss0_1 raises the shared boss count here, and Update ends the boss stage once
        // that count is back to zero.
        if (boss.GetComponent<Boss0_1>() != null)
        {
            Data.self.curAttackBossNum++;
        }

        isCreatBoss = true;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y - DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                DoorTFs[i].gameObject.SetActive(false);
            }
        }
    }
    void createEnemyWithWaves()
    {
        // The countdown runs only while the last enemy of the latest finished wave is absent or
        // dead. StartSpawnEnemy clears it to null, so the first wave counts freely.
        if (LastBiontOfWave == null || LastBiontOfWave.isDead)
        {
            WaitTime -= Tool.deltaTime;
        }
        // A dead-creat enemy that dies or is destroyed releases the block, so the spawn check
        // below can fire in the same frame.
        if (isDeadCreat)
        {
            if (deadCreatBiont == null || deadCreatBiont.isDead)
            {
                isDeadCreat = false;
                deadCreatBiont = null;
            }
        }

        if (WaitTime <= 0.0f && !isDeadCreat)
        {
            CreatEnemy();
        }

    }
    // Update is called once per frame

    void Update()
    {
        if (!isModeStart)//怪物模式未开始
            return;

        if (isModeOver)//怪物模式已经结束
            return;

        // Spawning pauses while 20 or more enemies are active, and everything stops on game over
        // or win.
        if(Data.self.isGameOver||Data.self.isGameWin||Data.self.curAttakEnemyNum>=20)
            return;
     
        // Both the player and the FollowC companion must exist and be alive.
        if (Player.self == null || Player.self.isDead || FollowC.self == null || FollowC.self.isDead)
        {
            return;
        }

        if (!isSpawnOver)//怪物没刷完
        {
            // After the boss has spawned and the boss count drops to zero, the index jumps to
            // EnemyWaves.Length, so the next CreatEnemy only waits for the enemy count before
            // marking spawning over.
            if (isCreatingBoss && isCreatBoss)
            {
                if (Data.self.curAttackBossNum <= 0)
                {
                    isCreatBoss = false;
                    isCreatingBoss = false;
                    CurWaveI = EnemyWaves.Length;
                }
            }
            //创建怪
            createEnemyWithWaves();

            if (!Data.self.isAttackMode)
                Data.self.isAttackMode = true;
        }
        else
        {
            // Room end also waits for the player to leave the three skill states, so a skill in
            // progress finishes before control and doors change.
            if (Data.self.curAttackBossNum <= 0 && Data.self.curAttakEnemyNum <= 0 && Player.self.curStateType != Player.StateEnum.Skill && Player.self.curStateType != Player.StateEnum.SkillPre && Player.self.curStateType != Player.StateEnum.SkillEnd)
            {
                if (isEndAttackRoom)
                {
                    if (Data.self.endlessMode)
                    {
                        // Endless mode hands the grandparent object to EndLessModeMgr, then resets
                        // this room's counters and doors so it can run again; isModeOver holds
                        // Update idle until OnEnable clears it.
                        EndLessModeMgr.Instance.SetMissionOver(transform.parent.parent.gameObject);
                        isModeStart = false;
                        isSpawnOver = false;
                        isModeOver = true;

                        ishaveSpecialBiont = false;
                        CurWaveI = 0;
                        CurBiontCreatI = 0;
                        isDeadCreat = false;

                        DoorTFs[0].gameObject.SetActive(recordDoor0);
                        DoorTFs[1].gameObject.SetActive(recordDoor1);

                        if (GamePanel.self)
                        {
                            GamePanel.self.showGameWin();
                        }

                        StartSetPlayerCanControl();
                        // Releases the camera for every creation type, while
                        // StartSetPlayerCanControl does so only for Freedom rooms.
                        CameraMgr.self.SetCameraMove(true, 0f, 0f, 0f, 0.5f);

                    }
                    else
                    {
                        // Outside endless mode the final room wins the game, and isGameWin then
                        // also stops Update through its early return.
                        Data.self.isGameWin = true;
                        if (GamePanel.self)
                        {
                            GamePanel.self.showGameWin();
                        }
                        StartSetPlayerCanControl();
                    }
                }
                else
                {
                    // Intermediate rooms open up except in Limit_Time chapters, where isModeOver
                    // stays false and this check repeats every frame.
                    if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.Limit_Time)
                    {
                        StartSetPlayerCanControl();
                        isModeOver = true;
                    }
                }
            }
        }
    }

    void StartSetPlayerCanControl()
    {
        // Camera control returns only for Freedom rooms, and not once the game is won.
        if (!Data.self.isGameWin)
        {
            if (enemyCreateType == EnemyCreatType.Freedom)
            {
                //玩家控制摄像头
                CameraMgr.self.SetCameraMove(true, 0f, 0f, 0f, 0.5f);
            }
        }

        Player.self.SetRotation(true);
        Data.self.isAttackMode = false;

        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y - DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                DoorTFs[i].gameObject.SetActive(false);
            }
        }
        // Pairs with the SetDoor(false, ...) call made in StartSpawnEnemy.
        CameraMgr.self.SetDoor(true, Vector3.zero, Vector3.zero);

    }

    void OnTriggerEnter(Collider other)
    {
        // Ignored once spawning has started; isModeStart is set only when the delayed callback
        // runs.
        if (isModeStart)
            return;
        // Compares the collider's layer index with Data.self.playerLayer.
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            StartSpawnEnemy();
            Data.self.isAttackMode = true;
            ChapterMgr.self.CurEnemyCreatType = enemyCreateType;
        }
    }
    void StartSpawnEnemy()
    {
        // After FirstEnemyCreatTm, the callback sets the shown wave number to CurWaveI + 1,
        // displays it and sets isModeStart, which Update waits for; the rest of this method runs
        // immediately.
        Tool.SetCoroutine(this, () =>
        {
            ChapterMgr.self.CurResucedEnemyWaveNum = CurWaveI + 1;
            ShowEnemyWaves();
            //开始刷怪
            isModeStart = true;

        }, FirstEnemyCreatTm);
        LastBiontOfWave = null;
        // Camera bounds sit five units outside the two doors along z: door 0 toward -z, door 1
        // toward +z.
        CameraMgr.self.SetDoor(false, DoorTFs[0].position -
            new Vector3(0, 0, 5), DoorTFs[1].position + new Vector3(0, 0, 5));

        //display camera machine to Full room
        if (enemyCreateType == EnemyCreatType.Freedom)
        {
            CameraMgr.self.SetCameraMove(false, CameraMgr.self.Orideepth, CameraMgr.self.Oriheigh, 0f, 0.5f);
        }

        //门打开
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            // Move raises each door by DoorMoveLocalY over DoorMoveTime; StartSetPlayerCanControl
            // and StartSetBoss lower it by the same amount.
            if (_doorEnum == DoorEnum.Move)
            {
                DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y + DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                // This turns on the door at the loop index.
                DoorTFs[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 一段时间创建一次怪物
    /// </summary>
    void creatEnemyWithTime()
    {
        WaitTime -= Tool.deltaTime;
        if (WaitTime <= 0.0f)
        {
            CreatEnemy();
        }
        else
        {
            if (Data.self.curAttakEnemyNum <= 0)
            {
                //一开始就清完怪物

                WaitTime = 0.0f;
            }
        }
    }

    void ShowEnemyWaves()
    {

        // Rescue-animal chapters outside endless mode show the wave counter against the chapter's
        // resuceAnimalModeNums. Endless Freedom rooms show it against this room's wave count, and
        // other cases show nothing.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Resuce_Animal_Mode && !Data.self.endlessMode)
        {
            if (GamePanel.self)
            {
                GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].resuceAnimalModeNums);
            }
        }
        else if (Data.self.endlessMode)
        {
            if (enemyCreateType == EnemyCreatType.Freedom)
            {
                if (GamePanel.self)
                {
                    GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, EnemyWaves.Length);
                }
            }


        }
    }
    //获取平面坐标
    Vector3 getPosition(Vector3 Point)
    {
        RaycastHit Hit;
        if (Physics.Raycast(Point + new Vector3(0, 300, 0), -Vector3.up, out Hit, 400, (int)Data.self.sceneLayerMask))
        {
            return Hit.point;
        }
        return Point;
    }
}
