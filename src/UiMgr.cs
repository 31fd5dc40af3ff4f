/*
 * A scene-persistent UI root. Awake sets the static self. Start switches sound on or off from the
 * saved music setting. It also holds the shared dialogue, audio and number-sprite types. It opens
 * the main menu or chapter select, finds or instantiates panels under uiCanvas, and keeps
 * PanelAction, a stack of back handlers pushed and popped by UIMgrControl. Update sends the Escape
 * key to the top handler and releases the joystick and attack controls when no input is held.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UiMgr : MonoBehaviour
{
    public static UiMgr self; //脚本的自身引用    
    public Camera UICamera; //UI摄像机
    public bool isNonShowHpTF = false;
    public GameObject uiCanvas;

    [NonSerialized]
    public GameStateEnum curGameState;

    public PanelLoading panelLoading;
    public PanelShowTips panelShowTips;

    //对话
    public enum DialogueType
    {
        Player,
        FollowT,
        FollowC,
        Enemy
    }

    public enum DialogueEnum
    {
        StartDia,
        EndDia,
        BossDia,
        TriggerDia,
    }

    [System.Serializable]
    public class DialogueOfRole
    {
        public DialogueType speaker;
        [TextArea(1, 2)]
        public string word;
    }

    [System.Serializable]
    public class SkillAudio
    {
        public AudioClip[] audioClips;
    }
    public SkillAudio[] playerSkillAudios;

    //音乐相关
    public AudioClip gameBgAudio;
    public AudioClip BossBgAudio;

    public enum NumSpriteEnum
    {
        Yellow,
        Red,
        White,
        Green,
        CoinsNum,
        RMBNum,
        LevelNum,
        LvNum,
        HurtNum,
        PowerNum,
        RMB_YellowNum,
        HeartNum,
        BossHp,
        WaveNum,
        HitNum,
        TargetNum,
        ChapterNum,
        RMB_Blue,
        DistanceNum,//距离
        EndLessWaveNum,//无尽模式波数
        EndLessWaveNum1,//无尽模式波数
    };

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        self = this;
    }
    
    void Start()
    {

        if (Payment.self.GetIsMusicOn())
        {
            SoundEffectMgr.self.SetAllSoundPlay();
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundStop();
        }
    }

    public bool IsPlayerInSkill = false;

    public void setBgAudio(AudioClip bgAudio)
    {
        Data.self.SetPlayBgAC(bgAudio);
    }

    /// <summary>
    /// Recurses over the whole subtree. Each Image ends at grey 0.7 with full alpha, and
    /// beshadowchild is only passed down.
    /// </summary>
    public void setShadowColor(Transform _trans, bool beshadowchild)
    {
        UnityEngine.UI.Image img = _trans.GetComponent<UnityEngine.UI.Image>();
        if (img)
        {
            img.color = Color.gray;
        }
        img = _trans.GetComponent<UnityEngine.UI.Image>();
        if (img)
        {
            img.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }

        int childcount = _trans.childCount;
        for (int i = 0; i < childcount; i++)
        {
            setShadowColor(_trans.GetChild(i), beshadowchild);
        }
    }

    public static string UiResPath = string.Empty;

    // 设置当前的场景
    public void SetGameState(GameStateEnum newStateEnum,bool change)
    {
        // When change is true, the current state's panel is closed before the new one opens; only
        // the main menu has a close step.
        if (change)
        {
            switch (curGameState)
            {
                case GameStateEnum.ST_GamePanel:
                    break;
                case GameStateEnum.ST_MainMenu:
                    PanelMainMenu.self.exitPanel();
                    break;
            }
        }

        switch (newStateEnum)
        {
            case GameStateEnum.ST_GamePanel:
                break;
            case GameStateEnum.ST_MainMenu:
                PanelMainMenu.OpenPanel();
                break;
        }
    }

    public void loadGameData(bool beShowGoal,bool beShowEndlessGoal)
    {
        // A Unity object is true only when assigned and not destroyed. Without a pool, the loading
        // panel loads it before chapter select can open.
        if ((bool)Data.self.objectPool)
        {
            PanelSelectChapter.OpenPanel(beShowGoal,beShowEndlessGoal);
        }
        else
        {
            self.panelLoading.SetLoadGamePool();
        }
    }

    IEnumerator LoadDataScene()
    {
        yield return StartCoroutine(loadChapterScene("Data"));
        // Runs after the "Data" scene has loaded, because the ObjectPool object comes from that
        // scene.
        Data.self.objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
        PanelSelectChapter.OpenPanel(false,false); 
    }
    IEnumerator loadChapterScene(string str_name)
    {
        self.panelLoading.openPanel();
        // Collects garbage before the scene load starts.
        System.GC.Collect();
        Coroutine LoadCoroutine = StartCoroutine(self.panelLoading.StartLoadScene(str_name));
        yield return LoadCoroutine;
        self.panelLoading.gameObject.SetActive(false);
    }


    public Transform GetPanel(string panelName)
    {
        // Looks under the canvas for a child with this exact name. Failing that, it loads a
        // Resources asset of the same name, instantiates it and parents it with worldPositionStays
        // false, so it keeps its own layout. It returns null if neither exists.
        Transform tf = uiCanvas.transform.Find(panelName); ;
        if (tf)
        {
            return tf;
        }
        else
        {
            var res = Resources.Load(panelName);
            var go = res ? Instantiate(res) as GameObject : null;
            if (go)
            {
                go.transform.SetParent(uiCanvas.transform, false);
                return go.transform;
            }
        }

        return null;
    }

    public static void SetSpriteCustom(UnityEngine.UI.Image im, Sprite sp)
    {
        // A null sprite disables the Image instead of drawing a blank.
        if (sp == null)
        {
            im.enabled = false;
        }
        else
        {
            im.enabled = true;
            im.sprite = sp;
        }
    }

    void Update()
    {
        // Back is ignored during payment, while the teaching panel or loading screen is up, and
        // when no handler is registered. Otherwise only the most recently pushed handler runs.
        if (Input.GetKeyDown(KeyCode.Escape) && !Payment.self.isPaying && !PanelTeach.bePanelActive() && !self.panelLoading.gameObject.activeSelf && PanelAction.Count > 0)
        {
            PanelAction[PanelAction.Count-1]();
        }

        // With no touch and no mouse button held, the game panel's joystick and attack are
        // released every frame, so a missed release event does not leave them held.
        if(Input.touchCount<=0 && !Input.GetMouseButton(0) && GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            GamePanel.self.AttackBtnUp();
        }

    }

    void OnApplicationQuit()
    {
        // Writes all PlayerPrefs changes, including the energy data, to disk on quit.
        PlayerPrefs.Save();
    }
    public List<Action> PanelAction = new List<Action>();
}
