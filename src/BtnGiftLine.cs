/*
 * Shows or hides the main-screen gift button every frame based on purchase state. On click it
 * opens the first gift panel not yet bought and logs the page jump. Under the channel checked by
 * AldeniaManager.JudgeChannel, only the saveBuyGiftQGLW flag matters; elsewhere the button hides
 * only once all three gifts are bought.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏主界面--红包按钮
/// </summary>
public class BtnGiftLine : MonoBehaviour
{
    public Button btnThis;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // This channel branch returns early, so the two role-gift checks are skipped there.
        if(AldeniaManager.self.JudgeChannel())
        {
            if (Data.self.saveBuyGiftQGLW)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
            return;
        }

        if (Data.self.saveBuyGiftQGLW
            && PanelGiftRole1CJ.CheckBuy()
            && PanelGiftRole2WD.CheckBuy())
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Checks gifts in a fixed order: QGLW first, then Role1CJ, then Role2WD. The first unbought
    /// one is opened, and its path becomes the log remark.
    /// </summary>
    public void BtnGift()
    {
        bool beAdd = true;

        PageLog pageLog = new PageLog();
        pageLog.SetPageLogType(PageEnum.Page_Btn);
        pageLog.SetGoalPage("礼包");

        if (!Data.self.saveBuyGiftQGLW)
        {
            pageLog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_QGLW));
            PanelGiftQGLW.OpenPanel();
        }
        else if (!PanelGiftRole1CJ.CheckBuy())
        {
            pageLog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_CJHT));
            PanelGiftRole1CJ.OpenPanel(false);
        }
        else if (!PanelGiftRole2WD.CheckBuy())
        {
            pageLog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_WDXR));
            PanelGiftRole2WD.OpenPanel(false);
        }
        else
        {
            // With all three bought, no panel opens and the half-filled log is dropped.
            beAdd = false;
        }

        if(beAdd)
        {
            Logment.self.setPageGoto(pageLog);
        }
    }
}
