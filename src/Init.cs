/*
 * Drives the loading screen as a per-frame state machine: an optional two-part intro animation,
 * then a progress bar that creeps up and starts an asynchronous load of UIScene. A PlayerPrefs
 * flag limits the intro to the first run unless ShowAniAgain forces it. Start picks the starting
 * state, Update calls LoadAni each frame, and BtnBack jumps straight to the progress bar. A
 * particle marker follows the bar's fill along the x axis.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 游戏加载界面
/// </summary>
public class Init : MonoBehaviour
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
    /// Fill shown on the bar, from 0 to 1. It starts at 5% and is raised by LoadAni in state 4.
    /// </summary>
    private float DisplayProgress = 0.05f;

    /// <summary>
    /// 0 shows intro part 1, 1 waits for it to end, 2 waits for part 2, 3 switches to the progress
    /// bar, and 4 advances the bar.
    /// </summary>
    int loadState = 0;

    bool beShowAnimation = false;

    /// <summary>
    /// Offset from the load particle to the end particle; only its x is used to place
    /// progressparticle.
    /// </summary>
    Vector3 disPoint;
    Vector3 initPoint;

    AsyncOperation SceneAsyncOperation;

    void Start()
    {
        // Application.LoadLevelAsync loads UIScene in single mode, which unloads the current
        // scene, so this object is kept alive across that load.
        DontDestroyOnLoad(gameObject);
        beShowAnimation = (PlayerPrefs.GetString("beShowAnimation") == "1") ? true : false;
        // The intro runs when the stored key is missing or not "1", or when ShowAniAgain is set.
        // The flag is written at once, so later launches skip to state 3.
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
        }

        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z); ;
        // Captured once here, so moving either particle later does not change the marker's track.
        disPoint = particle_end.position - particle_load.position;

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString()+"%";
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
                // normalizedTime reaches 1.0 once the layer-0 state has played through; only then
                // does the next part start.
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
                }
                break;
            case 3:
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                // State 3 lasts a single frame: it hides the back button and moves on, which is
                // why BtnBack can re-enter here from any state.
                btnBack.gameObject.SetActive(false);
                loadState = 4;
                break;
            case 4:
                // Adds 0.01 per frame until progress passes 0.97. A frame in the (0.97, 0.98] band
                // starts the scene load and steps once more, and the (0.98, 0.99] band adds
                // nothing, so the bar holds there.
                if (DisplayProgress <= 0.97f)
                {
                    DisplayProgress += 0.01f;
                }
                else if (DisplayProgress <= 0.98f)
                {
                    StartCoroutine(LoadGame());
                    DisplayProgress += 0.01f;
                }
                else if (DisplayProgress <= 0.99f)
                {
                    if (SceneAsyncOperation != null)
                        if (!SceneAsyncOperation.isDone)
                        {
                        }
                }
                progaressIma.fillAmount = DisplayProgress;
                // Truncates to a whole percent; for example, a fill of 0.456 shows "45%".
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString()+"%";
                break;
        }
        updateParticleLoad();
    }

    /// <summary>
    /// 异步加载UIScene
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadGame()
    {
        // Stored in the field so state 4 can check the load's status.
        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");
        yield return SceneAsyncOperation;
    }

    IEnumerator InitGame()
    {
        float DisplayProgress = 0.0f;
		float ToProgress = 0.0f;

        yield return new WaitForEndOfFrame();


        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");

        while (SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;

            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;

                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString()+"%";

                yield return null;
            }
        }
        ToProgress = 1.0f;

        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString()+"%";

            yield return null;
        }
        gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Skips any remaining intro by forcing state 3, which then shows the bar.
    /// </summary>
    public void BtnBack()
    {
        loadState = 3;
    }

    void updateParticleLoad()
    {
        // Only x moves: with the load particle at x 0 and the end particle at x 10, a fill of 0.5
        // puts the marker at x 5.
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount, progressparticle.position.y, progressparticle.position.z);
    }
}
