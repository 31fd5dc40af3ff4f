/*
 * A run-time panel on UiPanelBase. OpenPanel publishes Instance before showing, and ExitPanel
 * clears it after hiding. Clicks play the back sound only while canClick is set. BtnBack is empty,
 * so the back action does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameRun : UiPanelBase
{
    public const string panelName = "PanelGameRun";

    public static PanelGameRun Instance;

    private void Awake()
    {
        // No buttons are passed, so this only hooks a UIMgrControl back call, if one is present,
        // to BtnBack.
        AddEventListener();
    }

    public override void OpenPanel(params object[] objs)
    {
        Instance = this;
        base.OpenPanel(objs);
    }

    public override void ExitPanel()
    {
        base.ExitPanel();
        Instance = null;
    }

    public override void OnButtonClick(GameObject obj)
    {
        if (!canClick)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
    }

    public override void BtnBack()
    {

    }
}
