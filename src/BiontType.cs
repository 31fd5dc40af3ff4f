/*
 * Kinds of living entity: player, normal enemy or boss, valued 0 to 2.
 */
using UnityEngine;

public enum BiontType{
	Player = 0,
	NormalEnemy = 1,
	Boss = 2
}
