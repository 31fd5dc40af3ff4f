/*
 * Routes every click on the chapter-select screen to one handler, which plays a sound and forwards
 * the action to PanelSelectChapter, its chapter map, or the gift button's own component. Start
 * registers OnButtonClick through EventTriggerListener on each button. OnEnable shows or hides the
 * optional treasure button every time the object is enabled, based on InitSet's lottery flag.
 */
using UnityEngine;

public class BtnControlSelectChapter : MonoBehaviour {
    public PanelSelectChapter panelSelectChapter;
    public UnityEngine.UI.Button btnStart;
    public UnityEngine.UI.Button btnBack;
    public UnityEngine.UI.Button btnTank;
    public UnityEngine.UI.Button btnPlane;
    public UnityEngine.UI.Button btnLeft;
    public UnityEngine.UI.Button btnRight;
    public UnityEngine.UI.Button btnFindTreasure;
    public UnityEngine.UI.Button btnVip;
    public UnityEngine.UI.Button btnGift;

    void Start() {
        EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnTank.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnPlane.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
        // btnFindTreasure may be left unassigned, so it is tested before use here, in OnEnable and
        // in the click handler; the other buttons are used without a check.
        if (btnFindTreasure) {
            EventTriggerListener.Get(btnFindTreasure.gameObject).onClick = OnButtonClick;
        }
        EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnGift.gameObject).onClick = OnButtonClick;
    }

    void OnEnable() {
        // Rechecked on each enable, so a change to BeDisappearLottery takes effect the next time
        // this screen opens.
        if (btnFindTreasure && InitSet.self.BeDisappearLottery) {
            btnFindTreasure.gameObject.SetActive(false);
        } else if(btnFindTreasure){
            btnFindTreasure.gameObject.SetActive(true);
        }
    }

    void Update() {

    }

    void OnButtonClick(GameObject go) {
        // Only Start plays the click sound; every other button plays the back sound before the
        // branch chain picks its target.
        if (go == btnStart.gameObject) {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            panelSelectChapter.BtnStart();
        }else{
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnBack.gameObject) {
                panelSelectChapter.BtnBack();
            } else if(go == btnLeft.gameObject){
                panelSelectChapter.chapterMap.BtnLeft();
            }  else if(go == btnRight.gameObject){
                panelSelectChapter.chapterMap.BtnRight();
            } else if(btnFindTreasure && go == btnFindTreasure.gameObject){
                panelSelectChapter.BtnFindTreasure();
            }else if(go == btnTank.gameObject){
                panelSelectChapter.BtnSelectTank();
            }else if(go == btnPlane.gameObject){
                panelSelectChapter.BtnSelectPlane();
            }else if(go == btnVip.gameObject){
                panelSelectChapter.BtnVip();
            }else if(go == btnGift.gameObject){
                // The gift button is handled by the BtnGiftLine component on its own object, not
                // by the panel.
                btnGift.GetComponent<BtnGiftLine>().BtnGift();
            }
        }
    }
}
