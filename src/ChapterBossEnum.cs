/*
 * Chapter boss identifiers with explicit values 0 to 2.
 */
using UnityEngine;

public enum ChapterBossEnum
{
	Boss_QG = 0,
	Boss_Pig = 1,
	Boss_Fly = 2,
}
