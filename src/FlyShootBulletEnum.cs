/*
 * Serializable bullet firing modes: straight line is 0 and tracking is 1.
 */
using UnityEngine;
[System.Serializable]
public enum FlyShootBulletEnum{
	ShootLine=0,					//直线
	ShootTrack = 1,					//追踪
}
