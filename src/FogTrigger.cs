/*
 * Applies fog, weather and sky-color changes through the WeatherMgr singleton once per enable. It
 * fires either when the player enters its collider (unless isUseWaveNum is set) or when a sibling
 * EnemyCreat's CurWaveI plus one equals waveNum. The isTrigger latch keeps triggerFunc to a single
 * run until the next OnEnable. OnDisable clears the manager's current trigger, hides every weather
 * effect and reverts the fog and sky that this trigger enabled.
 */
using UnityEngine;
using KV;
//地图中环境变化
public class FogTrigger : MonoBehaviour {

    [CNName("启用雾化配置", false)]
    public bool isUseFog = true;
	[VisibilityWithBool("isUseFog", true)]
	public FogTriggerType type;
	[VisibilityWithBool("isUseFog", true)]
	public float delayTime;
	private bool isTrigger;
	[VisibilityWithBool("isUseFog", true)]
	public Color changeColor;
	[VisibilityWithBool("isUseFog", true)]
	public float changeTime = 1f;

    [CNName("启用天气配置", false)]
    public bool isUseWeather = true;
	[VisibilityWithBool("isUseWeather", true)]
	public weatherType _weatherType;
	[VisibilityWithBool("isUseWeather", true)]
	public bool isBig;
	[VisibilityWithBool("isUseWeather", true)]
	public int num;
	[VisibilityWithBool("isUseWeather", true)]
	public Vector3 pos;
	[VisibilityWithBool("isUseWeather", true)]
	public float weatherDelay;
	[VisibilityWithBool("isUseWeather", true)]
	public bool isBossCamera;

	public bool isChangeSky;
	[VisibilityWithBool("isChangeSky", true)]
	public Color skyColor;
	[VisibilityWithBool("isChangeSky", true)]
	public float skyDelayTime;
	[VisibilityWithBool("isChangeSky", true)]
	public float skyChangeTime = 1f;

	private EnemyCreat ec;

	public bool isUseWaveNum;
	[VisibilityWithBool("isUseWaveNum", true)]
	public int waveNum;

	public enum FogTriggerType
	{
		进入=0,
		退出,
	}
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Resets the latch and looks up EnemyCreat on every enable, so a re-enabled trigger can fire
	/// again.
	/// </summary>
	void OnEnable()
	{
		isTrigger = false;
		ec = gameObject.GetComponent<EnemyCreat> ();
	}

	// Update is called once per frame
	void Update () {
		// The wave check does not look at isUseWaveNum, so it runs whenever an EnemyCreat is
		// present; with waveNum 2 it fires when CurWaveI is 1.
		if (!isTrigger && ec != null && ec.CurWaveI + 1 == waveNum) {
			triggerFunc ();
			isTrigger = true;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (isTrigger || other.gameObject != Player.self.gameObject || isUseWaveNum) {
			return;
		}
		isTrigger = true;
		triggerFunc ();

	}

	static System.Action mc;
	void triggerFunc()
	{
		if(isUseFog)
		{
			// Registering here lets CameraWeather restore this trigger's weather when it is
			// disabled.
			WeatherMgr.Instance.curFogTrigger = this;
			if (type == FogTriggerType.进入) {
				WeatherMgr.Instance.ChangeFog (delayTime, changeTime, changeColor);
			} else if (type == FogTriggerType.退出) {
				WeatherMgr.Instance.BackFog (0, changeTime);
			}
		}
	
		// With isBossCamera set, weather is skipped here; otherwise it is applied or hidden after
		// weatherDelay via Tool.SetCoroutine on this component.
		if(isUseWeather && !isBossCamera)
        {
            if (_weatherType == weatherType.Null)
            {
				Tool.SetCoroutine(this,()=>{
					WeatherMgr.Instance.HideAllWeather();
				},weatherDelay,false);
                
            }
            else
            {
				Tool.SetCoroutine(this,()=>{
					WeatherMgr.Instance.SetWeather(_weatherType, num, pos, isBig);
				},weatherDelay,false);
            }
        }

		if (isChangeSky) {
			WeatherMgr.Instance.ChangeSky (skyDelayTime, skyChangeTime, skyColor);

		}
	}

	/// <summary>
	/// The manager null check matters during teardown, when the manager may already be destroyed.
	/// </summary>
	void OnDisable()
	{
		if(WeatherMgr.Instance != null)
		{
			WeatherMgr.Instance.curFogTrigger = null;
			//只要雾化消失 则一定消除环境
			WeatherMgr.Instance.HideAllWeather();
			if(isUseFog)
			{
				WeatherMgr.Instance.BackFog (0, changeTime);
			}
			if (isChangeSky) {
				WeatherMgr.Instance.BackSky (skyChangeTime);
			}
		}
	}

}
