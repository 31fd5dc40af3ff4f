/*
 * Serializable flight model states with explicit values 0 to 4.
 */
using UnityEngine;

[System.Serializable]
public enum FlyModelState
{
    Fly_Null=0,
    Fly_Start=1,
    Fly_Idle = 2,
    Fly_Run = 3,
    Fly_End = 4
}
