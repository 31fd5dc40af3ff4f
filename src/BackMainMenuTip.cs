/*
 * A confirmation panel for leaving the current play: Back only hides the panel. OK closes the
 * pause panel, unpauses, and then either opens the endless-mode settlement panel or calls
 * GamePanel's GoBackCapter. Clicks are registered through PanelBase in Awake and routed by
 * comparing the clicked GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackMainMenuTip : PanelBase
{
    public Button btnBack;
    public Button btnOK;

    /// <summary>
    /// 事件初始化添加点击事件
    /// </summary>
    public void Awake()
    {
        // Both buttons go to PanelBase so their clicks reach OnButtonClick.
        AddEventListener(btnBack.gameObject, btnOK.gameObject);

    }
    protected override void OnButtonClick(GameObject go)
    {
        // The back sound plays for either button, before dispatch.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);     
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnOK.gameObject)
        {
            BtnOK();
        }
    }




    /// <summary>
    /// 返回按钮点击
    /// </summary>
    public override void BtnBack()
    {       
        gameObject.SetActive(false);       
    }

    void BtnOK()
    {       
        GamePanel.self.stopPanel.gameObject.SetActive(false);
        gameObject.SetActive(false);
        // Pause is lifted before the branch, so both outcomes run unpaused.
        TimeScale.SetPause(false);
        if (Data.self.endlessMode)
        {
            // Background and speech volume go back to 1 only when all sound is enabled.
            if (SoundEffectMgr.self.beAllSoundPlay)
            {
                SoundEffectMgr.self.SetBgAudioVolume(1);
                SoundEffectMgr.self.SetSpeakAudioVolume(1);
            }
            PanelEndLessSettle.OpenPanel();
        }
        else
        {
            GamePanel.self.GoBackCapter();
        }
    }
}
