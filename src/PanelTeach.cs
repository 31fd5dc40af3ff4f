/*
 * Shows tutorial overlays configured as TeachControl entries in TeachMgr, and finds story dialogs
 * in StoryDialogMgr. SetTeachEnum asks TeachMgr.CheckTeach for a matching entry. It then sets up
 * the dim background, the dialog, the pointing finger, pausing and a timeout, and lifts the target
 * button into teachParent above the overlay. Clicks, drags or the timeout call SetEndTeach, which
 * either chains to a follow-up step or calls setHideTeach. setHideTeach restores the button,
 * unpauses and records one more showing. Showing counts and story flags are static arrays saved in
 * PlayerPrefs by index.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;


public class PanelTeach : MonoBehaviour
{
    private const string panelName = "PanelTeach";
    public static PanelTeach self;

    public Transform teachP;
    public Transform teachParent;
    public Image teachBG;

    public Transform teachRole1TX; 
    public DoDialogAni teachDialog1;

    public Transform teachRole2TX;
    public DoDialogAni teachDialog2;

    public Transform teachDialogDaTF;
    public Text teachWordDaTX;

    public Transform teachDialogErTF;
    public Text teachWordErTX;

    public Transform teachFingerTX;
    public RectTransform teachFinger;
    public Transform teachLightTF;
    public Transform btnTeackTF;

    public Transform teachFingerFlyTF;//飞行射击教程

    /// <summary>
    /// The tutorial currently shown; Teach_Null means none. SetEndTeach ignores calls while this is
    /// Teach_Null or when they name a different id.
    /// </summary>
    [NonSerialized]
    public TeachEnum teachEnum = TeachEnum.Teach_Null;
    /// <summary>
    /// While true, BtnTeach and the drag handlers cannot end the tutorial. clickDelayTime sets it,
    /// and InitTeach and setHideTeach clear it.
    /// </summary>
    private bool beClickDelay = false;
    public static bool bePanelActive()
    {
        if (self == null)
        {
            return false;
        }
        else
        {
            if (!self.gameObject.activeSelf)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Returns false when tutorials are cancelled or no entry matches; self is fetched from UiMgr
    /// on first use.
    /// </summary>
    public static bool OpenPanel(TeachEnum teachEnum, Transform teachBtn,int chapterI)
    {
        if (self == null)
        {
            Transform p = UiMgr.self.GetPanel(panelName);
            self = p.GetComponent<PanelTeach>();
        }
        return self.SetTeachEnum(teachEnum, chapterI, teachBtn);
    }
    /// <summary>
    /// teachBG is read from teachP here, replacing any Image assigned in the inspector.
    /// </summary>
    void Awake()
    {
        self = this;
        teachBG = teachP.GetComponent<Image>();
    }


    /// <summary>
    /// Resets the dialogs and prepares GamePanel for the next tutorial. Teach_Move sets move
    /// teaching, the tank skill tutorial zeroes skill 0's cooldown and shows skill buttons 0 and 1,
    /// Teach_Attack clears move teaching and shows the attack button, and the fly skill tutorial
    /// zeroes its cooldown and shows skill button 2.
    /// </summary>
    public void InitTeach(TeachEnum teachenum)
    {
        beClickDelay = false;
        teachRole1TX.gameObject.SetActive(false);
        teachRole2TX.gameObject.SetActive(false);
        teachDialogDaTF.gameObject.SetActive(false);
        teachDialogErTF.gameObject.SetActive(false);
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            if (teachenum == TeachEnum.Teach_Move)
            {
                GamePanel.self.beTeachMove = true;
            }
            else if (teachenum == TeachEnum.Teach_Tank1_Skill)
            {
                GamePanel.self.playerSkillIsInCD[0] = 0f;
                GamePanel.self.playerSkillBtn[0].gameObject.SetActive(true);
                GamePanel.self.playerSkillBtn[1].gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.Teach_Attack)
            {
                GamePanel.self.beTeachMove = false;
                GamePanel.self.attackBtn.gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.Teach_FlyModelSkill)
            {
                GamePanel.self.followCFlyShillIsInCD[0] = 0f;
                GamePanel.self.playerSkillBtn[2].gameObject.SetActive(true);
            }
        }
        teachFingerFlyTF.gameObject.SetActive(false);
        // Returns any free-pointing finger to this panel before the new tutorial positions it.
        self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetFreeTeachClose();
        }
    }
    bool SetTeachEnum(TeachEnum teachEnum, int chapterI, Transform teachBtn)
    {
        // The incoming chapter is raised by one before matching, so chapter index 0 matches
        // teachChaperI 1.
        chapterI++;
        // With tutorials cancelled nothing is shown, but Teach_Move still starts GamePanel's task
        // animation.
        if (InitSet.self.beCancleTeach)
        {
            if (teachEnum == TeachEnum.Teach_Move)
            {
                GamePanel.self.setStartTaskAni();//发布会
            }
            return false;
        }
        // Switching to a different tutorial first hides the current one, which records it as shown
        // and restores its button; asking for the same id again only reconfigures it.
        if (this.teachEnum != TeachEnum.Teach_Null)
        {
            if (this.teachEnum != teachEnum)
                setHideTeach();
        }        

        TeachControl teach = TeachMgr.self.CheckTeach(teachEnum, chapterI);
        if (teach != null)
        {
            InitTeach(teachEnum);

            this.teachEnum = teachEnum;
            this.gameObject.SetActive(true);
            teachP.gameObject.SetActive(true);

            if(teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                // Fly-move teaching uses a fully transparent background, while every other
                // tutorial dims the screen with 80% black.
                if (teachBG)
                {
                    teachBG.color = new Color(0, 0, 0, 0);
                }
            }
            else
            {
                if (teachBG)
                {
                    teachBG.color = new Color(0, 0, 0, 0.8f);
                }
            }

            if (teach.beStopTime)
            {
                TimeScale.SetPause(true);
            }

            #region 剧情对话
            
            // When teachWord is null no dialog shows, because InitTeach has already hidden all
            // four.
            if (teach.teachWord != null)
            {
                if(teach.dialogEnum == TeachDialogEnum.Dialog_Nomal_Er)
                {
                    teachDialogErTF.gameObject.SetActive(true);
                    teachWordErTX.text = teach.teachWord;
                    RectTransform tr = teachDialogErTF.GetComponent<RectTransform>();
                    tr.localPosition = new Vector3(teach.dialogPos.x,teach.dialogPos.y,0f);
                }
                else if(teach.dialogEnum == TeachDialogEnum.Dialog_Nomal_Da)
                {
                    teachDialogDaTF.gameObject.SetActive(true);
                    teachWordDaTX.text = teach.teachWord;
                    RectTransform tr = teachDialogDaTF.GetComponent<RectTransform>();
                    tr.localPosition = new Vector3(teach.dialogPos.x, teach.dialogPos.y, 0f);
                }
                else if (teach.dialogEnum == TeachDialogEnum.Dialog_Role1)
                {
                    teachRole1TX.gameObject.SetActive(true);
                    teachDialog1.SetDialogStr(teach.teachWord);
                }
                else if (teach.dialogEnum == TeachDialogEnum.Dialog_Role2)
                {
                    teachRole2TX.gameObject.SetActive(true);
                    teachDialog2.SetDialogStr(teach.teachWord);
                }
                else
                {
                    teachRole1TX.gameObject.SetActive(false);
                    teachRole2TX.gameObject.SetActive(false);
                    teachDialogDaTF.gameObject.SetActive(false);
                    teachDialogErTF.gameObject.SetActive(false);
                }
            }
            #endregion

            if (teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                teachFingerFlyTF.gameObject.SetActive(true);
            }

            #region 手指指向逻辑
            teachFingerTX.gameObject.SetActive(teach.beTeachFinger);
            SetTeachFingerDic(teach.fingerDic, teach.beFingerLight);
            // The original parent is saved only when the button is not already under teachParent.
            // A repeated call therefore cannot overwrite it with teachParent, and setHideTeach can
            // still move the button back.
            if(teach.beTeachBtn && teachBtn != null)
            {
                teach.teachBtn = teachBtn;
                if (teachBtn.parent != teachParent)
                    teach.teachBtnParent = teachBtn.parent;
                teachParent.gameObject.SetActive(true);
                teach.teachBtn.SetParent(teachParent);
                teach.teachBtn.gameObject.SetActive(true);
                teachFingerTX.GetComponent<RectTransform>().anchoredPosition = teach.fingerPos;
            }
            #endregion



            #region  限时教程
            // The timeout and click delay apply only to Limit_Time entries with a positive
            // limitTime; other tutorials hide btnTeackTF.
            if (teach.limitTime > 0f && teach.teachLimit == TeachLimit.Limit_Time)
            {
                btnTeackTF.gameObject.SetActive(true);
                StartCoroutine(teachShowTime(teach.limitTime,teachEnum));
                if(teach.clickDelayTime > 0f)
                {
                    StartCoroutine(clickDelayTime(teach.clickDelayTime));
                }
            }
            else
            {
                btnTeackTF.gameObject.SetActive(false);
            }
            #endregion




            if (teach.bePlayAudio && teach.audioClip_teach != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(teach.audioClip_teach);
            }
            return true;
        }
        return false;

    }
    /// <summary>
    /// Ends the tutorial after the delay only if the same id is still shown, so a timer left over
    /// from an earlier tutorial cannot end a later one.
    /// </summary>
    IEnumerator teachShowTime(float delay,TeachEnum teachenum)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        if(teachEnum == teachenum)
            SetEndTeach(teachEnum);
    }
    IEnumerator clickDelayTime(float delay)
    {
        beClickDelay = true;
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        beClickDelay = false;
    }
    /// <summary>
    /// A 180° turn about Y mirrors the finger left-right and a 180° turn about X mirrors it
    /// up-down; the four directions combine these two turns.
    /// </summary>
    void SetTeachFingerDic(TeachFingerDic fingerdic, bool fingerlight)
    {
        teachLightTF.gameObject.SetActive(fingerlight);
        if (fingerdic == TeachFingerDic.F_LeftDown)
        {
            teachFinger.eulerAngles = new Vector3(0f, 0f, 0f);
        }
        else if (fingerdic == TeachFingerDic.F_RightDown)
        {
            teachFinger.eulerAngles = new Vector3(0f, 180f, 0f);
        }
        else if (fingerdic == TeachFingerDic.F_LeftUp)
        {
            teachFinger.eulerAngles = new Vector3(180f, 0f, 0f);
        }
        else if (fingerdic == TeachFingerDic.F_RightUp)
        {
            teachFinger.eulerAngles = new Vector3(180f, 180f, 0f);
        }
    }
    /// <summary>
    /// Only for Teach_Move: the overlay and finger are hidden while bePoint is true and shown again
    /// when it is false.
    /// </summary>
    public void SetPointTeachBtn(bool bePoint, TeachEnum teachenum)
    {
        if (teachenum == teachEnum)
        {
            if (teachEnum == TeachEnum.Teach_Move)
            {
                teachP.gameObject.SetActive(bePoint ? false : true);
                teachFingerTX.gameObject.SetActive(bePoint ? false : true);
            }
        }
    }
    /// <summary>
    /// SaveAnimal1 and TryRole1 chain to their second step through SetTeachEnum. The second steps,
    /// fly move, fly word and Word1 hide themselves and then start the next game step.
    /// </summary>
    public void SetEndTeach(TeachEnum _teachenum)
    {
        if (teachEnum == TeachEnum.Teach_Null || teachEnum != _teachenum)
            return;
        switch (teachEnum)
        {
            case TeachEnum.Teach_SaveAnimal1:
                // The first step is hidden inside SetTeachEnum before it looks up the follow-up,
                // so it closes even if no follow-up entry matches.
                SetTeachEnum(TeachEnum.Teach_SaveAnimal2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_SaveAnimal2:
                {
                    setHideTeach();
                    #region 发布会
                    GamePanel.self.setStartTaskAni();
                    #endregion
                }
                break;
            case TeachEnum.Teach_TryRole1:
                SetTeachEnum(TeachEnum.Teach_TryRole2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_TryRole2:
                setHideTeach();
                PanelTryUseRole.OpenPanel(RoleType.T_Tank,4, false, false);
                break;
            case TeachEnum.Teach_FlyModelMove:
                {
                    setHideTeach();
                    if(FlyShootModel.self.TeachCamera)
                        FlyShootModel.self.TeachCamera.SetActive(false);
                    PanelStoryDialog.OpenPanel(Data.self.selectChapterI,DialogPath.Path_FlyMoveTeach);
                }
                break;
            case TeachEnum.Teach_FlyMoveWord:
                {
                    setHideTeach();
                    FollowC.self.ShowFlyComeInAni();
                    FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);

                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
                break;
            case TeachEnum.Teach_Word1:
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            default:
                setHideTeach();
                break;
        }
    }
    /// <summary>
    /// Every config entry with the current id adds one to its showing count, puts back its lifted
    /// button and unpauses time if it paused; the panel then deactivates.
    /// </summary>
    void setHideTeach()
    {
        for (int i = 0; i < TeachMgr.self.teachControl.Length; i++)
        {
            if (teachEnum == TeachMgr.self.teachControl[i].teachEnum)
            {
                TeachMgr.self.setTeachTimes(teachEnum, 1);
                if (TeachMgr.self.teachControl[i].beTeachBtn)
                {
                    if (TeachMgr.self.teachControl[i].teachBtn != null && TeachMgr.self.teachControl[i].teachBtnParent != null)
                    {
                        TeachMgr.self.teachControl[i].teachBtn.SetParent(TeachMgr.self.teachControl[i].teachBtnParent);
                    }
                }

                if (TeachMgr.self.teachControl[i].beStopTime)
                {
                    TimeScale.SetPause(false);
                }
            }
        }

        beClickDelay = false;
        teachEnum = TeachEnum.Teach_Null;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// With show false, the finger returns to this panel only if it was moved elsewhere. With show
    /// true, it is parented under _parent at pos, lit, and pointed per fingerdic.
    /// </summary>
    public void SetFreeTeach(Transform _parent, Vector3 pos, bool show, TeachFingerDic fingerdic)
    {
        if (!show)
        {
            if (teachFingerTX.parent != this.transform)
            {
                teachFingerTX.SetParent(this.transform);
                teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0f);
            }
        }
        else
        {
            teachFingerTX.SetParent(_parent);
            teachFingerTX.gameObject.SetActive(true);
            teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0f);
            SetTeachFingerDic(fingerdic, true);
        }        
    }

    /// <summary>
    /// For the dialog-style tutorials, a click while a role dialog is still animating finishes the
    /// text instead of ending the step. The next click ends the step unless the click delay is
    /// running.
    /// </summary>
    public void BtnTeach()
    {
        if ((teachEnum == TeachEnum.Teach_SaveAnimal1 || teachEnum == TeachEnum.Teach_SaveAnimal2 || teachEnum == TeachEnum.Teach_TryRole1 || teachEnum == TeachEnum.Teach_TryRole2 ||
            teachEnum == TeachEnum.Teach_FlyModelMove)
            && (teachRole1TX.gameObject.activeSelf && teachDialog1.showDialogAni || teachRole2TX.gameObject.activeSelf && teachDialog2.showDialogAni))
        {
            if (teachRole1TX.gameObject.activeSelf && teachDialog1.showDialogAni)
            {
                teachDialog1.SetDialogOver();
            }
            else if (teachRole2TX.gameObject.activeSelf && teachDialog2.showDialogAni)
            {
                teachDialog2.SetDialogOver();
            }
        }
        else if(!beClickDelay)
        {
            SetEndTeach(teachEnum);
        }
    }
    /// <summary>
    /// Only fly-move teaching ends on a drag; both drag start and drag end can close it once the
    /// click delay is over.
    /// </summary>
    public void SetDrag(BaseEventData baseEventData)
    {
        if(teachEnum == TeachEnum.Teach_FlyModelMove)
        {
            if (beClickDelay)
                return;
            SetEndTeach(teachEnum);
        }
    }
    public void SetEndDrag(BaseEventData baseEventData)
    {
        if (teachEnum == TeachEnum.Teach_FlyModelMove)
        {
            if (beClickDelay)
                return;
            SetEndTeach(teachEnum);
        }
    }
}
[Serializable]
public class DialogDetails
{
    public DialogRole roleType;
    public string dialogTx;
    public AudioClip dialogAudioClip;
    public float delaytime = 5f;
}
[Serializable]
public class StroyDialog
{
    public int chapterI;
    public DialogPath dialogPath;
    public DialogDetails[] dialogList;
    /// <summary>
    /// When true, SetShowDialogFlag never marks this dialog as permanently shown.
    /// </summary>
    public bool BeShowAgain;

    /// <summary>
    /// Runtime only: marks a dialog as shown in the current session until SetInit clears it.
    /// </summary>
    [NonSerialized]
    public bool beShow;
}
public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self = null;

    public StroyDialog[] storyDialog;
    /// <summary>
    /// One flag per storyDialog entry by position, where 1 means never show again. Flags are saved
    /// under "beShowDialogFlag" plus the index, so reordering storyDialog shifts saved flags onto
    /// other dialogs.
    /// </summary>
    public static int[] beShowDialogFlag;

    void Awake()
    {
        self = this;
        // The array is created here, so GetDialogFlag and SaveDialogFlag need this Awake to have
        // run first.
        beShowDialogFlag = new int[storyDialog.Length];
    }
    /// <summary>
    /// Returns the first entry for chapter + 1 and this path that is neither flagged nor shown this
    /// session. It returns null if none match or dialogs are cancelled, and it does not set beShow
    /// itself.
    /// </summary>
    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath)
    {
        if (InitSet.self.beCancleDialog)
        {
            return null;
        }
        chapterI++;
        for (int i = 0; i < storyDialog.Length; i++)
        {
            if (chapterI == storyDialog[i].chapterI && dialogPath == storyDialog[i].dialogPath && beShowDialogFlag[i] == 0 && !storyDialog[i].beShow)
                return storyDialog[i];
        }
        return null;
    }
    public void SetInit()
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            storyDialog[i].beShow = false;
        }
    }
    /// <summary>
    /// Takes the zero-based chapter. Dialogs of that chapter that were shown and lack BeShowAgain
    /// become permanently flagged, and then all flags are saved.
    /// </summary>
    public void SetShowDialogFlag(int chapterI)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            if ((chapterI + 1) == storyDialog[i].chapterI && storyDialog[i].beShow && !storyDialog[i].BeShowAgain)
            {
                beShowDialogFlag[i] = 1;
            }
        }
        SaveDialogFlag();
    }
    public static void SaveDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            PlayerPrefs.SetInt("beShowDialogFlag" + i, beShowDialogFlag[i]);
        }
    }
    public static void GetDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            beShowDialogFlag[i] = PlayerPrefs.GetInt("beShowDialogFlag" + i);
        }
    }
}
[Serializable]
public class TeachControl
{
    public TeachEnum teachEnum;
    /// <summary>
    /// Compared with the caller's chapter index plus one. A value of -1 matches any chapter, and
    /// for Teach_YSQ any later chapter also matches.
    /// </summary>
    public int teachChaperI;

    /// <summary>
    /// A value of -1 means no limit; otherwise the entry shows only while its count stays below
    /// this value.
    /// </summary>
    public int teachMaxTime;

    public TeachLimit teachLimit;
    public string teachWord;

    public bool beTeachBtn;

    /// <summary>
    /// Set at runtime by SetTeachEnum: the lifted button and its original parent.
    /// </summary>
    [NonSerialized]
    public Transform teachBtn;
    [NonSerialized]
    public Transform teachBtnParent;
    [KV.VisibilityWithEnum("teachLimit", true, new int[] { 2 })]
    public float limitTime = 0f;
    [KV.VisibilityWithEnum("teachLimit", true, new int[] { 2 })]
    public float clickDelayTime = 0f;

    public bool beTeachFinger;
    public bool beStopTime;

    [KV.VisibilityWithBool("beTeachFinger", true)]
    public TeachFingerDic fingerDic;
    [KV.VisibilityWithBool("beTeachFinger", true)]
    public Vector3 fingerPos;
    [KV.VisibilityWithBool("beTeachFinger", true)]
    public bool beFingerLight;

    public TeachDialogEnum dialogEnum;
    [KV.VisibilityWithEnum("dialogEnum", true, new int[] { 1, 4 })]
    public Vector2 dialogPos;

    public bool bePlayAudio;
    [KV.VisibilityWithBool("bePlayAudio",true)]
    public AudioClip audioClip_teach;

}
/// <summary>
/// Per-tutorial showing counts live in a static 20-slot array indexed by the enum value, so
/// TeachEnum values must stay below 20. A count of -2 marks a tutorial as finished for good.
/// </summary>
public class TeachMgr : MonoBehaviour
{
    public static TeachMgr self;
    public TeachControl[] teachControl;

    static int[] saveTeachItemTimes = new int[20];

    void Awake()
    {
        self = this;
    }
    public int getTeachTimes(TeachEnum teachEnum)
    {
        return saveTeachItemTimes[(int)teachEnum];
    }
    public void setTeachTimes(TeachEnum teachEnum, int timenum)
    {
        // Passing -2 overwrites the count; any other value is added, so a count of 1 plus 1
        // becomes 2. Every change is saved at once.
        if (timenum == -2)
        {
            saveTeachItemTimes[(int)teachEnum] = -2;
        }
        else
        {
            saveTeachItemTimes[(int)teachEnum] += timenum;
        }
        SaveTeachItemTimes();
    }
    /// <summary>
    /// With teachChaperI 2 and teachMaxTime 1, chapter 2 with a count of 0 returns the entry, while
    /// a count of 1 skips it. The -2 check is needed because -2 is below any positive teachMaxTime.
    /// </summary>
    public TeachControl CheckTeach(TeachEnum teachenum, int chapterI)
    {
        for (int i = 0; i < self.teachControl.Length; i++)
        {
            if (teachenum == teachControl[i].teachEnum)
            {
                if ((chapterI == teachControl[i].teachChaperI || teachControl[i].teachChaperI == -1) ||
                    (teachenum == TeachEnum.Teach_YSQ && chapterI >= teachControl[i].teachChaperI))
                {
                    if (teachControl[i].teachMaxTime == -1 || teachControl[i].teachMaxTime > self.getTeachTimes(teachenum))
                    {
                        if(self.getTeachTimes(teachenum)!= -2)
                        {
                            return teachControl[i];
                        }
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// An unlimited entry counts as over only once its count is -2, and a limited entry counts as
    /// over once its count reaches teachMaxTime. If no entry decides, the result is false.
    /// </summary>
    public bool CheckTeachOver(TeachEnum teachenum)
    {
        for (int i = 0; i < self.teachControl.Length; i++)
        {
            if (teachenum == teachControl[i].teachEnum)
            {
                if(teachControl[i].teachMaxTime == -1 &&
                    self.getTeachTimes(teachenum) != -2)
                {
                    return false;
                }
                else if(teachControl[i].teachMaxTime <= self.getTeachTimes(teachenum) ||
                    self.getTeachTimes(teachenum) == -2)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// PlayerPrefs keys are one-based, so slot 0 is stored as "teachTimes1"; missing keys read as
    /// 0.
    /// </summary>
    public static void GetTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i++)
        {
            saveTeachItemTimes[i] = PlayerPrefs.GetInt("teachTimes" + (i + 1), 0);
        }
    }
    public static void SaveTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i++)
        {
            PlayerPrefs.SetInt("teachTimes" + (i + 1), saveTeachItemTimes[i]);
        }
    }
}
