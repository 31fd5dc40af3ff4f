/*
 * Serializable settings and runtime state for one leaf emitter; WeatherMgr advances
 * leafEffectTime, creates leafEffectObj and places it using the viewport position fields.
 */
using UnityEngine;

[System.Serializable]
public class LeafEffet
{
	[HideInInspector]
	public float leafEffectTime;
	[HideInInspector]
	public GameObject leafEffectObj;
	[CNName("落叶特效屏幕比列 Y轴", false)]
	public float leafEffectPosY;
	[CNName("落叶特效出现的间隔", false)]
	public float leafEffectInterval = 10f;
	[CNName("落叶特效存在时间", false)]
	public float leafEffectExitTime = 2f;
	[CNName("落叶特效屏幕比列Z轴Min", false)]
	public float leafEffectPosZMin = 0.3f;
	[CNName("落叶特效屏幕比列Z轴Max", false)]
	public float leafEffectPosZMax = 0.7f;
}
