/*
 * Keeps a pool of clones per prefab, keyed by prefab name, each under its own container child.
 * Awake builds the containers for the configured targets. Update then instantiates clones a few
 * per frame until each target holds preSpawnNum. SetSpawn hands out an inactive clone, rebuilding
 * destroyed ones and adding one when none is free, then places, parents and usually activates it.
 * Unknown prefabs get a new target on first use. Objects go back by deactivation:
 * SetRecycleOrDestroy re-parents a marked clone under its container and disables it, and destroys
 * any object without PoolSign.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

public class Pool : MonoBehaviour
{
    /// <summary>
    /// 对象池初始化保存的数据
    /// </summary>
    [Serializable]
    class Target
    {
        /// <summary>
        /// 被克隆的对象
        /// </summary>
        public GameObject Obj;
        /// <summary>
        /// 池中预拥有数量
        /// </summary>
        public int preSpawnNum;
        /// <summary>
        /// 池中对象列表
        /// </summary>
        internal List<GameObject> spawnObjs = new List<GameObject>();
        /// <summary>
        /// 生产出的对象保存的父对象
        /// </summary>
        internal Transform spawnParentTF;

        /// <summary>
        /// curI is the slot where the next search starts, just after the last one handed out;
        /// startI is where the current search began.
        /// </summary>
        int curI = 0;
        int startI = 0;
        /// <summary>
        /// 提前绘制对象
        /// </summary>
        public void SetAddObj(bool isRTF)
        {
            GameObject temp = Instantiate(Obj);
            // PoolSign records the container, so the static SetRecycleOrDestroy knows where to
            // return the clone.
            temp.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            temp.name += spawnObjs.Count;
            // For RectTransform pools worldPositionStays is false, so UI clones keep their local
            // layout values when re-parented.
            temp.transform.SetParent(spawnParentTF, !isRTF);
            temp.SetActive(false);
            spawnObjs.Add(temp);
        }
        /// <summary>
        /// 修复池对象被销毁的情况
        /// </summary>
        /// <param name="SpawnObjsI"></param>
        GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject temp = Instantiate(Obj);
            temp.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            temp.name += SpawnObjsI;
            temp.transform.SetParent(spawnParentTF, !isRTF);
            temp.SetActive(false);
            // Replaces the destroyed entry in place, so slot indices and the cursor stay valid.
            spawnObjs[SpawnObjsI] = temp;
            return spawnObjs[SpawnObjsI];
        }

        /// <summary>
        /// 拿到准备好的游戏对象
        /// </summary>
        public GameObject SetSpawn(Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            Transform temp = SetFindHideObj(isRTF).transform;
            temp.position = position;
            temp.rotation = rotation;
            // With no parent given, a clone that an earlier call parented elsewhere is moved back
            // under its container.
            if (parentTF == null)
            {
                if (temp.parent != spawnParentTF)
                {
                    temp.SetParent(spawnParentTF, !isRTF);
                }
            }
            else
            {
                temp.SetParent(parentTF, !isRTF);
            }
            // With isAutoShow false the clone comes back inactive; until the caller activates it,
            // later SetSpawn calls still treat it as free.
            if (isAutoShow)
            {
                temp.gameObject.SetActive(true);
            }

            return temp.gameObject;
        }
        /// <summary>
        /// 寻找被隐藏对象池对象，若找不到，则新建一个对象
        /// </summary>
        /// <returns></returns>
        GameObject SetFindHideObj(bool isRTF)
        {
            // Searches from the cursor to the end, then from 0 up to where it began. Example: four
            // clones, cursor 2, slots 2 and 3 active and slot 0 inactive; the first loop fails,
            // the second returns slot 0 and leaves the cursor at 1.
            startI = curI;
            while (curI < spawnObjs.Count)
            {
                // A null entry means the clone was destroyed elsewhere; it is rebuilt in place and
                // returned.
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            curI = 0;
            while (curI < startI)
            {
                // SetHideAll can remove entries, so startI may exceed the current count.
                if (curI >= spawnObjs.Count)
                {
                    break;
                }
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            // Every clone is active, so a new one is appended and returned, and the search starts
            // from 0 next time.
            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }
    [SerializeField]
    List<Target> targets;

    Transform myTF;
    /// <summary>
    /// Maps prefab name to index in targets. Two targets with the same name make Dictionary.Add
    /// throw in Awake. A different prefab sharing a name shares the pool.
    /// </summary>
    Dictionary<string, int> targetDic = new Dictionary<string, int>();
    /// <summary>
    /// object是否是RectTransform
    /// </summary>
    bool isRectTransform;
    /// <summary>
    /// 是否在场景中不可删除
    /// </summary>
    public bool isDontDestroyOnLoad;
    /// <summary>
    /// 预生成延迟时间
    /// </summary>
    public float preSpawnDelaytime;
    /// <summary>
    /// 是否预生成
    /// </summary>
    bool isPreSpawn = true;
    /// <summary>
    /// 每次预生成数量
    /// </summary>
    public int preSpawnNumWithFrame = 1;

    int curPreSpawnNumWithFrame = 0;
    int curPreSpawnTargetsI = 0;
    /// <summary>
    /// Must run before any SetSpawn, which needs targetDic and the containers.
    /// </summary>
    void Awake()
    {
        myTF = transform;
        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }

        for (int i = 0; i < targets.Count; i++)
        {
            targetDic.Add(targets[i].Obj.name, i);
            if (isRectTransform)
            {
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name).AddComponent<RectTransform>()).transform;
            }
            else
            {
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name)).transform;
            }
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
    }

    void Start()
    {
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }
    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (curPreSpawnTargetsI < targets.Count)
        {

        }
    }
    /// <summary>
    /// Each frame takes up to preSpawnNumWithFrame steps; a step either adds one clone or moves to
    /// the next target. Example with 2 steps and preSpawnNum 3 and 1: frame 1 adds two; frame 2
    /// adds one and advances; frame 3 adds one, advances past the end and stops.
    /// </summary>
    void Update()
    {
        if (isPreSpawn && targets.Count > 0)
        {
            curPreSpawnNumWithFrame = 0;
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                // Clones made by SetSpawn count toward preSpawnNum too.
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI >= targets.Count)
                    {
                        isPreSpawn = false;
                        break;
                    }
                }
                curPreSpawnNumWithFrame++;
            }
        }
    }

    /// <summary>
    /// 当有新的对象进入池中时，执行此对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <param name="parentTF"></param>
    /// <param name="isAutoShow">object是否自动显示</param>
    /// <returns></returns>
    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int temp;

        // The lookup uses obj.name, so passing a clone whose name was changed creates a separate
        // target.
        if (targetDic.TryGetValue(obj.name, out temp))
        {
            return targets[temp].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
        // The new index is the dictionary count, which matches targets.Count as long as both
        // always grow together.
        int tempL = targetDic.Count;
        targetDic.Add(obj.name, tempL);
        Target tempTarget = new Target();
        tempTarget.Obj = obj;
        if (isRectTransform)
        {
            tempTarget.spawnParentTF = (new GameObject(tempTarget.Obj.name).AddComponent<RectTransform>()).transform;
        }
        else
        {
            tempTarget.spawnParentTF = (new GameObject(tempTarget.Obj.name)).transform;
        }
        tempTarget.spawnParentTF.SetParent(myTF, !isRectTransform);
        // The first clone is inactive, so the SetSpawn below hands out that clone.
        tempTarget.SetAddObj(isRectTransform);
        targets.Add(tempTarget);
        return targets[tempL].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
    }

    /// <summary>
    /// Deactivates every active clone and drops destroyed entries; the j-- re-checks the entry that
    /// shifted into slot j after RemoveAt.
    /// </summary>
    public void SetHideAll()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeInHierarchy)
                    {
                        targets[i].spawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }


    /// <summary>
    /// 回收利用或者删除克隆对象
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        // Static, so any object can be returned without a Pool reference.
        PoolSign ps = obj.GetComponent<PoolSign>();
        if (ps != null)
        {
            if (obj.transform.parent != ps.spawnParentTF)
            {
                // Assigning parent keeps the world position, unlike the !isRTF setting used
                // elsewhere.
                obj.transform.parent = ps.spawnParentTF;
            }
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }
}
