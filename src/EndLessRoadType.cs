/*
 * Endless mode road segment kinds with explicit values 0 and 1.
 */
using UnityEngine;

public enum EndLessRoadType{
    普通路段 = 0,
    过渡路段 = 1,
}
