/*
 * Runs the same intro-then-progress-bar loader as a per-frame state machine, extended to load
 * UIScene and then Clear before handing over to the main menu. LoadAni advances the state each
 * frame. In state 4, UpdateLoad moves the bar only once beUpdateLoad is set, which happens 1.5
 * seconds after Start when the intro is skipped, or when the intro ends. Once the bar passes 0.98
 * the two scene loads run one after the other, each started once and awaited by polling
 * SceneAsyncOperation. At the end the object wires up the pools and the teaching panel, opens the
 * main menu and disables itself, which destroys it through OnDisable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InitGame : MonoBehaviour
{
    //界面加载动作1变换
    public Transform animation1TF;
    public Transform animation2TF;
    public Transform progress;

    public Animator animation1;
    public Animator animation2;

    public AnimatorStateInfo curAnimatorState;

    public Transform btnBack;

    public Image progaressIma;
    public Text ProgressText;

    public Transform particle_load;
    public Transform particle_end;

    public Transform progressparticle;

    public bool ShowAniAgain;

    /// <summary>
    /// Set two seconds after Awake by beClickDelay; BtnBack does nothing until then.
    /// </summary>
    bool beCanClick = false;

    private float DisplayProgress = 0.05f;

    int loadState = 0;

    bool beShowAnimation = false;

    Vector3 disPoint;
    Vector3 initPoint;

    AsyncOperation SceneAsyncOperation;

    /// <summary>
    /// Gates UpdateLoad; the bar does not move while this is false.
    /// </summary>
    bool beUpdateLoad = false;
    /// <summary>
    /// Start and finish flags for the two loads, so each LoadGame coroutine is started only once
    /// even though UpdateLoad runs every frame.
    /// </summary>
    bool beLoadUiScene = false;
    bool beStartLoadUiScene = false;
    bool beLoadClear = false;
    bool beStartLoadClear = false;

    void Awake()
    {
        beCanClick = false;
        StartCoroutine(beClickDelay());
    }

    void OnDisable()
    {
        // Deactivating this object, as UpdateLoad does at the end, therefore destroys it.
        DestroyObject(gameObject);
    }

    void Start()
    {
        // Kept alive because LoadGame's single-mode loads unload the scene this object came from,
        // while UpdateLoad still has to poll them.
        DontDestroyOnLoad(gameObject);
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1";
        StepLoggerManager.Instance.SendStep(2);
        if (!beShowAnimation || ShowAniAgain)
        {
            animation1TF.gameObject.SetActive(true);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
            beShowAnimation = true;
            PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
            loadState = 0;
        }
        else
        {
            animation1TF.gameObject.SetActive(false);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            loadState = 3;
            // On the skip path the bar waits 1.5 seconds before it starts moving.
            beUpdateLoad = false;
            StartCoroutine(BeUpdateLoad());
        }

        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z); ;
        disPoint = particle_end.position - particle_load.position;

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    IEnumerator beClickDelay()
    {
        yield return new WaitForSeconds(2.0f);
        beCanClick = true;
    }

    IEnumerator BeUpdateLoad()
    {
        yield return new WaitForSeconds(1.5f);
        beUpdateLoad = true;
    }

    void Update()
    {
        LoadAni();
    }

    void LoadAni()
    {
        switch (loadState)
        {
            case 0:
                animation1TF.gameObject.SetActive(true);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(false);
                loadState = 1;
                break;
            case 1:
                curAnimatorState = animation1.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState = 2;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(true);
                    progress.gameObject.SetActive(false);
                }
                break;
            case 2:
                curAnimatorState = animation2.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState = 3;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(false);
                    progress.gameObject.SetActive(true);
                    // On the intro path the bar starts moving as soon as the second part ends,
                    // with no extra delay.
                    beUpdateLoad = true;
                }
                break;
            case 3:
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(false);
                loadState = 4;
                StepLoggerManager.Instance.SendStep(3);
                break;
            case 4:
                UpdateLoad();
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                break;
        }
        updateParticleLoad();
    }

    /// <summary>
    /// 更新加载
    /// </summary>
    void UpdateLoad()
    {
        if (!beUpdateLoad)
            return;

        // Below 0.9 both increments apply, 0.03 per frame; for example, 0.05 becomes 0.08. From
        // 0.9 up to 0.98 only 0.01 is added.
        if (DisplayProgress < 0.9f)
        {
            DisplayProgress += 0.02f;
        }

        if (DisplayProgress <= 0.98f)
        {
            DisplayProgress += 0.01f;
        }
        else if (DisplayProgress <= 0.99f)
        {
            if (!beLoadUiScene)
            {
                if (!beStartLoadUiScene)
                {
                    StartCoroutine(LoadGame("UIScene"));
                    beStartLoadUiScene = true;
                }
                else
                {
                    // A null operation counts as finished, so the sequence cannot stall on it.
                    if (SceneAsyncOperation == null || SceneAsyncOperation.isDone)
                        beLoadUiScene = true;
                }
            }
            else if (!beLoadClear)
            {
                if (!beStartLoadClear)
                {
                    StartCoroutine(LoadGame("Clear"));
                    beStartLoadClear = true;
                }
                else if (SceneAsyncOperation == null || SceneAsyncOperation.isDone)
                {
                    beLoadUiScene = true;
                    // -1 matches no case, so LoadAni stops changing state and only the particle
                    // update keeps running.
                    loadState = -1;

                    if (PanelCarport.self)
                    {
                        PanelCarport.self.gameObject.SetActive(false);
                    }

                    // The statements after this still run in this call; the destroy triggered by
                    // OnDisable does not stop the method.
                    gameObject.SetActive(false);

                    Data.self.uiPool = GameObject.Find("UiPool").GetComponent<Pool>();
                    // Passing false keeps the pool's local position, rotation and scale relative
                    // to the canvas rather than its world placement.
                    Data.self.uiPool.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
                    Data.self.pathPool = GameObject.Find("PathPool").GetComponent<Pool>();

                    //找教学界面并赋值
                    Transform tf = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
                    if (tf)
                        PanelTeach.self = tf.GetComponent<PanelTeach>();

                    PanelMainMenu.OpenPanel();
                }
            }
        }
    }

    /// <summary>
    /// 异步加载游戏场景
    /// </summary>
    /// <param name="name_scene"></param>
    /// <returns></returns>
    IEnumerator LoadGame(string name_scene)
    {
        SceneAsyncOperation = Application.LoadLevelAsync(name_scene);
        yield return SceneAsyncOperation;
    }

    public void BtnBack()
    {
        if (!beCanClick)
            return;

        loadState = 3;
        // Also sets beUpdateLoad, so skipping the intro does not leave the bar waiting for the
        // 1.5-second delay.
        beUpdateLoad = true;
    }

    void updateParticleLoad()
    {
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount, progressparticle.position.y, progressparticle.position.z);
    }
}
