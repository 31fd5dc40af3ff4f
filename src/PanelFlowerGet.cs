/*
 * Shows a reward preview for a role, as opened by PanelFlowerExchange. openPanel stores the role
 * and activates the panel, and OnEnable then draws the tank or plane preview with its sprite and
 * sound and starts DelayExit. ExitPanel is ignored for the first second, and the coroutine closes
 * the panel itself after four seconds in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelFlowerGet : PanelBase
{
    public const string panelName = "PanelFlowerGet";
    public static PanelFlowerGet self;

    public ShowTanks showTanks;
    public ShowPlanes showPlane;

    public Image RewardRoleIMG;
    public Sprite[] RewardRoleSPRs;

    private Role role;
    private bool beExit;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(Role role)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelFlowerGet>();
            }
        }
        self.openPanel(role);
    }

    /// <summary>
    /// Runs after openPanel has stored the role. If the panel is already active, a new openPanel
    /// stores the role but neither redraws nor restarts the timer, because OnEnable does not fire
    /// again.
    /// </summary>
    void OnEnable()
    {
        beExit = false;
        OpenRewardRole(role);
        StartCoroutine(DelayExit());
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(Role role)
    {
        this.role = role;
        gameObject.SetActive(true);
    }

    public void ExitPanel()
    {
        if (!beExit)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    void OpenRewardRole(Role mRole)
    {
        showTanks.gameObject.SetActive(false);
        showPlane.gameObject.SetActive(false);
        if (mRole.roleType == RoleType.T_Tank)
        {
            showTanks.gameObject.SetActive(true);
            showTanks.showTanks(mRole.roleI);
        }
        else
        {
            showPlane.gameObject.SetActive(true);
            showPlane.showPlanes(mRole.roleI);
        }
        // Sprite 0 is used for tanks and sprite 1 for any other roleType.
        RewardRoleIMG.sprite = RewardRoleSPRs[mRole.roleType == RoleType.T_Tank ? 0 : 1];
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
    }

    IEnumerator DelayExit()
    {
        yield return new WaitForSeconds(1f);
        beExit = true;
        yield return new WaitForSeconds(3f);
        ExitPanel();
    }
}
