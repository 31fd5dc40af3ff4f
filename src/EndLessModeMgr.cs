/*
 * Runs endless mode as a per-frame loop. After SetPlayerComeIn records the player's start z, each
 * wave ends through SetMissionOver. CheckStation then either walks a supply station through its
 * spawn, entry-animation, panel and removal distances, or lets enemies through at once, and
 * CheckRoad spawns the next wave after a run distance. Road pieces are chained end to end and
 * recycled behind the player, and signs and clouds are updated alongside. Every spawned road,
 * enemy, sign and station comes from one name-keyed pool, and the flags isMissionOver and
 * canCreatEnemy, plus the station flags, decide which check may act in a frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EndLessModeMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the Instance getter only logs while it is still null and returns it anyway.
    /// </summary>
    private static EndLessModeMgr mInstance;
    [HideInInspector]
    public List<GameObject> loadedRoadList = new List<GameObject>();
    [HideInInspector]
    public List<string> showEnemyList = new List<string>();
    [HideInInspector]
    public List<string> showRoadList = new List<string>();
    [HideInInspector]
    public List<int> roadIntervalList = new List<int>();
    [HideInInspector]
    public List<int> enemyLevelList = new List<int>();
    [HideInInspector]
    public List<SupplyStationClass> stationList = new List<SupplyStationClass>();
    [HideInInspector]
    public int waveNum = 0;
    [HideInInspector]
    public int roadNum = 0;
    [CNName("同时存在的最大路块数")]
    public int roadLimit;
    [CNName("最左侧空气墙")]
    public Transform door;
    [CNName("关卡难度基数")]
    public int levelOrigion;
    [CNName("难度系数")]
    public int levelStep;
    [HideInInspector]
    public int curEnemyLevel;
    [CNName("随机的路块列表 逗号分隔")]
    public string randomRoad;
    [CNName("随机的怪物列表 逗号分隔")]
    public string randomEnemy;
    [CNName("怪物出现距离区间，左值")]
    public int randomEnemyDisMin;
    [CNName("怪物出现距离区间，右值")]
    public int randomEnemyDisMax;
    [CNName("补给站固定配置")]
    public SupplyRandomStationClass randomStationData = new SupplyRandomStationClass();
    private string[] randomRoadList;
    private string[] randomEnemyList;
    [HideInInspector]
    public bool isMissionOver = false;
    private bool isStationCreat = false;
    private bool isStationAni = false;
    private bool isShowStationPanel = false;

    public GameObject stationObj;
    [HideInInspector]
    public List<DistanceClass> roadSignsList = new List<DistanceClass>();
    private GameObject roadSignsObj;
    [CNName("每隔多少米出现路牌")]
    public int roadSignsInterval = 100;
    [CNName("路牌位置")]
    public Vector2 roadSignsPos = Vector2.zero;
    //加油站播放动画后多少秒可以移动
    [CNName("加油站播放动画后多少秒可以移动")]
    public float stationAniCanMove = 10;
    
    /// <summary>
    /// CheckStation sets this when no station is pending or the last one was removed. It is cleared
    /// when a station spawns or a wave starts, so CheckRoad waits on CheckStation for every gap
    /// between waves.
    /// </summary>
    private bool canCreatEnemy = false;
    /// <summary>
    /// Wave count at which the last station spawned; random stations need enough waves since then.
    /// </summary>
    private int lastShowStationWave = 0;
    /// <summary>
    /// Highest waveNum among scripted stations, found in Init; random stations appear only after
    /// it.
    /// </summary>
    private int maxWaveNumInList;
    private SupplyStationClass curStationData;
    private int nextStationWave;
    /// <summary>
    /// World z of the newest road sign, used to space the periodic signs.
    /// </summary>
    private float lastSignPosZ = 0;
    [HideInInspector]
    public float playerOrigionPosZ;
    [HideInInspector]
    public bool playerComeInEnd = false;
    [HideInInspector]
    public List<CloudMoveClass> cloudData = new List<CloudMoveClass>();
    [HideInInspector]
    private bool isStationPlayAni = false;
    public AudioClip stationCreatAudio;
    public List<GameObject> prefabList = new List<GameObject>();
    private List<EndlessPrefab> poolList = new List<EndlessPrefab>();
    private List<EndlessPrefab> activeList = new List<EndlessPrefab>();
    private List<GameObject> roadSignsObjList = new List<GameObject>();
    [CNName("进场后门离玩家的位置")]
    public float doorFixPos = -50;
    [HideInInspector]
    public float playerPosZ = 0;

    /// <summary>
    /// Working copy of randomEnemyList, drawn from without repeats and refilled when empty.
    /// </summary>
    private List<string> mRandomEnemyList = new List<string>();

    public static EndLessModeMgr Instance
    {
        get
        {
            if (mInstance == null)
            {
                Debug.Log("mInstance is not Exist");
            }
            return mInstance;
        }
    }

    public float moveDistance 
    {  
        get 
        {
            // Player z minus the start z, clamped at zero. For example, with a start of 12, a
            // player at 40 gives 28 and a player at 5 gives 0.
            return Player.self.transform.position.z - playerOrigionPosZ > 0 ? Player.self.transform.position.z - playerOrigionPosZ : 0;
        }
    }

    void Awake()
    {
        mInstance = this;
        transform.position = Vector3.zero;
        randomRoadList = randomRoad.Split(',');
        randomEnemyList = randomEnemy.Split(',');
        // The copy starts full, so the first random waves can draw any name.
        for (int i = 0; i < randomEnemyList.Length; ++i)
        {
            mRandomEnemyList.Add(randomEnemyList[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Station logic runs before CheckRoad, so a frame in which CheckStation finds no station
        // can spawn the next wave straight away.
        CheckStation();
        CheckRoad();
        CheckDistance();
        CloudMove();
    }

    public void Init()
    {
        // Lays out roadLimit - 1 pieces up front; each piece's RoadCreatTrigger calls
        // OnLoadNextRoad later to extend the chain.
        for(int i = 0;i < roadLimit - 1; i ++)
        {
            OnLoadNextRoad();
        }
        // maxWaveNumInList starts at 0, so with no scripted stations, random ones may appear from
        // wave 1 on.
        for (int i = 0; i < stationList.Count; ++i)
        {
            if (stationList[i].waveNum > maxWaveNumInList)
            {
                maxWaveNumInList = stationList[i].waveNum;
            }
        }
        playerOrigionPosZ = 0;
        isMissionOver = true;
        // LoadPrefab clones any template that is still active. Turning off every template not
        // already laid out as a road lets each one be handed out directly the first time.
        for (int i = 0; i < prefabList.Count; ++i)
        {
            if (!loadedRoadList.Contains(prefabList[i]))
            {
                prefabList[i].SetActive(false);
            }
        }
        playerPosZ = 0;
    }

    void CheckRoad()
    {
        float interval;
        // Runs only between waves, with no station in progress and after CheckStation has allowed
        // enemies.
        if (!isMissionOver || isStationCreat || !canCreatEnemy)
        {
            return;
        }
        if (roadIntervalList.Count > waveNum)
        {
            interval = roadIntervalList[waveNum];
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so this gives 20 to 29, rolled again
            // on each frame this check runs.
            interval = (float)UnityEngine.Random.Range(20, 30);
        }
        // Once the move distance reaches the interval, the wave starts. Both flags then stay
        // closed until SetMissionOver and CheckStation reopen them.
        if (isMissionOver && Player.self.GetPlayerMoveDis() >= interval)
        {
            OnLoadNextEnemy();
            isMissionOver = false;
            canCreatEnemy = false;
        }
    }

    void CheckStation()
    {
        // Acts only between waves, before enemies have been allowed for this gap, and after the
        // player has come in.
        if (!isMissionOver || canCreatEnemy || !playerComeInEnd)
        {
            return;
        }
        // A scripted station whose waveNum equals the current count takes precedence over a random
        // one.
        for (int i = 0; i < stationList.Count; ++i)
        {
            if (stationList[i].waveNum == waveNum)
            {
                curStationData = stationList[i];
                break;
            }
        }
        //随机生成补给站
        if (
            randomStationData != null && 
            curStationData == null && 
            waveNum - lastShowStationWave >= UnityEngine.Random.Range(randomStationData.waveNumMin,randomStationData.waveNumMax) &&
            waveNum > maxWaveNumInList
            )
        {
            // The wave gap is rolled again on each frame this runs, so it passes on the first
            // frame whose roll in [waveNumMin, waveNumMax) is at most waveNum -
            // lastShowStationWave. For example, with min 3, max 6, last 2 and waveNum 6, the gap
            // is 4: rolls of 3 or 4 pass, and 5 waits for another frame.
            curStationData = new SupplyStationClass();
            curStationData.waveNum = 0;
            curStationData.animationMile = UnityEngine.Random.Range(randomStationData.animationMileMin, randomStationData.animationMileMax);
            curStationData.showPanelMile = UnityEngine.Random.Range(randomStationData.showPanelMileMin, randomStationData.showPanelMileMax);
            curStationData.creatMile = UnityEngine.Random.Range(randomStationData.creatMileMin, randomStationData.creatMileMax);
            curStationData.destoryMile = UnityEngine.Random.Range(randomStationData.destoryMileMin, randomStationData.destoryMileMax);
            curStationData.creatPos = randomStationData.creatPos;
            // type needs at least one entry; one is picked uniformly.
            curStationData.type = randomStationData.type[UnityEngine.Random.Range(0, randomStationData.type.Length)];
        }
        // The four phases fire in order as GetPlayerMoveDis passes creatMile, animationMile,
        // showPanelMile and destoryMile. Each phase is gated by the flags set in the one before,
        // and each ends the frame with a return.
        if (curStationData != null)
        {
            if (Player.self.GetPlayerMoveDis() > curStationData.creatMile && !isStationCreat)
            {
                // The station spawns at the origin; FixStationPos moves it on screen when its
                // entry animation starts.
                stationObj = ShowPoolItem("station").obj;
                stationObj.transform.position = Vector3.zero;
                isStationCreat = true;
                Player.self.StartEndlessModePosCalculation();
                canCreatEnemy = false;
                // Recording the wave here makes the random-station gap count from this station.
                lastShowStationWave = waveNum;
                return;
            }
            if (Player.self.GetPlayerMoveDis() > curStationData.animationMile && isStationCreat && !isStationAni)
            {
                // The entry waits while any active road sign is inside the camera view, and is
                // checked again every frame.
                foreach (GameObject roadSignsObj in roadSignsObjList)
                {
                    if(roadSignsObj != null && roadSignsObj.activeSelf)
                    {
                        if (Tool.CheckInCamera(roadSignsObj.transform, Mathf.Abs(roadSignsObj.transform.position.x - Camera.main.transform.position.x)))
                        {
                            return;
                        }
                    }
                }
                FixStationPos(curStationData);
                Player.self.StartEndlessModePosCalculation();
                stationObj.GetComponent<Station>().SetComeIn();
                isStationAni = true;
                isStationPlayAni = true;
                // Player control stays off until SetIsStationAni(false), which StationAni calls on
                // Idle1 or when the entry runs past stationAniCanMove.
                Player.self.IsDisControl = true;
                if (stationCreatAudio)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(stationCreatAudio);
                }
                return;
            }
            if (Player.self.GetPlayerMoveDis() > curStationData.showPanelMile && isStationCreat && isStationAni && !isShowStationPanel)
            {
                PanelSupply.OpenPanel();
                Player.self.StartEndlessModePosCalculation();
                isShowStationPanel = true;
                return;
            }
            // Removal resets all station state and lets CheckRoad spawn the next wave.
            if (Player.self.GetPlayerMoveDis() > curStationData.destoryMile && isStationCreat && isStationAni && isShowStationPanel)
            {
                HidePoolItem(stationObj);
                curStationData = null;
                isStationCreat = false;
                isStationAni = false;
                isShowStationPanel = false;
                Player.self.StartEndlessModePosCalculation();
                canCreatEnemy = true;
                return;
            }
        }
        else
        {
            // No station for this gap, so enemies are allowed at once.
            canCreatEnemy = true;
        }
    }

    void CloudMove()
    {
        if(Player.self == null)
        {
            return;
        }
        foreach (CloudMoveClass item in cloudData)
        {
            // A speed of zero marks a cloud that has not started, so it takes its original speed.
            if (item.curSpeed == 0)
            {
                item.curSpeed = item.originalSpeed;
            }
            // Moves the cloud by direction times its speed, minus the camera's movement along z
            // this frame.
            Tool.SetPositionZ(item.cloudObj.transform, item.cloudObj.transform.position.z + item.direction * item.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z);
            item.curSpeed += item.acceleration * Tool.deltaTime;
            // The viewport depth is the x gap between camera and cloud, so the from and to screen
            // fractions become world z at the cloud's own depth. A cloud moving +1 past
            // toPosInScreen jumps back to fromPosInScreen with its speed reset, and -1 does the
            // reverse. Only a direction of exactly 1 or -1 wraps.
            if (item.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint(new Vector3(item.toPosInScreen, 0.5f, Camera.main.transform.position.x - item.cloudObj.transform.position.x)).z && item.direction == 1)
            {
                Tool.SetPositionZ(item.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(item.fromPosInScreen, 0.5f, Camera.main.transform.position.x - item.cloudObj.transform.position.x)).z);
                item.curSpeed = item.originalSpeed;
            }
            else if(item.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint(new Vector3(item.fromPosInScreen, 0.5f, Camera.main.transform.position.x - item.cloudObj.transform.position.x)).z && item.direction == -1)
            {
                Tool.SetPositionZ(item.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(item.toPosInScreen, 0.5f, Camera.main.transform.position.x - item.cloudObj.transform.position.x)).z);
                item.curSpeed = item.originalSpeed;
            }
        }
    }

    //检测路牌显示
    void CheckDistance()
    {
        // Signs are measured from playerOrigionPosZ, so none are placed before the player has come
        // in.
        if (!Player.self || !playerComeInEnd)
        {
            return;
        }
        Vector3 playerPos = Player.self.transform.position;
        for (int i = 0; i < roadSignsList.Count; i++)
        {
            // Scripted signs come first, appear once the player is within 100 of their distance,
            // and at most one is placed per frame. For example, with origin 10 and dis 300, the
            // sign shows once the player's z passes 210 and is placed at z 310.
            if (playerPos.z - playerOrigionPosZ + 100 > roadSignsList[i].dis && !roadSignsList[i].isShow)
            {
                roadSignsObj = ShowPoolItem("RoadSigns").obj;
                roadSignsObj.GetComponent<RoadSigns>().SetData(roadSignsList[i].dis);
                roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, roadSignsList[i].dis + playerOrigionPosZ);
                roadSignsList[i].isShow = true;
                lastSignPosZ = roadSignsList[i].dis + playerOrigionPosZ;
                return;
            }
        }
        // A periodic sign needs the point 100 ahead to be within 1 of a multiple of
        // roadSignsInterval and more than roadSignsInterval past lastSignPosZ. For example, with
        // interval 100 and origin 0, a player at 400.4 gives 500.4 % 100 = 0.4, so a 500M sign
        // goes at z 500.4.
        if ((playerPos.z - playerOrigionPosZ + 100) % roadSignsInterval < 1 && playerPos.z - lastSignPosZ + 100 > roadSignsInterval)
        {
            roadSignsObj = ShowPoolItem("RoadSigns").obj;
            roadSignsObj.GetComponent<RoadSigns>().SetData((int)(playerPos.z - playerOrigionPosZ + 100));
            roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, playerPos.z + 100);
            lastSignPosZ = playerPos.z + 100;
        }
    }
    

    void FixStationPos(SupplyStationClass data)
    {
        float width = Camera.main.pixelWidth;
        float height = Camera.main.pixelHeight;
        Vector3 creatPos = Camera.main.ViewportToWorldPoint(new Vector3(data.creatPos.x, data.creatPos.y, Camera.main.transform.position.x));
        Debug.Log("FixStationPos");
        stationObj.transform.position = creatPos;
    }
    //读取下一块路块
    public void OnLoadNextRoad()
    {
        GameObject roadObj = null;
        // Recycling starts only once roadLimit pieces exist; roadLimit must be at least 3, since
        // index 2 is read.
        if (loadedRoadList.Count >= roadLimit && Player.self != null)
        {
            Vector3 playerPos = Player.self.transform.position;
            // Once the player passes the third piece, the oldest piece is reused at the front and
            // the door moves to the second piece's z. For example, with pieces A, B, C and D and
            // the player beyond C, A goes after D and the door moves to B.
            if (playerPos.z > loadedRoadList[2].transform.position.z)
            {
                if (door != null)
                {
                    door.position = new Vector3(door.position.x, door.position.y, loadedRoadList[1].transform.position.z) ;
                }
                roadObj = loadedRoadList[0];
                loadedRoadList.RemoveAt(0);
                // This decrement and the later increment cancel, so recycling leaves roadNum
                // unchanged, and the recycled piece keeps its old prefab whatever name is picked.
                roadNum--;
            }
        }

        string roadName;
        // Scripted pieces come first, then random names from randomRoadList.
        if (roadNum < showRoadList.Count)
        {
            roadName = showRoadList[roadNum];
        }
        else 
        {
            roadName = randomRoadList[UnityEngine.Random.Range(0, randomRoadList.Length)];
        }
        if (roadObj == null)
        {
            roadObj = ShowPoolItem(roadName).obj;
        }
        roadNum++;

        if (loadedRoadList.Count > 0)
        {
            // Each new piece starts at the previous piece's lastRoad marker; the first piece keeps
            // its pooled position.
            roadObj.transform.position = loadedRoadList[loadedRoadList.Count - 1].GetComponent<SingleRoad>().lastRoad.position;
        }
        // Resetting the trigger lets a recycled piece extend the road again when the player
        // reaches it.
        roadObj.GetComponent<SingleRoad>().trigger.isTrigger = false;
        loadedRoadList.Add(roadObj);
    }
    //进入下一波敌人
    public void OnLoadNextEnemy()
    {
        GameObject enemyObj  = null;
        string enemyName;
        // Scripted waves read the two parallel lists; later waves use the formula below.
        if (waveNum < showEnemyList.Count)
        {
            enemyName = showEnemyList[waveNum];
            curEnemyLevel = enemyLevelList[waveNum];
        }
        else
        {
            // Random enemies come without repeats until every name has been used, and then the
            // copy refills. Remove drops only the first match, so a name listed twice can come up
            // twice per round.
            if (mRandomEnemyList.Count == 0)
            {
                for (int i = 0; i < randomEnemyList.Length; ++i)
                {
                    mRandomEnemyList.Add(randomEnemyList[i]);
                }
            }
            enemyName = mRandomEnemyList[UnityEngine.Random.Range(0, mRandomEnemyList.Count)];
            mRandomEnemyList.Remove(enemyName);
            // For example, levelOrigion 10, levelStep 3 and waveNum 4 give level 22.
            curEnemyLevel = levelOrigion + waveNum * levelStep;
        }
        enemyObj = ShowPoolItem(enemyName).obj;

        // From here on, waveNum is the 1-based number of the wave just started, which the panel
        // shows and FixDoorPos checks.
        waveNum++;
        Data.self.beEndLessBoss = false;
        if (GamePanel.self)
        {
            GamePanel.self.taskShow.SetEndLessWaveStart(waveNum);
        }
        // The wave is placed at the player's z, with x and y at zero.
        enemyObj.transform.position = new Vector3(0, 0, Player.self.transform.position.z);
        FixDoorPos();
    }

    public void SetPlayerComeIn()
    {
        playerComeInEnd = true;
        playerOrigionPosZ = Player.self.transform.position.z;
    }

    public bool GetIsStationAni()
    {
        return isStationPlayAni;
    }

    public void SetIsStationAni(bool value)
    {
        isStationPlayAni = value;
        if (!value)
        {
            Player.self.IsDisControl = false;
        }
    }

    public void FixDoorPos()
    {
        // The first wave leaves the door where it is; later waves move it to the player's z plus
        // doorFixPos, -50 by default.
        if(waveNum == 1)
        {
            return;
        }
        Tool.SetPositionZ(door.transform, Player.self.transform.position.z + doorFixPos);
    }

    /// <summary>
    /// Finds the template by name in prefabList. An inactive template is handed out itself, while
    /// an active one, already in use, is cloned.
    /// </summary>
    GameObject LoadPrefab(string name)
    {
        GameObject pObj = null;
        for(int i = 0;i < prefabList.Count; ++i)
        {
            if(prefabList[i].name == name)
            {
                pObj = prefabList[i];
                break;
            }
        }
        if(pObj == null)
        {
            Debug.Log("name is not add to list");
        }
        
        if(pObj.activeSelf)
        {
            return GameObject.Instantiate(pObj);
        }
        else
        {
            return pObj;
        }
    }

    /// <summary>
    /// Ends the current wave: the object returns to the pool, and isMissionOver reopens the station
    /// and wave checks.
    /// </summary>
    public void SetMissionOver(GameObject obj)
    {
        HidePoolItem(obj);
        Player.self.StartEndlessModePosCalculation();
        isMissionOver = true;
    }

    /// <summary>
    /// Reuses the most recently pooled object with this name, or else loads one. It is renamed to
    /// the key because HidePoolItem pools objects under their current name. Every result comes back
    /// active and listed in activeList, and signs are also tracked for CheckStation's visibility
    /// test.
    /// </summary>
    public EndlessPrefab ShowPoolItem(string name)
    {
        EndlessPrefab pItem = new EndlessPrefab();
        if (poolList.Count > 0)
        {
            for (int i = poolList.Count - 1; i >= 0; --i)
            {
                if (poolList[i].name == name)
                {
                    pItem = poolList[i];
                    poolList.RemoveAt(i);
                    break;
                }
            }
        }
        if (pItem.obj == null)
        {
            pItem.obj = LoadPrefab(name);
            pItem.name = name;
            pItem.obj.name = name;
            pItem.obj.transform.SetParent(transform);
        }
        pItem.obj.SetActive(true);
        activeList.Add(pItem);
        if (name == "RoadSigns")
        {
            roadSignsObjList.Add(pItem.obj);
        }
        return pItem;
    }

    /// <summary>
    /// The delayed return runs as a coroutine on this manager.
    /// </summary>
    public void HidePoolItem(GameObject poolItemObj, float delay)
    {
        StartCoroutine(HidePoolItemCor(poolItemObj, delay));
    }

    IEnumerator HidePoolItemCor(GameObject poolItemObj, float delay)
    {
        yield return new WaitForSeconds(delay);
        HidePoolItem(poolItemObj);
    }
    
    /// <summary>
    /// Null is ignored. The pool key is the object's current name, so it must still match the name
    /// it was shown under.
    /// </summary>
    public void HidePoolItem(GameObject poolItemObj)
    {
        if(poolItemObj == null)
        {
            return;
        }
        EndlessPrefab item = new EndlessPrefab();
        item.obj = poolItemObj;
        item.name = poolItemObj.name;
        for (int i = 0; i < activeList.Count;++i )
        {
            if(activeList[i].obj == poolItemObj)
            {
                activeList.RemoveAt(i);
                break;
            }
        }
        if (item.name == "RoadSigns")
        {
            roadSignsObjList.Remove(item.obj);
        }
        poolList.Add(item);
        item.obj.transform.SetParent(transform);
        item.obj.SetActive(false);
    }

}

/// <summary>
/// One station's settings. Its mile fields are thresholds on GetPlayerMoveDis that CheckStation
/// passes through one phase at a time.
/// </summary>
[System.Serializable]
public class SupplyStationClass
{
    /// <summary>
    /// Matched against the manager's waveNum, the count of waves spawned so far.
    /// </summary>
    [CNName("出现波数")]
    public int waveNum = 0;
    /// <summary>
    /// Viewport fractions, 0 to 1 across the screen, used by FixStationPos.
    /// </summary>
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离")]
    public int creatMile;
    [CNName("动画距离")]
    public int animationMile;
    [CNName("显示UI距离")]
    public int showPanelMile;
    [CNName("销毁距离")]
    public int destoryMile;
    [CNName("路牌调整")]
    public int fixMile;
    [CNName("类型")]
    public StationType type;
}

/// <summary>
/// Ranges for building a station when no scripted one matches. Integer Random.Range never returns a
/// Max value unless it equals its Min.
/// </summary>
[System.Serializable]
public class SupplyRandomStationClass
{
    [CNName("出现波数，左值,不能填0")]
    public int waveNumMin;
    [CNName("出现波数，右值,不能填0")]
    public int waveNumMax;
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离,左值")]
    public int creatMileMin;
    [CNName("出现距离，右值")]
    public int creatMileMax;
    [CNName("动画距离，左值")]
    public int animationMileMin;
    [CNName("动画距离，右值")]
    public int animationMileMax;
    [CNName("UI距离，左值")]
    public int showPanelMileMin;
    [CNName("UI距离，右值")]
    public int showPanelMileMax;
    [CNName("销毁距离,左值")]
    public int destoryMileMin;
    [CNName("销毁距离,右值")]
    public int destoryMileMax;
    [CNName("路牌调整")]
    private int fixMile = 0;
    [CNName("类型")]
    public StationType[] type;
}

/// <summary>
/// One cloud's motion. The from and to values are viewport x fractions, and curSpeed grows by
/// acceleration each frame in CloudMove.
/// </summary>
[System.Serializable]
public class CloudMoveClass
{
    public GameObject cloudObj;
    public float originalSpeed;
    public float acceleration;
    public float fromPosInScreen;
    public float toPosInScreen;
    public float direction;
    public float curSpeed;
}

/// <summary>
/// A scripted road sign at a distance from the start; isShow stops it from being placed twice.
/// </summary>
[System.Serializable]
public class DistanceClass
{
    public int dis;
    [HideInInspector]
    public bool isShow = false;
}

/// <summary>
/// Pool entry pairing an object with the name it is pooled under.
/// </summary>
public class EndlessPrefab 
{
    public GameObject obj;
    public string name;
}
