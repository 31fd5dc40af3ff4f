/*
 * Shop window with tabbed pages. Each tab index selects one title button, its highlighted twin and
 * one scroll view, so the three arrays share indexes. Opening always shows tab 0. bePanelActive
 * lets purchase callbacks elsewhere refresh the gift page only while the shop is visible.
 */
using UnityEngine;
using UnityEngine.UI;

//游戏商店
public class PanelGameShop : MonoBehaviour {
    private const string panelName = "Shop";
    public static PanelGameShop self;
    public Transform[] shopItemScrollView;
    public Transform[] btnTitleList;
    public Transform[] btnTitleListSelect;

    private int shopIndex = 0;

    //判断商城界面是否活跃
    public static bool bePanelActive() {
        // Returns false both when the panel was never loaded and when it is loaded but hidden.
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        } else {
            return true;
        }
    }

    public static void OpenPanel() {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGameShop>();
        }
        self.openPanel();
    }


    void OnEnable() {
        // Pushes a close action onto UiMgr.PanelAction. OnDisable pops the last entry, which
        // matches this push only when panels close in the reverse order of opening.
        UiMgr.self.PanelAction.Add(delegate () { exitPanel(); });
    }

    private void OnDisable() {
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }




    public void openPanel() {
        gameObject.SetActive(true);


        ShowViewIndex(0);
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }


    public void BtnBack() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }


    //商城按键
    public void BtnShopItem(int index) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(index);
    }



    public void ShowViewIndex(int index) {
        shopIndex = index;
        // HideBtn first resets every tab to unselected, so exactly one page is visible afterwards.
        // index must be valid for all three arrays.
        HideBtn();
        btnTitleList[index].gameObject.SetActive(false);
        btnTitleListSelect[index].gameObject.SetActive(true);
        shopItemScrollView[index].gameObject.SetActive(true);
    }

    public void HideBtn() {
        for (int i = 0; i < btnTitleList.Length; i++) {
            btnTitleList[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < btnTitleListSelect.Length; i++) {
            btnTitleListSelect[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < shopItemScrollView.Length; i++) {
            shopItemScrollView[i].gameObject.SetActive(false);
        }
    }

    //显示礼包详情
    public void ShowGiftScrollView() {
        // Only tab 2 holds a GiftScrollView; on any other tab nothing is refreshed.
        if (shopIndex == 2) {
            shopItemScrollView[shopIndex].GetComponent<GiftScrollView>().ShowDetials();
        }
    }

}
