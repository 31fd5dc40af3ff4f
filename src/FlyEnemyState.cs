/*
 * Flying enemy states, numbered from 1 rather than 0.
 */
using UnityEngine;

public enum FlyEnemyState{
    T_Idle = 1,
    T_SpecialIdle,
    T_Move,
    T_Hurt,
    T_Dead,
    T_Dialog,
}
