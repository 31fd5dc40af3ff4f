/*
 * A single persistent instance drives scene weather. SetWeather loads a prefab named after the
 * weather type from Resources, places pooled clones along z and flags Update to run per-type
 * effects: a snow texture blend in, or timed leaf bursts near the player. HideAllWeather
 * deactivates the pool and starts the snow blend out. Fog and sky colors ease through coroutines,
 * and calls of the same kind share their timer fields. In endless mode, both SetWeather and
 * HideAllWeather also replace the first lightmap of each loaded road.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WeatherMgr : MonoBehaviour {
	/// <summary>
	/// Set in Awake. FogTrigger, SingleWeather and CameraWeather all call through it.
	/// </summary>
	public static WeatherMgr Instance;

	public bool isWeather;

	public weatherType curType;
	public Shader snowTreeShader;
	public Shader cutoutShader;
	public Shader snowTextureShader;

	public AnimationCurve snowComeCurve;
	public AnimationCurve snowExitCurve;
	public GameObject leafEffect;
	/// <summary>
	/// Set when snow is replaced or hidden; Update then calls DoSnowExit until the exit curve
	/// reaches zero.
	/// </summary>
	bool isExitSnow;

	[CNName("人物的偏移", false)]
	public float leafEfecetDeviation = 10;
	public List<LeafEffet> leafEffectListData = new List<LeafEffet> ();
	/// <summary>
	/// Z anchor for weather clones, recomputed on each SetWeather call.
	/// </summary>
	private Vector3 weatherFixPos = Vector3.zero;
	public Texture2D[] lightMap;

	/// <summary>
	/// Holds every clone SetWeather has created, of any weather type; clones are matched by name
	/// when reused.
	/// </summary>
	private List<GameObject> weatherPool = new List<GameObject> ();
	/// <summary>
	/// True only when the last SetWeather changed the type; it gates the snow blend in.
	/// </summary>
	bool isChangeTexture;

	[HideInInspector]
	public List<Material> materiaTreelList = new List<Material> ();
	public List<Material> materialTextureList = new List<Material> ();
	void Awake()
	{
		// DontDestroyOnLoad keeps this object, with its pool and timers, across scene loads.
		Instance = this;
		DontDestroyOnLoad (this);
		Init ();
	}
	/// <summary>
	/// Puts every listed texture material on snowTextureShader with _Num 0. It empties the pool
	/// list without destroying its objects and forgets the current trigger.
	/// </summary>
	public void Init()
	{
		isWeather = false;
		curType = weatherType.Null;
		for (int i = 0; i < materialTextureList.Count; i++) {
			if (materialTextureList [i].shader != snowTextureShader) {
				materialTextureList [i].shader = snowTextureShader;
			}
			materialTextureList [i].SetFloat ("_Num", 0);
		}
		weatherPool.Clear ();
		curFogTrigger = null;
	}
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// Losing the player stops the per-frame weather effects.
		if (Player.self == null) {
			isWeather = false;
		}
		if (isWeather) {
			StartWeatherEffect ();
		}
		if (isExitSnow) {
			DoSnowExit ();
		}
	}
	public void SetWeather(weatherType type,int _num,Vector3 pos,bool isBig = false)
	{
		int index = 0;
		// For example, Snow with isBig gives "Snow_big", loaded from the Weather resources folder.
		string name = type.ToString()+(isBig?"_big":string.Empty);
       
		GameObject weatherPrefab = UnityEngine.Resources.Load ("Weather/" + name) as GameObject;
		// Endless mode anchors to the camera's z and other modes to the object named StartPoint;
		// if the player is more than TheCameraZArea ahead (anchor 0, player 250, area 200), the
		// camera's z is used instead.
		if (Data.self.endlessMode && CameraMgr.self != null) {
			weatherFixPos = new Vector3 (0, 0, CameraMgr.self.transform.position.z);
		} else {
			weatherFixPos = new Vector3 (0, 0, GameObject.Find ("StartPoint").transform.position.z);
		}
		Vector3 playerPos = Player.self.transform.position;
		if (playerPos.z - weatherFixPos.z > CameraMgr.self.TheCameraZArea) {
			weatherFixPos = new Vector3 (0, 0, CameraMgr.self.transform.position.z);
		}

		// Reuses up to _num pooled clones of the prefab and hides the others; copies sit 100 apart
		// in z, so _num 3 at pos zero gives anchor, +100 and +200.
		for(int i=0;i<weatherPool.Count;i++)
		{
			// Unity names instantiated copies with a "(Clone)" suffix, so this matches only copies
			// of the current prefab.
			if(index < _num && weatherPool[i].name == weatherPrefab.name + "(Clone)")
			{
				weatherPool[i].SetActive (true);
				weatherPool[i].transform.position = 
					weatherFixPos + new Vector3(0,0,100*index)+pos;
				index++;
			}
			else
			{
				weatherPool [i].SetActive(false);
			}
		}
		// If one matching clone was reused and _num is 3, two new clones are created at +100 and
		// +200.
		if(index <_num)
		{
			for(int i=0;i<_num-index;i++)
			{
				GameObject weather = GameObject.Instantiate (weatherPrefab) as GameObject;
				weather.transform.position = 
					weatherFixPos + new Vector3(0,0,100*(index+i)) + pos;
				weatherPool.Add (weather);
			}
		}
        

		if (curType == type) {
			isChangeTexture = false;
		} else {
			isChangeTexture = true;
		}
		// Leaving snow for another type starts the snow blend out.
		if (curType == weatherType.Snow && curType != type) {
			isExitSnow = true;
		}
		curType = type;
		isWeather = true;

		// snowTime is shared by the blend in and the blend out, so both restart from zero here.
		snowTime = 0;

		//地图公共贴图
		if (Data.self.endlessMode) {
			foreach (var obj in EndLessModeMgr.Instance.loadedRoadList) {
				PrefabLightmapData lightmaps = obj.GetComponent<PrefabLightmapData> ();
				// lightMap is indexed by the enum's integer value, so it needs an entry for each
				// weather value used in endless mode.
				lightmaps.m_Lightmaps [0] = lightMap [(int)type];
				lightmaps.doApply ();
			}
		}
	}
	float snowTime;
	void StartWeatherEffect()
	{
		if (Player.self == null) {
			return;
		}
		if (curType == weatherType.Rain) {
		
		}
		if (curType == weatherType.Snow) {
			// While the type has just changed, every texture material's _MixNum follows
			// snowComeCurve over the time since SetWeather.
			if (isChangeTexture) {
				snowTime += Time.deltaTime;
				for (int i = 0; i < materialTextureList.Count; i++) {
                    
					materialTextureList [i].SetFloat ("_MixNum", snowComeCurve.Evaluate (snowTime));
				}
			}
		}
		if (curType == weatherType.Leaf) {
            
			// Each emitter fires once its timer passes the interval, plus its exit time once the
			// object exists; with interval 10 and exit 2, the first burst comes after 10 s and
			// later ones every 12 s.
			for (int i = 0; i < leafEffectListData.Count; i++) {
				leafEffectListData [i].leafEffectTime += Time.deltaTime;
				if (leafEffectListData [i].leafEffectTime >
				   leafEffectListData [i].leafEffectInterval + ((leafEffectListData [i].leafEffectObj) == null ? 0:leafEffectListData [i].leafEffectExitTime)) {
                    
					if (leafEffectListData[i].leafEffectObj == null) {
						leafEffectListData[i].leafEffectObj = GameObject.Instantiate(leafEffect) as GameObject;
					}
					float posx = 0f;
					Vector3 res; 
					int timeI = 0;
					// Tries up to 100 random viewport x values within the min/max range until the
					// world point lies within leafEfecetDeviation of the player's z; after 100
					// tries the last point is kept.
					while (true){
						posx = UnityEngine.Random.Range (leafEffectListData[i].leafEffectPosZMin, leafEffectListData[i].leafEffectPosZMax);
						res = Camera.main.ViewportToWorldPoint (new Vector3(posx,leafEffectListData[i].leafEffectPosY, Camera.main.transform.position.x));
						timeI++;
						if (res.z > Player.self.transform.position.z - leafEfecetDeviation
						    && res.z < Player.self.transform.position.z + leafEfecetDeviation) break;
                        
						if (timeI >= 100) {
							break;
						};
					}
					leafEffectListData[i].leafEffectObj.transform.position = res;
					leafEffectListData[i].leafEffectObj.SetActive (true);
					leafEffectListData[i].leafEffectTime = 0;

					// Hides the burst once its exit time has passed.
					StartCoroutine (AutoHideObj (leafEffectListData [i].leafEffectObj, leafEffectListData [i].leafEffectExitTime));
				}
			}
		}

	}
	/// <summary>
	/// Advances the shared snowTime and writes snowExitCurve to the materials; the blend out ends
	/// only when the curve evaluates to exactly 0.
	/// </summary>
	void DoSnowExit()
	{
		snowTime += Time.deltaTime;
		for (int i = 0; i < materialTextureList.Count; i++) {

			materialTextureList [i].SetFloat ("_MixNum", snowExitCurve.Evaluate (snowTime));

			if (snowExitCurve.Evaluate (snowTime) == 0) {
				isExitSnow = false;
				snowTime = 0;
				break;
			}
		}
	}
	IEnumerator AutoHideObj(GameObject obj,float time)
	{
		yield return new WaitForSeconds (time);
		if (obj != null)
			obj.SetActive (false);
	}
	/// <summary>
	/// Null checks skip pool entries whose objects have been destroyed. Outside endless mode the
	/// method returns before resetting the lightmaps and the sky tint.
	/// </summary>
	public void HideAllWeather()
	{
		for(int i=0;i<weatherPool.Count;i++)
		{
			if(weatherPool[i] !=null )
				weatherPool[i].SetActive(false);
		}
		if (curType == weatherType.Snow) {
			isExitSnow = true;
		}
		curType = weatherType.Null;
		snowTime = 0;
		isWeather = false;
		if (!Data.self.endlessMode) {
			return;
		}
		foreach (var obj in EndLessModeMgr.Instance.loadedRoadList) {
			PrefabLightmapData lightmaps = obj.GetComponent<PrefabLightmapData> ();
			lightmaps.m_Lightmaps [0] = lightMap [0];
			lightmaps.doApply ();
		}
		if (skyMaterial != null) {
			skyMaterial.SetColor ("_MyColor", Color.white);
		}
	}
	/// <summary>
	/// Puts each texture material's _MixNum back to 0 and the sky tint back to white.
	/// </summary>
	public void OnDestroy()
	{
		for (int i = 0; i < materialTextureList.Count; i++) {
			materialTextureList [i].SetFloat ("_MixNum", 0);
		}
		if (skyMaterial != null) {
			skyMaterial.SetColor ("_MyColor", Color.white);
		}
		curFogTrigger = null;
	}
	[HideInInspector]
	public bool isFog;
	/// <summary>
	/// Set by FogTrigger when it applies fog, and read by CameraWeather to restore that trigger's
	/// weather.
	/// </summary>
	[HideInInspector]
	public FogTrigger curFogTrigger;
	/// <summary>
	/// The first call records the scene's fog color as startFogColor, which BackFog returns to;
	/// isFirst is never cleared, so later calls keep that first color.
	/// </summary>
	public void ChangeFog(float delay,float change,Color color)
	{
		if (Player.self == null) {
			return;
		}
		if (!isFirst) {
			startFogColor = RenderSettings.fogColor;
			isFirst = true;
		}
		endFogColor = color;
		changeFogTime = change;
		isFog = true;
		StartCoroutine (ChangeFogCor ( delay));
	}
	/// <summary>
	/// changeFogTime is stored even when no fog is active, but nothing is started in that case.
	/// </summary>
	public void BackFog(float delay,float change)
	{
		if (Player.self == null) {
			return;
		}
		changeFogTime = change;
		if (!isFog) {
			return;
		}
		isFog = false;
		StartCoroutine (BackFogCor ( delay));

	}       
	/// <summary>
	/// Blends the fog color from its current value to endFogColor while the fog start distance
	/// falls from 100 to 0; with changeFogTime 2, after 1 s the color is halfway and the start
	/// distance is 50.
	/// </summary>
	IEnumerator ChangeFogCor(float delay)
	{
		yield return new WaitForSeconds (delay);
        
		Color mStart=RenderSettings.fogColor;
		mChangeFogTime=0;
		do {
			RenderSettings.fogColor=Color.Lerp(mStart,endFogColor,mChangeFogTime/changeFogTime);
			mChangeFogTime+=Time.deltaTime;
			RenderSettings.fogStartDistance = 100 - 100 * mChangeFogTime / changeFogTime;
			yield return new WaitForEndOfFrame();
		} while (mChangeFogTime < changeFogTime);
        
	}
	/// <summary>
	/// The reverse of ChangeFogCor: the color moves from endFogColor to startFogColor and the start
	/// distance rises from 0 to 100.
	/// </summary>
	IEnumerator BackFogCor(float delay)
	{
		yield return new WaitForSeconds (delay);
		mChangeFogTime=0;
		do {
			RenderSettings.fogColor=Color.Lerp(endFogColor,startFogColor,mChangeFogTime/changeFogTime);
			RenderSettings.fogStartDistance = 0 + 100 * mChangeFogTime / changeFogTime;

			mChangeFogTime+=Time.deltaTime;
			yield return new WaitForEndOfFrame();
		} while (mChangeFogTime < changeFogTime);


	}

	float changeFogTime = 1;
	float changeSkyTime = 1;
	float mChangeFogTime;
	float mChangeSkyTime;

	bool isFirst;
	Color endFogColor;
	Color startFogColor;

	[HideInInspector]
	public bool isSky;

	public void ChangeSky(float delay,float mTime,Color mSkyColor)
	{
		if (Player.self == null) {
			return;
		}
		changeSkyTime = mTime;

		isSky = true;
		StartCoroutine( ChangeSkyCor( delay, mSkyColor));

	}
	public void BackSky(float mTime)
	{
		if (Player.self == null) {
			return;
		}
		isSky = false;
		changeSkyTime = mTime;

		StartCoroutine (BackSky ());
	}
	Color curskyColor;
	/// <summary>
	/// After the delay, this tints the first material of "tiankong_snow", or of "tiankong" if that
	/// is missing, from white to the given color. If neither object exists, skyMaterial becomes
	/// null and no tint is applied.
	/// </summary>
	IEnumerator ChangeSkyCor(float delay,Color mSkyColor)
	{
		yield return new WaitForSeconds (delay);
		curskyColor = mSkyColor;


		GameObject skyObj = GameObject.Find ("tiankong_snow");

		if (skyObj == null) {
			skyObj = GameObject.Find ("tiankong");
		}
       
		if (skyObj != null) {
			skyMaterial = skyObj.GetComponent<MeshRenderer> ().materials [0];
		} else {
			skyMaterial = null;
			yield break;
		}
       
		mChangeSkyTime = 0;
		do {
			mChangeSkyTime += Time.deltaTime;
			skyMaterial.SetColor ("_MyColor", Color.Lerp (Color.white, mSkyColor, mChangeSkyTime / changeSkyTime));
			yield return new WaitForEndOfFrame();
		} while (mChangeSkyTime < changeSkyTime);
	}
	Material skyMaterial;
	/// <summary>
	/// Blends from the last sky color back to white, but only when a sky material was found and
	/// that color is not white.
	/// </summary>
	IEnumerator BackSky()
	{
		mChangeSkyTime = 0;
		do {
			if (curskyColor != Color.white && skyMaterial != null)
				skyMaterial.SetColor ("_MyColor", Color.Lerp (curskyColor, Color.white, mChangeSkyTime / changeSkyTime));
			mChangeSkyTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		} while (mChangeSkyTime < changeSkyTime);
	}
}
