/*
 * Serializable animator playback modes with explicit values 0 to 2.
 */
using UnityEngine;

[System.Serializable]
public enum AnimatorShowType{
	ALWAYS = 0,			//重复播放
	INTERVAL_PLAY = 1,	//区间内循环播放
	INTERVAL_APPEAR = 2,
}
