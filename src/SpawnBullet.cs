/*
 * Emits pooled bullets in timed waves from this object's position. Each Spawn entry fires WaveNum
 * waves of SpawnNum objects, WaveInterval seconds apart, before moving to the next entry. Each
 * object's position gets a local offset, optional random jitter per axis and a forward push, and
 * its rotation adds AddRotateV3 to this object's. After the last entry, or when the game is won or
 * the relive panel is open, the spawner recycles itself unless isHideByOther is set.
 */
using System;
using UnityEngine;

public class SpawnBullet : MonoBehaviour
{

    [Serializable]
    public class Spawn
    {
        public int WaveNum;
        public float WaveInterval;
        public int SpawnNum;
        public Vector3 AddRotateV3;
        public float AddPointForward;
        public Vector3 addPositionV3;
        public Vector3 LocalScaleV3;
        public bool isCtrlMove;

        [KV.VisibilityWithBool("isCtrlMove", true)]
        public float MoveSpeed;
        [KV.VisibilityWithBool("isCtrlMove", true)]
        public float MoveDistanceZ;
    }

    public GameObject[] SpawnObjs = new GameObject[1];

    private Transform ThisTF;

    public Spawn[] _Spawns;
    public float SpawnRadiusX;
    public float SpawnRadiusY;
    public float SpawnRadiusZ;
    private float CurWaveInterval;
    public bool isHideByOther;

    private int CurSpawnI;
    private int CurSpawnWaveI;
    private bool isStarted;
    void Awake()
    {
        ThisTF = transform;
    }
    void OnEnable()
    {
        // Start handles the first enable; later enables from pool reuse reset the wave counters
        // here.
        if (isStarted)
        {
            SetInit();
        }
    }
    void SetInit()
    {
        // A zero interval makes the first wave fire on the next Update.
        CurWaveInterval = 0;
        CurSpawnI = 0;
        CurSpawnWaveI = 0;
    }

    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void Update()
    {
        CurWaveInterval -= Tool.deltaTime;
        if (CurWaveInterval <= 0)
        {
            if (CurSpawnI< _Spawns.Length)
            {
                for (int i = 0; i < _Spawns[CurSpawnI].SpawnNum; i++)
                {
                    Vector3 spawnPos = ThisTF.position;
                    if (_Spawns[CurSpawnI].addPositionV3 !=Vector3.zero)
                    {
                        // The offset is rotated into this object's frame and scaled by its x
                        // scale.
                        spawnPos += ThisTF.TransformDirection(_Spawns[CurSpawnI].addPositionV3 * ThisTF.lossyScale.x);
                    }
                    if (SpawnRadiusX > 0)
                    {
                        // Jitter is uniform within ±radius along world axes, drawn separately per
                        // axis and per object.
                        spawnPos.x = spawnPos.x + UnityEngine.Random.Range(-SpawnRadiusX, SpawnRadiusX);
                    }
                    if (SpawnRadiusY > 0)
                    {
                        spawnPos.y = spawnPos.y + UnityEngine.Random.Range(-SpawnRadiusY, SpawnRadiusY);
                    }
                    if (SpawnRadiusZ > 0)
                    {
                        spawnPos.z = spawnPos.z + UnityEngine.Random.Range(-SpawnRadiusZ, SpawnRadiusZ);
                    }
                    if (_Spawns[CurSpawnI].AddPointForward !=0)
                    {
                        spawnPos += ThisTF.forward * _Spawns[CurSpawnI].AddPointForward;
                    }
                    // The prefab is picked at random; the int Random.Range excludes its upper
                    // bound, so every index of SpawnObjs can be chosen.
                    GameObject bulletGO =Data.self.objectPool.SetSpawn(SpawnObjs[UnityEngine.Random.Range(0,SpawnObjs.Length)], spawnPos, ThisTF.rotation * Quaternion.Euler(_Spawns[CurSpawnI].AddRotateV3),null,true).gameObject;
                    if ( _Spawns[CurSpawnI].isCtrlMove)
                    {
                        // Controlled-move entries need the spawned object to carry
                        // FollowTSkillBullet.
                        bulletGO.GetComponent<FollowTSkillBullet>().SetCtrolMove(_Spawns[CurSpawnI].MoveSpeed, _Spawns[CurSpawnI].MoveDistanceZ);
                    }
                    // A zero LocalScaleV3 keeps the prefab's own scale.
                    if (_Spawns[CurSpawnI].LocalScaleV3 != Vector3.zero)
                    {
                        bulletGO.transform.localScale = _Spawns[CurSpawnI].LocalScaleV3;
                    }
                }
               
                // With WaveNum 3 and WaveInterval 0.5, waves fire at 0, 0.5 and 1 s after the
                // entry starts, and the next entry begins 0.5 s after its last wave.
                CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
                CurSpawnWaveI++;
                if (CurSpawnWaveI == _Spawns[CurSpawnI].WaveNum)
                {
                    CurSpawnI++;
                    CurSpawnWaveI = 0;
                }
            }
            else
            {
                if (!isHideByOther)
                {
                    Pool.SetRecycleOrDestroy(this.gameObject);
                }
            }

        }
        // Checked every frame, independently of the wave timer.
        if ((Data.self.isGameWin || PanelGameRelive.bePanelActive()))
        {
            if (!isHideByOther)
            {
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
        }
    }

}
