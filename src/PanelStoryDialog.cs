/*
 * Shows a story dialog one line at a time, each on the slot of its speaker role, with animated
 * text and an optional voice clip. A line advances after its delay or on a tap. OpenPanel finds
 * the component through UiMgr when Awake has not yet set self, then asks StoryDialogMgr for the
 * dialog and hides the panel if there is none. While lines show, game time is paused through
 * TimeScale. After the last line the panel hides, time resumes, and SetDialogEnd runs the
 * follow-up for the dialog's path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelStoryDialog : MonoBehaviour {
    const string panelName = "PanelStoryDialog";

    public static PanelStoryDialog self;
    [System.Serializable]
    public class DialogTF {
        public Transform dialogRole;
        public DoDialogAni dialogText;
    }
    /// <summary>
    /// Indexed by (int)roleType, so the array order must match the role enum values; a role value
    /// at or past Length throws.
    /// </summary>
    public DialogTF[] dialogDetailsTF;

    StroyDialog stroyDialog;
    /// <summary>
    /// -1 means no line is showing; BtnTouch and the delay coroutines rely on this.
    /// </summary>
    int dialogListIndex = 0;
    /// <summary>
    /// Set when a tap cut the text animation short, so the next tap advances instead of trying to
    /// finish the animation again.
    /// </summary>
    bool beChangeNext = false;

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        } else {
            return true;
        }
    }
    public static bool OpenPanel(int chapterI, DialogPath dialogPath) {
        if (self == null) {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelStoryDialog>();
        }
        return self.openPanel(chapterI, dialogPath);
    }

    void Awake() {
        self = this;
    }
    void OnEnable() {
        SetInit();
    }
    void SetInit() {
        dialogListIndex = -1;
        for (int i = 0; i < dialogDetailsTF.Length; i++) {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
            dialogDetailsTF[i].dialogText.gameObject.SetActive(false);
        }
    }
    bool openPanel(int chapterI, DialogPath dialogPath) {
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
        if (stroyDialog != null) {
            //倒时的打开后不开启操作以调用开启通用
            TimeScale.SetPause(true);
            gameObject.SetActive(true);
            // OnEnable does not fire if the panel was already active, so the reset is also done
            // here.
            SetInit();
            stroyDialog.beShow = true;
            ShowNextDialogIndex();
            return true;
        } else {
            gameObject.SetActive(false);
            return false;
        }
    }
    void ShowNextDialogIndex() {
        dialogListIndex++;
        // With 3 lines, the index reaches 3 here and the dialog ends. Resetting it to -1 makes any
        // pending delay coroutine and BtnTouch treat the dialog as finished.
        if (dialogListIndex >= stroyDialog.dialogList.Length) {
            dialogListIndex = -1;
            gameObject.SetActive(false);
            TimeScale.SetPause(false);
            SetDialogEnd();
            return;
        }
        beChangeNext = false;
        // Only the role transforms are hidden; text objects of earlier speakers stay active.
        HideTransform();
        DialogDetails nextDialog = stroyDialog.dialogList[dialogListIndex];
        dialogDetailsTF[(int)nextDialog.roleType].dialogRole.gameObject.SetActive(true);
        dialogDetailsTF[(int)nextDialog.roleType].dialogText.gameObject.SetActive(true);
        dialogDetailsTF[(int)nextDialog.roleType].dialogText.SetDialogStr(nextDialog.dialogTx);
        if (nextDialog.dialogAudioClip) {
            SoundEffectMgr.self.SetPlayEffectAC(nextDialog.dialogAudioClip);
        }
        StartCoroutine(showDialogDelay(dialogListIndex, nextDialog.delaytime));
    }
    IEnumerator showDialogDelay(int index, float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        if (dialogListIndex == index) {
            ShowNextDialogIndex();
        }
    }
    void HideTransform() {
        for (int i = 0; i < dialogDetailsTF.Length; i++) {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
        }
    }
    void SetDialogEnd() {
        // Only ChapterEnd, FlySky and FlyMoveTeach start anything.
        switch (stroyDialog.dialogPath) {
            case DialogPath.Path_Null:
                break;
            case DialogPath.Path_ChapterStart:
                break;
            case DialogPath.Path_ChapterEnd:
                PanelGameSuccess.OpenPanel();
                break;
            case DialogPath.Path_FlySky:
                ChapterMgr.self.ShowFlyShootModel();
                break;
            case DialogPath.Path_FlyMoveTeach:
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
        }
    }


    public void BtnTouch() {
        // A tap while the current text is still animating completes the text and does not advance.
        // A tap after that, or after the animation ended on its own, moves to the next line.
        if (!beChangeNext && dialogListIndex != -1 && dialogListIndex < stroyDialog.dialogList.Length) {
            DialogDetails nextDialog = stroyDialog.dialogList[dialogListIndex];
            if (dialogDetailsTF[(int)nextDialog.roleType].dialogText.showDialogAni) {
                dialogDetailsTF[(int)nextDialog.roleType].dialogText.SetDialogOver();
                beChangeNext = true;
                return;
            }
        }
        ShowNextDialogIndex();//进行下一句对话
    }
}
