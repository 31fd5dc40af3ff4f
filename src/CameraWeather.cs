using UnityEngine;
using KV;
/// <summary>
/// Disabling this object reapplies the current fog trigger's weather, or clears all weather when
/// that trigger's type is Null.
/// </summary>
public class CameraWeather : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {

	}
	void OnDisable()
	{
		//图片关闭 还原当前地图天气
		FogTrigger triger = WeatherMgr.Instance.curFogTrigger;
		if (triger == null || !triger.isUseWeather) return;

		if (triger._weatherType == weatherType.Null) {
			WeatherMgr.Instance.HideAllWeather ();
		} else {
			WeatherMgr.Instance.SetWeather (triger._weatherType, triger.num, triger.pos, triger.isBig);
		}
	}
}
