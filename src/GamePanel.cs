/*
 * Runs the in-game HUD for a play session and acts as its singleton. Enabling it resets session
 * state in Data and decides which attack and skill buttons appear, based on teaching progress,
 * chapter and endless mode. GetSkillCD must fill the cooldown lists before Update reads them. Each
 * frame, Update opens the start story dialog once, passes joystick and attack input to Player,
 * ticks skill cooldowns and their fill images, moves the skill tip, counts play time and checks
 * the idle movement hint. Button handlers start skills, pause and resume, return to the menu and
 * run the win sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using UnityEngine.EventSystems;

public class GamePanel : MonoBehaviour
{
    private const string panelName = "GamePanel";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. OpenPanel looks the panel up through UiMgr only when
    /// no instance is set.
    /// </summary>
    public static GamePanel self;

    public GameObject nomalPanel;
    public GameObject flyShootPanel;

    public EventTrigger attackBtn;
    public Transform stopPanel;
    /// <summary>
    /// Seconds between pushes of the attack-button state to Player in Update, so a press or release
    /// can take up to this long to reach Player.
    /// </summary>
    public float attackBtnCD = 1;

    public Transform BossComePanel;
    public Transform BossStartPanel;

    public Image[] playerSkillCDTmImage;
    public Button[] playerSkillBtn;

    /// <summary>
    /// The CD lists hold each skill's full cooldown and the IsInCD lists hold the seconds left,
    /// where exactly 0 means ready. The HUD uses only index 0 of each list.
    /// </summary>
    List<float> playerSkillCD = new List<float>(3);
    public List<float> playerSkillIsInCD = new List<float>(3);

    List<float> followCSkillCD = new List<float>(3);
    public List<float> followCSkillIsInCD = new List<float>(3);

    /// <summary>
    /// Filled with the same cooldowns as followCSkillCD, but ticked separately for the flying-mode
    /// skill.
    /// </summary>
    List<float> followCFlySkilCD = new List<float>(3);
    public List<float> followCFlyShillIsInCD = new List<float>(3);

    public AudioClip BossComeAudio;

    bool isAttackBtnDown = false;
    float tempAttackBtnCD = 0f;

    public TaskShow taskShow;
    public Joystick joystick;

    public GameDoubleHit gameDoubleHit;

    public GoRight goRightAni;

    public BossHp bossHp;

    public Transform skillTipAni;
    public Transform backMainMenuTip;

    public GameObject taskTopShow;
    public GameObject pauseObj;

    /// <summary>
    /// NonSerialized keeps these public fields out of the Inspector and out of Unity serialization.
    /// </summary>
    [System.NonSerialized]
    public bool beTeachFlySkill;
    [System.NonSerialized]
    public bool beTeachMove = false;

    #region
    /// <summary>
    /// True only when an instance exists and its own GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if(self == null || !self.gameObject.activeSelf)
        {
            return false;
        }

        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
                self = panelTF.GetComponent<GamePanel>();
        }

        self.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Lower bound applied to each skill cooldown in GetSkillCD.
    /// </summary>
    float minSkillCD;
    void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void OnEnable()
    {
        // self already equals this here, since Awake runs before this object's first OnEnable.
        self.flyShootPanel.gameObject.SetActive(false);
        self.nomalPanel.gameObject.SetActive(true);
        taskShow.gameObject.SetActive(true);
        // Rebuilds the cooldown lists for the currently selected player and follow character
        // before Update indexes into them.
        GetSkillCD();
        BossComePanel.gameObject.SetActive(false);
        beGameWinAni = false;

        // -1 means no trial selection. OnDisable restores the saved selection when it differs.
        Data.self.tryLastPlayerI = -1;
        Data.self.tryLastFollowCI = -1;
        SpecialEnemy.ShowShoesAudioNum = 0;

        UiMgr.self.setBgAudio(UiMgr.self.gameBgAudio);
        bossHp.gameObject.SetActive(false);

        Data.self.curReviveNum = 0;

        Data.self.passGameUseTime = 0;

        // The attack button shows once its teaching step is done, once teaching is cancelled, when
        // a chapter past the first is chosen, or in endless mode.
        if(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Attack) || InitSet.self.beCancleTeach || Data.self.selectChapterI > 0 || Data.self.endlessMode)
        {
            attackBtn.gameObject.SetActive(true);
        }
        else
        {
            attackBtn.gameObject.SetActive(false);
        }

        if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Tank1_Skill) || InitSet.self.beCancleTeach || Data.self.selectChapterI > 0 || Data.self.endlessMode)
        {
            playerSkillBtn[0].gameObject.SetActive(true);
            playerSkillBtn[1].gameObject.SetActive(true);
        }
        else
        {
            playerSkillBtn[0].gameObject.SetActive(false);
            playerSkillBtn[1].gameObject.SetActive(false);
        }
        // The third skill, for flying mode, stays hidden until SetFlyPanel.
        playerSkillBtn[2].gameObject.SetActive(false);

        beTeachMove = false;

        skillTipAni.gameObject.SetActive(false);
        StoryDialogMgr.self.SetInit();
        // The skill handlers and stopGame do nothing while beBtnDisable is set.
        Data.self.beBtnDisable = true;
        beTeachFlySkill = false;
        // Cleared so that the next Update opens the start story dialog.
        beStoryDialog = false;
        Data.self.bePlayerShieldStartTime = false;
        Data.self.beGameRunning = true;
        if(Data.self.endlessMode)
        {
            Data.self.EnterEndLessModelNum++;
        }
        Data.self.EndLessBossWave = 0;
        Data.self.endLessAttackEnemy = 0;
    }

    /// <summary>
    /// Puts back the previously selected player and follow character if a different one was in use,
    /// then marks the game as not running and leaves endless mode.
    /// </summary>
    void OnDisable()
    {
        if (Data.self.tryLastPlayerI != -1 && Data.self.tryLastPlayerI != Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }

        if (Data.self.tryLastFollowCI != -1 && Data.self.tryLastFollowCI != Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }
        Data.self.beGameRunning = false;
        Data.self.endlessMode = false;
    }

    void OnDestroy()
    {
        self = null;
    }

    /// <summary>
    /// Each cooldown is the larger of the skill's SkillCD and minSkillCD. With a floor of 1, a
    /// SkillCD of 0.5 becomes 1 and a SkillCD of 8 stays 8. Every remaining time starts at 0, so
    /// every skill starts ready.
    /// </summary>
    public void GetSkillCD()
    {
        //技能1,2
        playerSkillCD.Clear();
        playerSkillIsInCD.Clear();
        for (int i = 0; i < Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys.Length; i++)
        {
            float tempf = Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD > minSkillCD ? Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD : minSkillCD;
            playerSkillCD.Add(tempf);
            playerSkillIsInCD.Add(0);
        }

        //技能3，右键
        followCSkillCD.Clear();
        followCSkillIsInCD.Clear();
        followCFlySkilCD.Clear();
        followCFlyShillIsInCD.Clear();
        for (int i = 0; i < Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys.Length; i++)
        {
            float tempf = Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD > minSkillCD ? Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD : minSkillCD;
            followCSkillCD.Add(tempf);
            followCSkillIsInCD.Add(0);

            followCFlySkilCD.Add(tempf);
            followCFlyShillIsInCD.Add(0);
        }

    }
    float tempFillAmount;
    /// <summary>
    /// Timers count down by Tool.deltaTime. A timer that overshoots below 0 is set to exactly 0 on
    /// the next frame, and since the handlers require exactly 0, the skill becomes usable then.
    /// </summary>
    void ShowSkillCD()
    {
        float tempf1;
        float tempf2;
        if (playerSkillIsInCD[0] > 0)
        {
            playerSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            playerSkillIsInCD[0] = 0;
        }
        
        //判断技能1 2按钮有没有被禁用，若被禁用时更新填满UI
        tempFillAmount = (playerSkillBtn[0].enabled == false) ? 1f : playerSkillIsInCD[0] / playerSkillCD[0];
        // The image is written only when the ratio changes. The ratio is remaining time over
        // total, so 3 s left of 10 gives 0.3, and a disabled button reads 1.
        if(playerSkillCDTmImage[0].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[0].fillAmount = tempFillAmount;
        }

        // Image slot 1 tracks the follow character's ground skill, and slot 2 tracks its flying
        // skill.
        if (followCSkillIsInCD[0] > 0)
        {
            followCSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            followCSkillIsInCD[0] = 0;
        }

        //判断技能1 2按钮有没有被禁用，若被禁用时更新填满UI
        tempf1 = (playerSkillBtn[1].enabled == false) ? 1f : followCSkillIsInCD[0] / followCSkillCD[0];
        if (playerSkillCDTmImage[1].fillAmount != tempf1)
        {
            playerSkillCDTmImage[1].fillAmount = tempf1;
        }

        if (followCFlyShillIsInCD[0] > 0){
            followCFlyShillIsInCD[0] -= Tool.deltaTime;
        }
        else{
            followCFlyShillIsInCD[0] = 0;
        }

        //判断技能1 2按钮有没有被禁用，若被禁用时更新填满UI
        tempf2 = (playerSkillBtn[2].enabled == false) ? 1f : followCFlyShillIsInCD[0] / followCFlySkilCD[0];
        if (playerSkillCDTmImage[2].fillAmount != tempf2)
        {
            playerSkillCDTmImage[2].fillAmount = tempf2;
        }

        showSkillTipAni();
    }

    bool beStoryDialog;
    // Update is called once per frame
    void Update()
    {
        // Runs once per enable. It opens the start dialog for the selected chapter, or the endless
        // start path with chapter -1.
        if(!beStoryDialog)
        {
            beStoryDialog = true;
            if (!Data.self.endlessMode)
            {
                PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterStart);
            }
            else
            {
                PanelStoryDialog.OpenPanel(-1, DialogPath.Path_EndLessStart);
            }
        }
        // Without a player, this frame skips input, cooldowns, play time and the idle hint.
        if (!Player.self)
        {
            return;
        }

        if (Player.self && Player.self.gameObject.activeSelf && !Player.self.isKeyBoardControl && !PanelGameSuccess.bePanelActive() && !PanelGameFail.bePanelActive())
        {
            // Movement counts as rightward when the joystick knob's x is at or past the
            // background's x, so a centred knob counts as right.
            Player.self.SetControlMove(joystick.isClick, joystick.joystickCenter.anchoredPosition.x >= joystick.joystickBackground.anchoredPosition.x);
        }

        // The attack state is pushed when the timer is at or below 0, and the timer then restarts
        // at attackBtnCD. With 1 s, a release just after a push reaches Player about a second
        // later.
        if (tempAttackBtnCD <= 0)
        {
            Player.self.SetControlAttack(isAttackBtnDown);
            tempAttackBtnCD = attackBtnCD;
        }
        else
        {
            tempAttackBtnCD -= Tool.deltaTime;
        }

        //技能CD减去时间
        ShowSkillCD();

        if(!Data.self.isGameWin && !Data.self.isGameOver)
        {
            // Play time grows with scaled Time.deltaTime, and only while the game is neither won
            // nor over.
            Data.self.passGameUseTime += Time.deltaTime;
        }

        showFreeTeach();
    }

    /// <summary>
    /// Both player skills share one cooldown timer, and i picks the skill and its sound. The
    /// cooldown starts only if Player.SetControlSkill reports success, but the teaching check below
    /// runs either way.
    /// </summary>
    public void SetReleaseSkills(int i)
    {
        if (playerSkillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }

        if (Player.self.SetControlSkill(i))
        {
            beShowSkillTipAni = false;
            playerSkillIsInCD[0] = playerSkillCD[0];
            playerSkillCDTmImage[0].fillAmount = 1f;

            Data.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[i]);
        }

        if (PanelTeach.bePanelActive() && i == 0 && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Tank1_Skill);
        }
    }

    /// <summary>
    /// Unlike SetReleaseSkills, the cooldown starts unconditionally once DoControlSkill is called.
    /// </summary>
    public void SetFollowCReleaseSkills(int i)
    {
        if (followCSkillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }

        beShowSkillTipAni = false;
        FollowC.self.DoControlSkill();
        followCSkillIsInCD[0] = followCSkillCD[0];
        playerSkillCDTmImage[1].fillAmount = 1f;

        Data.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[i]);
    }

    /// <summary>
    /// Uses the separate flying cooldown. During the fly-skill teaching step, it also ends that
    /// step and sets beTeachFlySkill.
    /// </summary>
    public void SetFlySkill()
    {
        if (followCFlyShillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }

        FollowC.self.SetFlySkill();
        followCFlyShillIsInCD[0] = followCFlySkilCD[0];
        playerSkillCDTmImage[2].fillAmount = 1f;

        Data.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[0]);

        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FlyModelSkill)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_FlyModelSkill);
            beTeachFlySkill = true;
        }
    }

    public void SetShowBossCome()
    {
        BossComePanel.gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(BossComeAudio);

    }

    public void SetShowBossStart(bool isShow)
    {
        BossStartPanel.gameObject.SetActive(isShow);
    }

    public void stopGame()
    {
        // Pausing is refused during the win sequence, during any teaching step, when the pause
        // panel is already open, while the player is dead, or while buttons are disabled.
        if(beGameWinAni || PanelTeach.self.teachEnum != TeachEnum.Teach_Null || stopPanel.gameObject.activeSelf)
        {
            return;
        }

        if (Player.self.curStateType == Player.StateEnum.Dead)
        {
            return;
        }

        if (Data.self.beBtnDisable)
            return;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Releases the joystick first so the player stops before time is paused.
        SetJoySticMove();
        stopPanel.gameObject.SetActive(true);
        TimeScale.SetPause(true);

        // Background and speech audio are muted only when all sound is enabled, which matches the
        // restore in continueGame.
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(0);
            SoundEffectMgr.self.SetSpeakAudioVolume(0);
        }
        

		// For one build channel, this also pauses that channel's SDK when its instance exists.
		if(InitSet.self.buildChannel == BuildChannnel.百度)
        {
            if (BaiduInit.self)
            {
                BaiduInit.self.Pause();
            }
            else
            {
                print("百度SDK没有Init（），BaiduInit");
            }
        }
}

    /// <summary>
    /// Undoes stopGame: hides the pause panel, unpauses, and restores full volume when sound is on.
    /// </summary>
    public void continueGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        stopPanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }
    }

    /// <summary>
    /// Only opens the back-to-menu confirmation tip.
    /// </summary>
    public void reStartGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        backMainMenuTip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the round and calls SetHideAll on both pools right away, then leaves the rest to the
    /// coroutine.
    /// </summary>
    public void GoBackCapter()
    {
        ChapterMgr.self.GameStart = false;
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();
        if(SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }

        ChapterMgr.self.GameStart = false;
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        // The loading panel loads the scene named Clear. This coroutine waits for that load to
        // finish, then disables the panel, which runs OnDisable's selection restore, and opens
        // tank selection.
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));

        yield return LoadCoroutine;

        gameObject.SetActive(false);
        //丟掉战斗界面，打开选择界面，避免初始化
        PanelSelectTank.OpenPanel(false, false, false);
    }

    int weaponI = 0;
    /// <summary>
    /// Cycles weaponI through 0, 1, 2, 3, 4 and back to 0.
    /// </summary>
    public void setWeapon()
    {
        if (weaponI >= 4)
        {
            weaponI = 0;
        }
        else
        {
            weaponI++;
        }
    }

    public void AttackBtnDown()
    {
        isAttackBtnDown = true;

        // Pressing attack ends the attack teaching step.
        PanelTeach.self.SetEndTeach(TeachEnum.Teach_Attack);
    }

    public void AttackBtnUp()
    {
        isAttackBtnDown = false;
    }

    public void SetJoySticMove()
    {
        // Simulates the end of a joystick drag, passing no event data.
        joystick.OnEndDrag(null);
    }

    public void setStartTaskAni()
    {
        taskShow.setStartTask();
    }

    public void showAnimalWavesNear(int wavenums, int maxwave)
    {
        taskShow.showAnimalWavesNear(wavenums, maxwave);
    }

    public void showHitAni(HitAniType aniType, AudioClip audioClip)
    {
        gameDoubleHit.showHitAni(aniType);
        SoundEffectMgr.self.SetPlayEffectAC(audioClip);
    }

    public void showGoRightAni(bool show)
    {
        goRightAni.showGoRight(show);
    }

    [System.NonSerialized]
    public bool beGameWinAni = false;
    /// <summary>
    /// In endless mode, each call hides pooled objects, plays the win animation, disables input and
    /// returns without setting isGameWin or checking beGameWinAni. Otherwise it runs once per
    /// session: it marks the win, stops the chapter and takes control away from the player and the
    /// follow character.
    /// </summary>
    public void showGameWin()
    {
        if(Data.self.endlessMode)
        {
            beGameWinAni = true;
            Data.self.objectPool.SetHideAll();
            taskShow.showGameWinAni();
            Data.self.UpdateGamePlayRoleHp();
            Data.self.beBtnDisable = true;

            Player.self.IsDisControl = true;
            SetJoySticMove();
            return;
        }
        
        if (beGameWinAni)
        {
            return;
        }

        beGameWinAni = true;
        Data.self.isGameWin = true;
        Data.self.UpdateGamePlayRoleHp();
        Data.self.beBtnDisable = true;

        taskShow.showGameWinAni();
        SetJoySticMove();
        ChapterMgr.self.GameStart = false;

        Player.self.IsDisControl = true;
        FollowC.self.SetFlyControl(false);
    }

    /// <summary>
    /// Endless mode passes a tenth of AllMaxHp as the per-bar maximum, using integer division, so
    /// 5000 gives 500.
    /// </summary>
    public void showBossHp(int hp, int MaxHp, int AllMaxHp, ChapterBossEnum bossEnum)
    {
        if(Data.self.endlessMode)
        {
            bossHp.showBossHp(hp, AllMaxHp / 10, AllMaxHp, bossEnum);
            return;
        }
            bossHp.showBossHp(hp, MaxHp, AllMaxHp, bossEnum);
    }

    /// <summary>
    /// The tip is hidden in flying mode while the fly skill cools down or its button is hidden, and
    /// in ground mode only when both ground skills are cooling down. While allowed, it follows the
    /// chosen button for 5 s, and then setShowSkillTipAni picks again.
    /// </summary>
    void showSkillTipAni()
    {
        bool beCanShowTip = true;
        if(Data.self.beFlyModel)
        {
            if(followCFlyShillIsInCD[0] > 0 || !playerSkillBtn[2].gameObject.activeSelf)
            {
                beCanShowTip = false;
            }
        }
        else
        {
            if (playerSkillIsInCD[0] > 0 && followCSkillIsInCD[0] > 0)
            {
                beCanShowTip = false;
            }
        }

        if(!beCanShowTip)
        {
            beShowSkillTipAni = false;
            skillTipAni.gameObject.SetActive(false);
            return;
        }

        if(!beShowSkillTipAni)
        {
            beShowSkillTipAni = true;
            setShowSkillTipAni();
        }

        showSkillTipAniTime -= Time.deltaTime;
        if(showSkillTipAniTime >= 0)
        {
            skillTipAni.position = new Vector3(playerSkillBtn[tipSkillIndex].transform.position.x, playerSkillBtn[tipSkillIndex].transform.position.y, playerSkillBtn[tipSkillIndex].transform.position.z);
        }
        else
        {
            setShowSkillTipAni();
        }
    }

    /// <summary>
    /// In ground mode, the tip alternates between ready skills 0 and 1, switching only to a
    /// different index. If neither qualifies, nothing is set, the timer stays below 0, and this
    /// runs again on the next frame.
    /// </summary>
    void setShowSkillTipAni()
    {
        if(Data.self.beFlyModel)
        {
            if (playerSkillBtn[2].gameObject.activeSelf && followCFlyShillIsInCD[0] == 0)
            {
                tipSkillIndex = 2;
                showSkillTipAniTime = 5f;
                skillTipAni.gameObject.SetActive(true);
            }
            return;
        }

        if(playerSkillBtn[0].gameObject.activeSelf && playerSkillBtn[1].gameObject.activeSelf)
        {
            if (playerSkillIsInCD[0] == 0 && tipSkillIndex != 0)
            {
                tipSkillIndex = 0;
                showSkillTipAniTime = 5f;
                skillTipAni.gameObject.SetActive(true);
            }
            else
            {
                if(followCSkillIsInCD[0] == 0 && tipSkillIndex != 1)
                {
                    tipSkillIndex = 1;
                    showSkillTipAniTime = 5f;
                    skillTipAni.gameObject.SetActive(true);
                }
            }
            return;
        }
    }

    bool beShowSkillTipAni = false;
    int tipSkillIndex = 0;
    float showSkillTipAniTime = 0f;

    bool beShowFreeTeach = false;
    float freeTeachDelayTime = 0f;
    /// <summary>
    /// Shows a finger hint on the joystick after more than 5 s in chapter 0 without touching it,
    /// outside attack mode and teaching. Touching the joystick, winning or stopping the chapter
    /// closes the hint. Time counted before the hint appears is kept, because SetFreeTeachClose
    /// returns early until then.
    /// </summary>
    void showFreeTeach()
    {
        if(Data.self.isAttackMode || !ChapterMgr.self.GameStart || Data.self.isGameWin || joystick.isClick)
        {
            SetFreeTeachClose();
            return;
        }
        if(PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Teach_Null || beShowFreeTeach || Data.self.selectChapterI != 0)
        {
            return;
        }

        if(!beShowFreeTeach)
        {
            freeTeachDelayTime += Time.deltaTime;
        }

        if (freeTeachDelayTime > 5f)
        {
            beShowFreeTeach = true;
            // The hint is offset to the right by half the width of the joystick background.
            PanelTeach.self.SetFreeTeach(joystick.transform, new Vector3(joystick.joystickBackground.rect.width / 2, 0, 0), true, TeachFingerDic.F_RightDown);
        }
    }

    public void SetFreeTeachClose()
    {
        if(!beShowFreeTeach)
        {
            return;
        }

        beShowFreeTeach = false;
        freeTeachDelayTime = 0;
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);
    }

    /// <summary>
    /// Switches to the flying layout and hides both ground skills. The fly skill shows only for a
    /// follow character other than index 0, and then only when teaching is cancelled, its teaching
    /// step is done, or the chapter index exceeds 4.
    /// </summary>
    public void SetFlyPanel(bool befly)
    {
        flyShootPanel.SetActive(true);
        nomalPanel.SetActive(false);
        taskTopShow.SetActive(true);
        pauseObj.SetActive(true);

        playerSkillBtn[0].gameObject.SetActive(false);
        playerSkillBtn[1].gameObject.SetActive(false);
        bool showSkill3 = Data.self.curFollowCI != 0 && (InitSet.self.beCancleTeach ? true : (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_FlyModelSkill) || Data.self.selectChapterI > 4));
        playerSkillBtn[2].gameObject.SetActive(showSkill3);
    }


    /// <summary>
    /// Forwards to the FlyRunPanel component on flyShootPanel.
    /// </summary>
    public void SetFlyStart()
    {
        if(flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowFlyStart();
        }
    }

    public void SetFlyBossComeWarn()
    {
        if (flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowBossComeWarn();
        }
    }

    public void SetShowCardTip(bool beShow)
    {
        taskShow.cardControlEffect.SetCardTip();
    }
}
