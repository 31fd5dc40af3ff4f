/*
 * Holds a chapter id and rescue type and zeroes its three progress counters on each enable;
 * nothing in this class reads or advances them.
 */
using UnityEngine;

public class ResuceAnimal : MonoBehaviour {
    public int ChapterId;//关卡类型
    public ResuceType resuceType;//救助类型
    int CurResucedEnemyWaves;//已经刷怪的波数
    int CurResucedEnemyNum;//已经刷怪的数量
    int CurResucedSpecialEnemys;//已经刷怪的特殊
    void Start()
    {

    }
    void Update()
    {

    }

    void OnEnable()
    {
        CurResucedEnemyWaves = 0;
        CurResucedEnemyNum = 0;
        CurResucedSpecialEnemys = 0;
    }

    public enum ResuceType
    {
        ResuceWaveEnemy,
        ResuceNumEnemy,
        ResuceSpecifiedEnemy
        
    }
}
