/*
 * Runs the chapter select screen as a singleton panel that is looked up on first use. Its open
 * routine decides which side buttons and teaching prompts appear. Then, if no teaching panel ended
 * up active, it opens a level-goal or endless-goal panel or offers a pushed gift. Button presses
 * are logged through Logment and routed to other panels. Starting a chapter always targets the one
 * after the last chapter saved as passed. Going back, or moving to tank or plane selection, hides
 * this panel first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// <para>选择关卡界面</para>
/// <para>Date：2019/2/22</para>
/// <para>Time：12:15</para>
/// </summary>
public class PanelSelectChapter : PanelBase
{
    private const string panelName = "PanelSelectChapter";

    public static PanelSelectChapter self;

    public Transform btnStartTF;
    public ChaptersMap chapterMap;

    public Transform btnYSQTF;

    public ChapterBtnType[] chapterImgType;

    public Button btnStart;

    public Button btnBack;

    public Button btnTank;

    public Button btnPlane;

    public Button btnLeft;

    public Button btnRight;

    public Button btnFindTreasure;
    public Button btnVip;
    public Button btnGift;
    public Button btnWuJin;
    public Button btnFlowerExchange;

    /// <summary>
    /// While true, ShowPushGift asks ShowGiftBox for a gift; ShowPushGift then sets it back to
    /// true, so clearing it suppresses only the next offer.
    /// </summary>
    public static bool bePushGift = true;

    public static bool bePanelActive()
    {
        if (self == null)
        {
            return false;
        }
        if (!self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool beShowGoal, bool beShowEndlessGoal)
    {
        if (self == null)
        {
            var panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelSelectChapter>();
        }
        self.openPanel(beShowGoal, beShowEndlessGoal);
    }

    void Awake()
    {
        // false keeps the panel's local layout values when it is moved under the UI canvas.
        transform.SetParent(UiMgr.self.uiCanvas.transform, false);

        SetControlPhoneBack();

        AddEventListener(btnStart.gameObject, btnBack.gameObject, btnTank.gameObject, btnPlane.gameObject, btnLeft.gameObject, btnRight.gameObject,
             btnFindTreasure.gameObject,
             btnVip.gameObject,
             btnGift.gameObject,
             btnWuJin.gameObject,
             btnFlowerExchange.gameObject
             );
        
        //Flower
        btnFlowerExchange.gameObject.SetActive(AldeniaManager.self.beLaborDay);
    }


    void OnEnable()
    {
        // Unity's object truth test skips an unassigned or destroyed button; otherwise the lottery
        // flag hides or shows it on every enable.
        if (btnFindTreasure && InitSet.self.BeDisappearLottery)
        {
            btnFindTreasure.gameObject.SetActive(false);
        }
        else if (btnFindTreasure)
        {
            btnFindTreasure.gameObject.SetActive(true);
        }

        // Every time the screen is shown, the three beUseCard flags are reset to false.
        Data.self.beUseCardAddCoin = false;

        Data.self.beUseCardShield = false;

        Data.self.beUseCardAddTime = false;       
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool beShowGoal, bool beShowEndlessGoal)
    {
        gameObject.SetActive(true);

        // savePassChapterI of -1 makes the next chapter index 0; only then does the free teaching
        // finger point at the start button.
        if (Data.self.savePassChapterI + 1 == 0)
        {
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        //YSQ红包
        if (btnYSQTF.GetComponent<BtnYSQ>().beShowYSQBtn)
        {
            // Shown directly once its teaching is over; otherwise it stays hidden while the
            // teaching panel targets it, with the next chapter number.
            if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_YSQ))
            {
                btnYSQTF.gameObject.SetActive(true);
            }
            else
            {
                btnYSQTF.gameObject.SetActive(false);
                PanelTeach.OpenPanel(TeachEnum.Teach_YSQ, btnYSQTF, Data.self.savePassChapterI + 1);
            }
        }
        else
        {
            btnYSQTF.gameObject.SetActive(false);
        }

        //Other
        if (InitSet.self.beDisappearEndLess)
        {
            btnWuJin.gameObject.SetActive(false);
        }
        else
        {
            // The endless button starts hidden in both branches and is only turned on below.
            btnWuJin.gameObject.SetActive(false);

            // Short-circuit: the endless teaching is opened only when no teaching panel is up, and
            // a true result shows the button; passAllChapter shows it regardless. Otherwise the
            // button appears only once that teaching is over.
            if ((!PanelTeach.bePanelActive() &&
              PanelTeach.OpenPanel(TeachEnum.Teach_EndLess, btnWuJin.transform, Data.self.selectChapterI + 1))
              || InitSet.self.passAllChapter
              )
            {
                btnWuJin.gameObject.SetActive(true);
            }
            else if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_EndLess))
            {
                btnWuJin.gameObject.SetActive(true);
            }
        }

        // Skipped whenever a teaching panel is active, including one opened just above.
        if (!PanelTeach.bePanelActive())
        {
            if (beShowGoal)
            {
                // Example: savePassChapterI 2 gives selectChapterI 3, the first chapter not yet
                // passed.
                Data.self.selectChapterI = Data.self.savePassChapterI + 1;
                PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
            }
            // Not chained to beShowGoal, so both goal panels can open together; a gift is offered
            // only when the endless goal is not requested.
            if (beShowEndlessGoal)
            {
                PanelLevelGoalEndLess.OpenPanel();
            }
            else
            {
                ShowPushGift();
            }
        }
        
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Start plays the click sound and every other button plays the back sound.
        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            BtnStart();
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnBack.gameObject)
            {
                BtnBack();
            }
            else if (go == btnLeft.gameObject)
            {
                chapterMap.BtnLeft();
            }
            else if (go == btnRight.gameObject)
            {
                chapterMap.BtnRight();
            }
            else if (go == btnFindTreasure.gameObject) //找宝
            {
                BtnFindTreasure();
            }
            else if (go == btnTank.gameObject)
            {
                BtnSelectTank();
            }
            else if (go == btnPlane.gameObject)
            {
                BtnSelectPlane();
            }
            else if (go == btnVip.gameObject)
            {
                BtnVip();
            }
            else if (go == btnGift.gameObject)
            {
                btnGift.GetComponent<BtnGiftLine>().BtnGift();
            }
            else if (go == btnWuJin.gameObject)
            {
                BtnEndLessGoal();
            }
            else if (go == btnFlowerExchange.gameObject)
            {
                BtnFlowerExchange();
            }
        }
    }

    //返回
    public override void BtnBack()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectPlane);
        Logment.self.setPageGoto(log);

        exitPanel();
        // With all three flags false, PanelSelectPlane runs its pushed-plane choice, and its own
        // back button leads to tank selection.
        PanelSelectPlane.OpenPanel(false, false, false);
    }

    public void BtnStart()
    {
        // With LimitPass set, any start other than the very first chapter opens PanelGiftJiHuo
        // instead, and nothing else happens.
        if (AldeniaManager.self.LimitPass && (Data.self.savePassChapterI + 1) != 0) //存档集满限制关卡
        {
            PanelGiftJiHuo.OpenPanel(true, false);
            return;
        }

        PageLog log = new PageLog(PageEnum.Page_Btn, "开始", LogmentPathEnum.Path_ChapteLogal);
        Logment.self.setPageGoto(log);

        // Clears endless mode so the chapter runs as a normal level, and hides the free teaching
        // finger.
        Data.self.endlessMode = false;

        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);

        Data.self.selectChapterI = Data.self.savePassChapterI + 1;

        Data.self.SetSaveData();

        PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
    }

    public void BtnSelectTank()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "坦克", LogmentPathEnum.Path_SelectTank);
        Logment.self.setPageGoto(log);

        exitPanel();
        PanelSelectTank.OpenPanel(true, false, false);
    }

    public void BtnSelectPlane()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "飞机", LogmentPathEnum.Path_SelectPlane);
        Logment.self.setPageGoto(log);

        exitPanel();
        // showSelectChapter true makes the plane screen's back button return here.
        PanelSelectPlane.OpenPanel(true, false, false);
    }

    public void BtnFindTreasure()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "寻宝", LogmentPathEnum.Path_Lucky);
        Logment.self.setPageGoto(log);
        PanelLucky.OpenPanel();
    }

    public void BtnVip()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip);
        Logment.self.setPageGoto(log);
        PanelVip.OpenPanel(false);
    }

    public void BtnYSQ()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "红包", LogmentPathEnum.Path_YSQ);
        Logment.self.setPageGoto(log);

        // Ends the YSQ teaching step opened in openPanel before the gift panel opens.
        PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);
        PanelGiftYSQ.OpenPanel(false);
    }

    //无尽模式
    public void BtnEndLessGoal()
    {
        // Ends the endless teaching when a teaching panel is up or PanelTeach still holds that
        // step, so opening endless mode completes it.
        if (PanelTeach.bePanelActive() || PanelTeach.self.teachEnum == TeachEnum.Teach_EndLess)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_EndLess);
        }

        PageLog log = new PageLog(PageEnum.Page_Btn, "无尽模式", LogmentPathEnum.Path_EndLessGoal);
        Logment.self.setPageGoto(log);

        PanelLevelGoalEndLess.OpenPanel();
    }

    public void BtnFlowerExchange()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "小红花兑换界面", LogmentPathEnum.小红花兑换界面);
        Logment.self.setPageGoto(log);

        PanelFlowerExchange.OpenPanel();
    }

    private void ShowPushGift()
    {
        // beShowGiftBox runs only while bePushGift is true; its result is not used, and the flag
        // is reset afterwards.
        if (bePushGift && ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectChapter)) { }
        bePushGift = true;
    }

    public void BtnGet4399Sign()
    {
        AldeniaManager.self.Get4399SignPage();
    }

    /// <summary>
    /// Serializable so chapterImgType can be filled in the Inspector, pairing a target type with
    /// its sprites.
    /// </summary>
    [Serializable]
    public class ChapterBtnType
    {
        public ChapterTargetType targetType;
        public Sprite[] chapterImg;
    }
}
