/*
 * Drives a loading screen made of a fill image, a percentage label and a particle that slides
 * along the bar as the fill grows. beLoadGamePool picks one of two modes. In scene mode a caller
 * runs LoadScene, which loads a named scene asynchronously, eases the bar toward the operation's
 * progress and then hides the panel. In pool mode SetLoadGamePool makes Update advance the bar one
 * step per frame and start loading the "Data" scene partway through. On reaching 100% it hides the
 * panel, caches the loaded Pool and opens chapter selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelLoading : MonoBehaviour
{
	/// <summary>
	/// Self is set in Awake, so it stays null until the panel's GameObject has been active once.
	/// </summary>
	public static PanelLoading Self;


	public Image progressImg;
	public Text progressNum;

	public Transform particle_load;
	public Transform particle_end;

	Vector3 disPoint;

	Vector3 initPoint;

    bool beLoadGamePool = false;
    float loadprogress = 0;

    AsyncOperation SceneAsyncOperation_loadpool = null;

	void Awake()
	{
		Self=this;
	}

	void OnEnable()
	{
		progressImg.fillAmount = 0;
		
		progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
	}

	// Use this for initialization
	void Start ()
	{
		initPoint = new Vector3(particle_load.position.x,particle_load.position.y,particle_load.position.z);

		disPoint = particle_end.position-particle_load.position;
	}

	// Update is called once per frame
	void Update () 
    {

		updateParticleLoad();

        if (beLoadGamePool)
        {
            LoadGameObjectPool();
        }
        else
        {
            LoadLevel();
        }
	}

	public void openPanel()
	{
		gameObject.SetActive(true);
        progressImg.fillAmount = 0;
        progressNum.text = "0%";
        gameObject.SetActive(true);
	}
	public void exitPanel()
	{
		gameObject.SetActive(false);
	}

	public IEnumerator LoadScene(string sceneStr)
	{
		beLoadGamePool = false;
		yield return StartCoroutine(StartLoadScene(sceneStr));
	}

	/// <summary>
    /// 切换场景模块
    /// </summary>
    /// <param name="sceneStr"></param>
    /// <returns></returns>
	public IEnumerator StartLoadScene(string sceneStr)
    {
        float DisplayProgress = 0.0f;
        float ToProgress = 0.0f;

        // Waiting for the end of the frame lets the frame that enabled the panel finish rendering
        // before the load begins.
        yield return new WaitForEndOfFrame();

        AsyncOperation SceneAsyncOperation = new AsyncOperation();
		SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);

        while (!SceneAsyncOperation.isDone)
        {
			ToProgress = SceneAsyncOperation.progress;
            // The shown value rises by at most 0.01 per frame and this loop runs until it catches
            // up. If progress jumps to 0.9, the bar needs about 90 frames even if loading finishes
            // sooner.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;

                progressImg.fillAmount = DisplayProgress;

                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";

                yield return null;
            }

            yield return null;
        }

        // After the operation completes, the bar runs to full at 0.02 per frame. An overshoot such
        // as 1.02 is harmless because Image.fillAmount clamps to 0–1, so the label reads 100%.
        ToProgress = 1;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;

            progressImg.fillAmount = DisplayProgress;

            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";

            yield return null;
        }

		exitPanel();
    }





    /// <summary>
    /// 切换数据层
    /// </summary>
    private void LoadLevel()
    {

        if (!beLoadGamePool)
        {
            return;
        }
        
        // Follows the same ramp as LoadGameObjectPool, but at 100% it only calls exitPanel.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;

            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)
                {
                    loadprogress = 0.95f;
                }
            }
        }
        else if (loadprogress <= 1f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                exitPanel();
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    /// <summary>
    /// 更新加载进度粒子坐标
    /// </summary>
	void updateParticleLoad()
	{ 
		// Only x follows the fill. Example: start x = 2, end x = 12 and fill 0.3 give x = 2 + 10 ×
		// 0.3 = 5, while y and z keep their current values.
		particle_load.position = new Vector3(initPoint.x + disPoint.x*progressImg.fillAmount,particle_load.position.y,particle_load.position.z);
	}

    public void SetLoadGamePool()
    {

        beLoadGamePool = true;
        loadprogress = 0;
        gameObject.SetActive(true);
    }

    private void LoadGameObjectPool()
    {
        if (!beLoadGamePool)
        {
            return;
        }

        // The ramp uses fixed steps: roughly ten frames to pass 0.10, then one frame in each of
        // the next two bands. The frame that lands just above 0.11 and at most 0.12 starts
        // StartLoadPool.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;

            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)
                {
                    loadprogress = 0.95f;
                }
            }
        }
        else if (loadprogress <= 1f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                beLoadGamePool = false;
                gameObject.SetActive(false);
                // GameObject.Find returns null when no active object is named ObjectPool, and
                // GetComponent would then throw, so the loaded Data scene must contain one.
                Data.self.objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
                PanelSelectChapter.OpenPanel(false, false);
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    public IEnumerator StartLoadPool()
    {
        yield return new WaitForEndOfFrame();
        SceneAsyncOperation_loadpool = new AsyncOperation();
        SceneAsyncOperation_loadpool = Application.LoadLevelAsync("Data");
    }
}
