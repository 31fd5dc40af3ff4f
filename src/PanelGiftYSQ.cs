/*
 * Shows a reward panel with two modes: a free claim that shows freeGetData and a paid gift under
 * sdkID that shows paymentData. The mode is chosen each time by Data.self.beGiftYSQPayment or the
 * beBuy argument. Opening hides the buttons and items and fills icons and counts. A coroutine then
 * pops the items in one after another with DOTween scale bounces, shows the buttons for the
 * current mode and enables clicks. Claiming the free reward grants freeGetData, switches to paid
 * mode and replays the animation. When opened without beBuy, the panel can switch from paid mode
 * back to free at most twice, each time only at a new chapter-progress value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelGiftYSQ : PanelBase
{
    private const string panelName = "PanelGifYSQ_20";
    public static PanelGiftYSQ self;

    public GameItem[] freeGetData;
    public GameItem[] paymentData;

    public int sdkID;

    public SpriteNumber priceNum;
    public SpriteNumber priceNum_KS;

    public Button btnBack;
    public Button btnBuy;
    public Button btnGet;

    public Transform itemsParentTF;
    public RectTransform[] itemsTF;
    public Image[] itemImgs;
    public Text[] itemNums;
    public Transform[] itemPartical;

    /// <summary>
    /// Blocks OnButtonClick while the intro animation runs.
    /// </summary>
    private bool canClick;
    /// <summary>
    /// When true, the panel is opened straight into paid mode, whatever the saved flag says.
    /// </summary>
    private bool beBuy;

    public static void OpenPanel(bool beBuy)
    {
        if (self == null)
        {
            Transform UIPanel = UiMgr.self.GetPanel(panelName);
            self = UIPanel.GetComponent<PanelGiftYSQ>();
        }

        self.openPanel(beBuy);
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy.gameObject, btnGet.gameObject);
        SetControlPhoneBack();
    }

    private void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool beBuy)
    {
        this.beBuy = beBuy;
        gameObject.SetActive(true);


        // Resets paid mode to free only when all four tests hold. Example: with savePassChapterI 3
        // and a stored marker of 4, nothing happens. After chapter 4 is passed, the marker 4
        // differs from 5, so the reset runs and the counter goes up.
        if (!beBuy && Data.self.beGiftYSQPayment && Data.self.saveGetGiftYSQFree < 2 && Data.self.saveGiftYSQPassChapter != Data.self.savePassChapterI + 1)
        {
            // Recording the new marker stops another reset until chapter progress changes again.
            Data.self.saveGiftYSQPassChapter = Data.self.savePassChapterI + 1;
            Data.self.saveGetGiftYSQFree++;
            Data.self.beGiftYSQPayment = false;
            Data.self.SetSaveData();
        }

        InitPanelAni();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    private void InitPanelAni()
    {
        // Everything starts hidden and unclickable; ShowInitAni turns it back on.
        canClick = false;
        itemsParentTF.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);

        ShowDetials();

        StartCoroutine(ShowInitAni());
    }

    public void ShowDetials()
    {
        priceNum.setNumber((int)PaymentData.self.DicData[sdkID].Price);
        priceNum_KS.setNumber((int)PaymentData.self.DicData[sdkID].Price);

        var showAReward = Data.self.beGiftYSQPayment || beBuy ? paymentData : freeGetData;

        // Slots beyond the reward count keep their old sprite and text; ShowInitAni hides them.
        for (int i = 0; i < itemImgs.Length; i++)
        {
            if (i < showAReward.Length)
            {
                itemImgs[i].sprite = Constant.getItemImg(showAReward[i].itemType);
                itemNums[i].text = "x" + showAReward[i].itemNum.ToString();
            }
        }
    }

    private IEnumerator ShowInitAni()
    {
        yield return new WaitForSeconds(0.1f);
        itemsParentTF.gameObject.SetActive(true);

        var getItems = (Data.self.beGiftYSQPayment || beBuy) ? paymentData : freeGetData;

        float delaytime = 0;

        for (int i = 0; i < itemsTF.Length; i++)
        {
            if (i < getItems.Length)
            {
                itemsTF[i].gameObject.SetActive(true);
                itemPartical[i].gameObject.SetActive(false);
                // Starts from near-zero scale so the bounce grows the item into view.
                itemsTF[i].localScale = new Vector3(0.01f, 0.01f, 0.01f);
                StartCoroutine(ShowItemAni(delaytime, i));
                // Staggers items by 0.2s; three items start at 0, 0.2 and 0.4, and delaytime ends
                // at 0.6.
                delaytime += 0.2f;
            }
            else
            {
                itemsTF[i].gameObject.SetActive(false);
            }
        }

        // Waits only the total stagger, so the last item's 0.35s bounce may still be running when
        // the buttons appear.
        yield return new WaitForSeconds(delaytime);

        if (Data.self.beGiftYSQPayment || beBuy)
        {
            btnBack.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(true);
            btnGet.gameObject.SetActive(false);
        }
        else
        {
            btnBack.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);
            btnGet.gameObject.SetActive(true);
        }

        canClick = true;
    }

    private IEnumerator ShowItemAni(float delaytime, int index)
    {
        yield return new WaitForSeconds(delaytime);

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);
        itemPartical[index].gameObject.SetActive(true);
        // Scales to 1.2 over 0.2s, then 0.9 over 0.1s, then settles at 1 over 0.05s.
        itemsTF[index].DOScale(1.2f, 0.2f).OnComplete(() =>
         {
             itemsTF[index].DOScale(0.9f, 0.1f).OnComplete(() =>
             {
                 itemsTF[index].DOScale(1, 0.05f);
             });
         });
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
            return;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
        {
            BtnBuy();
        }
        else if (go == btnGet.gameObject)
        {
            // The get button also goes to BtnBuy, which branches on the current mode.
            BtnBuy();
        }

    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        if (Data.self.beGiftYSQPayment || beBuy)
        {
            Payment.self.SetBuy(sdkID, () =>
            {
                // Only a purchase made from the normal open returns the flag to free mode;
                // buy-mode opens leave it as it is.
                if (!beBuy)
                {
                    Data.self.beGiftYSQPayment = false;
                }
                BuyBack();
                exitPanel();
                ChargeLog log = new ChargeLog(sdkID, 1);
                Logment.self.setCharge(log);
            });
        }
        else
        {
            // Claiming free sets paid mode and stores the chapter marker, so openPanel will not
            // reset it until progress changes.
            Data.self.beGiftYSQPayment = true;
            Data.self.saveGiftYSQPassChapter = Data.self.savePassChapterI + 1;

            for (int i = 0; i < freeGetData.Length; i++)
            {
                Data.self.upateGameSaveData(freeGetData[i].itemType, freeGetData[i].itemNum);
            }

            Data.self.SetSaveData();

            // Replays the intro, which now shows paymentData and the buy buttons because the flag
            // is true.
            InitPanelAni();
        }
    }

    public static void BuyBack()
    {
        // There is no guard, so each successful payment grants 20000 coins, 300 diamonds and 50 of
        // each debris item again.
        Data.self.saveBuyGiftYSQ_20 = true;

        Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 20000);
        Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 300);
        Data.self.upateGameSaveData(Constant.T_IitemType.Debris_Role1_4_ZDC, 50);
        Data.self.upateGameSaveData(Constant.T_IitemType.Debris_Role2_4_WLJ, 50);

        Data.self.SetSaveData();
    }

}
