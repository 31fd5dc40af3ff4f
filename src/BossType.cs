/*
 * Boss identifiers backed by int, numbered from zero upward.
 */
using UnityEngine;

public enum BossType : int
{
    Boss0 = 0,
    Boss1,
}
