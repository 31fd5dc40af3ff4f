/*
 * Runs the options panel with its music toggle and its help, about and more-games buttons.
 * OnEnable syncs the on/off icons from the background source's volume and shows btnMore only when
 * Payment allows it. Disabling the panel destroys its GameObject and OnDestroy clears self, so
 * each OpenPanel after a close fetches a fresh panel from UiMgr.
 */
using UnityEngine;

public class PanelGameOption : PanelBase
{
    const string panelName = "PanelGameOption";
    public static PanelGameOption self;

    public Transform panelOptoin;
    public PanelGameAbout panelAbout;
    public PanelGameHelp panelHelp;
    public Transform btnMore;
    public Transform musicOn;
    public Transform musicOff;

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGameOption>();
        }
        self.openPanel();
    }

    void OnEnable()
    {
        SetControlPhoneBack();
        // The starting icons read bgAS.volume, where zero counts as off, while BtnMusic reads
        // beAllSoundPlay.
        musicOn.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? false : true);
        musicOff.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? true : false);
        btnMore.gameObject.SetActive(Payment.self.GetIsMoreGame() ? true : false);
    }

    void OnDisable()
    {
        // Closing destroys the panel: the SetActive(false) in exitPanel and BtnBack ends up here.
        DestroyObject(gameObject);
    }

    void OnDestroy()
    {
        self = null;
    }
    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    public override void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }

    public void BtnMusic()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Turning sound back on also restarts the menu background track M_BG_Menu.
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetAllSoundStop();
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundPlay();
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        }
        musicOn.gameObject.SetActive(SoundEffectMgr.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundEffectMgr.self.beAllSoundPlay);


    }
    public void BtnHelp()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelHelp.openPanel();
    }
    public void BtnAbout()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelAbout.openPanel();
    }
    public void BtnMore()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Payment.self.SetMoreGame();
    }
}
