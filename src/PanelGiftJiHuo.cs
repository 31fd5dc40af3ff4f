/*
 * Offer panel for product 21, shown either after a won game or from other flows, which are told
 * apart by two flags stored at open. Both closing and buying hide the panel. With beMemorryCard
 * and gamesuccess both set, they also resume time and continue to the chapter-end story or the
 * success panel.
 */
using UnityEngine;
using UnityEngine.UI;

//收藏卡礼包
public class PanelGiftJiHuo : PanelBase {
    private const string panelName = "PanelJiHuo";
    public static PanelGiftJiHuo self;
    public Button btnBack;
    public Button btnBuy;

    private bool beMemorryCard;
    private bool gamesuccess;
    private bool beBtnBack;

    public static void OpenPanel(bool beMemorryCard, bool gamesuccess) {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGiftJiHuo>();
        }
        self.openPanel(beMemorryCard, gamesuccess);
    }

    private void Awake() {
        AddEventListener(btnBack.gameObject, btnBuy.gameObject);
        SetControlPhoneBack();
    }


    void OnDestroy() {
        self = null;
    }


    public void openPanel(bool beMemorryCard, bool gamesuccess) {
        gameObject.SetActive(true);
        this.beMemorryCard = beMemorryCard;
        this.gamesuccess = gamesuccess;
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }


    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnBuy.gameObject) {
            BtnBuy();
        }
    }

    public override void BtnBack() {
        exitPanel();
        // Only the combination of both flags continues the post-game flow; otherwise the panel
        // simply closes.
        if (beMemorryCard && gamesuccess) {
            TimeScale.SetPause(false);
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd)) {
                return;
            }
            PanelGameSuccess.OpenPanel();
        }

    }

    public void BtnBuy() {
        Payment.self.SetBuy(21, delegate () {
            // The reward is applied by PanelGiftRole2ZY_001.BuyBack, and then the charge is
            // logged.
            PanelGiftRole2ZY_001.BuyBack();

            ChargeLog log = new ChargeLog(21, 1);
            Logment.self.setCharge(log);
            exitPanel();
            if (beMemorryCard) {
                if (gamesuccess) {
                    TimeScale.SetPause(false);
                    if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd)) {
                        return;
                    }
                    PanelGameSuccess.OpenPanel();
                } else {

                    SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
                    Data.self.selectChapterI = Data.self.savePassChapterI + 1;
                    Data.self.SetSaveData();
                    PanelLevelGoal.OpenPanel(Data.self.selectChapterI);


                }

            }
        });




    }



}
