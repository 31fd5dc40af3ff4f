/*
 * Keeps a pool of clones of createObj. Each time the object is enabled, it places one clone per
 * createSpawnList entry at that entry's local position and rotation under this transform.
 * spawnList holds every clone ever made and curSpawnList those in use; disabling deactivates all
 * clones and empties curSpawnList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 克隆生成体
/// </summary>
public class CreateSpawn : MonoBehaviour
{
    [Serializable]
    public class CreateInfo
    {
        public Vector3 initRotate;
        public Vector3 initPos;
    }
    public Transform createObj;
    public List<CreateInfo> createSpawnList;
    public List<Transform> spawnList = new List<Transform>();
    public List<Transform> curSpawnList = new List<Transform>();
    Transform myTF;
    void Awake()
    {
        myTF = transform;
    }
    void OnEnable()
    {
        CreateTFSpawn();
    }
    void OnDisable()
    {
        Hide();
    }

    private void Hide()
    {
        for (int i = 0; i < spawnList.Count; i++)
        {
            spawnList[i].gameObject.SetActive(false);
        }
        curSpawnList.Clear();
    }

    private void CreateTFSpawn()
    {
        curSpawnList.Clear();
        for (int i = 0; i < createSpawnList.Count; i++)
        {
            Transform tf = CreateTransform();
            tf.localPosition = createSpawnList[i].initPos;
            tf.localEulerAngles = createSpawnList[i].initRotate;
            curSpawnList.Add(tf);
            // Passing worldPositionStays false keeps the local position and rotation set above
            // relative to this parent.
            tf.SetParent(myTF, false);
            tf.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reuses the first pooled clone not yet in curSpawnList; otherwise it instantiates a new one
    /// and adds it to the pool. For example, three entries with a pool of two reuse both and create
    /// one.
    /// </summary>
    private Transform CreateTransform()
    {
        Transform tf = null;

        for (int i = 0; i < spawnList.Count; i++)
        {
            if (!curSpawnList.Contains(spawnList[i]))
            {
                curSpawnList.Add(spawnList[i]);
                return spawnList[i];
            }
        }

        if (tf == null)
        {
            tf = Instantiate(createObj);
            spawnList.Add(tf);
        }
        return tf;
    }
}
