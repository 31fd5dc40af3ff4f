/*
 * A per-panel companion that registers the panel on enable and undoes it on disable. It sets the
 * draw depth, marks the logging UI path, and pushes a back handler onto UiMgr.PanelAction that
 * runs whatever SetBtnBack stored. On disable it removes the depth entry, unmarks the path, pops
 * the last PanelAction and can destroy the panel.
 */
using UnityEngine;
using System;

public class UIMgrControl : MonoBehaviour
{
    public LogmentPathEnum pathEnum;

    [CNName("手机返回键控制")]
    public bool beControlPhoneBack = false;
    [CNName("关闭销毁")]
    public bool beCloseDeatroy = false;
    public bool beSetDepth = true;

    private Action btnBackCall;
    void OnEnable()
    {
        if (beSetDepth)
        {
            UiDepth.self.SetPanelDepthOrder(gameObject);
        }
        if (pathEnum != LogmentPathEnum.NONE)
        {
            LogmentMgr.self.changeUIPath(pathEnum, true);
        }
        if (beControlPhoneBack)
        {
            // The handler reads btnBackCall when it runs, so SetBtnBack can be called after
            // enabling.
            UiMgr.self.PanelAction.Add(() =>
            {
                BtnBack();
            });
        }
    }
    void OnDisable()
    {
        if (beSetDepth)
        {
            UiDepth.self.RemovePanelDepthOrder();
        }
        if (pathEnum != LogmentPathEnum.NONE)
        {
            LogmentMgr.self.changeUIPath(pathEnum, false);
        }
        if (beControlPhoneBack && UiMgr.self.PanelAction.Count >= 1)
        {
            // This removes the last entry, not this panel's own, so each panel removes its own
            // handler only when panels close in the reverse order of opening.
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count-1);
        }
        if (beCloseDeatroy)
        {
            Destroy(gameObject);
        }
    }

    private void BtnBack()
    {
        if (btnBackCall != null)
        {
            btnBackCall();
        }
    }
    public void SetBtnBack(Action back)
    {
        btnBackCall = back;
    }

}
