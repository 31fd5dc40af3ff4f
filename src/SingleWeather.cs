using UnityEngine;
using KV;
//单独给boss用的
public class SingleWeather : MonoBehaviour {

	// Use this for initialization
	public weatherRateData[] data;
	/// <summary>
	/// Number of weather copies to place.
	/// </summary>
	public int num;
	bool isCreated;

	public bool isBig;

    [CNName("启用雾化配置", false)]
    public bool isUseFog = false;
	[VisibilityWithBool("isUseFog", true)]
	public float delayTime;
	bool isTrigger;
	[VisibilityWithBool("isUseFog", true)]
	public Color changeColor;
	[VisibilityWithBool("isUseFog", true)]
	public float changeTime = 1f;
    
	public bool isChangeSky;
	[VisibilityWithBool("isChangeSky", true)]
	public  Color skyColor;
	[VisibilityWithBool("isChangeSky", true)]
	public float skyDelayTime;
	[VisibilityWithBool("isChangeSky", true)]
	public float skyChangeTime = 1f;
    /// <summary>
    /// 生成的位置,默认不修改
    /// </summary>
    [CNName("生成位置偏移", false)]
    public Vector3 creatPos = Vector3.zero;
	void Start () {

	}

	void OnEnable()
	{
		isCreated = false;
	}
	// Update is called once per frame
	void Update () {
		// Runs once per enable, and waits for a player because SetWeather reads Player.self and
		// the fog and sky calls return early without one.
		if (!isCreated && Player.self != null) {
			isCreated = true;
			creatWeather ();
			if(isUseFog)
			{
				WeatherMgr.Instance.ChangeFog (delayTime, changeTime, changeColor);
			}
			if (isChangeSky) {
				WeatherMgr.Instance.ChangeSky (skyDelayTime, skyChangeTime, skyColor);
			}
		}


	}
	void creatWeather()
	{
		float rate = UnityEngine.Random.Range (0f, 1f);
		float sum = 0f;
		for (int i = 0; i < data.Length; i++) {
			// One random number is drawn for all entries; entry 0 hits below its rate, a later entry
			// between the sum of the earlier rates and that sum plus its own. With rates 0.3 and 0.5, entry 1 hits
			// between 0.3 and 0.8. When nothing hits, no weather is set.
			sum += data [i].rate;
			if (rate < sum) {
				WeatherMgr.Instance.SetWeather (data [i].type, num,creatPos,isBig);
				return;
			}
		}
	}

	void OnDisable()
	{
		if(WeatherMgr.Instance != null)
		{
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
/// <summary>
/// One weighted choice for SingleWeather; rate is compared against a draw in 0 to 1.
/// </summary>
[System.Serializable]
public class weatherRateData
{
	public weatherType type;
	public float rate;
}
