/*
 * Serializable bullet path modes: a straight line or one of two tracking variants.
 */
using UnityEngine;
[System.Serializable]
public enum BulletPathEnum
{
	ShootLine = 0,
	ShootTrackStart,
	ShootTrackAlways,
}
