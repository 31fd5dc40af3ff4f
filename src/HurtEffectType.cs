/*
 * Hurt effect types; only Normal, with value 0, is defined.
 */
using UnityEngine;

//特效受伤类型
public enum HurtEffectType
{
	Normal = 0,
}
