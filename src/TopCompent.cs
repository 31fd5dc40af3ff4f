/*
 * Top bar that shows diamonds, coins and energy, and opens the matching purchase panel when its
 * buttons are pressed. showTopData runs every frame but rewrites a text only when its cached int
 * differs from the current value. When energy is zero, the energy text shows the countdown from
 * getSubTime instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopCompent : MonoBehaviour {
    //顶部资源显示
    public Text diamondTX;
    public Text coinsTX;
    public Text enargyTX;
    public Button diamondBtn;
    public Button coinsBtn;
    public Button enargyBtn;

    /// <summary>
    /// The -1 start values force the first showTopData to write every text.
    /// </summary>
    private int diamondnum = -1;
    private int coinsnum = -1;
    private int enargynum = -1;
    // Use this for initialization
    void Start ()
    {
        diamondBtn.onClick.AddListener(BtnDiamond);
        coinsBtn.onClick.AddListener(BtnCoins);
        enargyBtn.onClick.AddListener(BtnEnargy);
        showTopData();
    }

    void OnEnable()
    {
        // Checked on each enable: the energy button is hidden while either selection panel is
        // active.
        if (PanelSelectTank.bePanelActive() || PanelSelectPlane.bePanelActive())
        {
            enargyBtn.gameObject.SetActive(false);
        }
        else
        {
            enargyBtn.gameObject.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        showTopData();

    }

    //设置数据
    public void showTopData()
    {
		if (diamondnum != (int)Data.self.saveDiamond) {
			diamondnum = (int)Data.self.saveDiamond;
			diamondTX.text = Data.self.saveDiamond+"";	
		}
		if (coinsnum != (int)Data.self.saveCoin) {
			coinsnum = (int)Data.self.saveCoin;
			coinsTX.text = Data.self.saveCoin+"";
		}
		// At zero energy the countdown is rewritten every frame and the cache is set to -1. That
		// way the count is written again as soon as energy is back above zero.
		if (EnargyMgr.self.curEnargy > 0)
        {
            if (enargynum != EnargyMgr.self.curEnargy)
            {
                enargynum = EnargyMgr.self.curEnargy;
                enargyTX.text = EnargyMgr.self.curEnargy+"";
            }
        }
        else
        {
			enargyTX.text=EnargyMgr.self.getSubTime();
			enargynum = -1;
        }

    }

    public void BtnDiamond()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PageLog log = new PageLog(PageEnum.Page_Btn, "钻石", LogmentPathEnum.Path_Shop);
        Logment.self.setPageGoto(log);
        PanelGameShop.OpenPanel();
        // Diamonds open shop view 1, while coins open view 0.
        PanelGameShop.self.ShowViewIndex(1);
    }
    public void BtnCoins()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PageLog log = new PageLog(PageEnum.Page_Btn, "金币", LogmentPathEnum.Path_Shop);
        Logment.self.setPageGoto(log);
        PanelGameShop.OpenPanel();
        PanelGameShop.self.ShowViewIndex(0);
    }
    public void BtnEnargy()
    {
		// The buy panel opens only below MAX_NUM. At full energy a tip is shown and no page log is
		// made.
		if (EnargyMgr.self.curEnargy < EnargyMgr.self.MAX_NUM) {
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			PageLog log = new PageLog (PageEnum.Page_Btn, "体力", LogmentPathEnum.Path_BuyEnergy);
			Logment.self.setPageGoto (log);
			PanelHeartTips.OpenPanel ();
		}else{
			UiMgr.self.panelShowTips.ShowWordTips("当前体力已满!");
		}
    }
}
