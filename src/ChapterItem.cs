/*
 * Draws one chapter button on the map: its image for the chapter type and lock state, its 1-based
 * number, and up to three star badges from the saved star count. On click it decides whether the
 * chapter may be opened. ChaptersMap gives each item its index once through setChapterI, then
 * calls showChapter whenever the map is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChapterItem : MonoBehaviour {
    public Button btn;
    public Transform[] starsTF;
    public SpriteNumber chapterNum;

    //当前章节显示数组
    public void setChapterI(int chapterI) {
        // AddListener appends without removing earlier listeners; ChaptersMap calls this once per
        // item in Awake. The lambda captures chapterI, so each button keeps its own index.
        btn.onClick.AddListener(() => {
            BtnChapterInto(chapterI);
        });
    }

    /// <summary>
    /// 章节进入预览处理
    /// </summary>
    /// <param name="chapterI">当前章节的索引号显示</param>
    /// <param name="type">章节类型</param>
    /// <param name="lockType">锁定状态:已解锁，解锁中，已锁定</param>
    public void showChapter(int chapterI, ChapterTargetType type, int lockType) {
        // lockType indexes chapterImg; ChaptersMap passes 2 for passed chapters, 1 for the next
        // playable one and 0 for locked ones.
        btn.GetComponent<Image>().sprite = getChapterImgType(type, lockType);
        hideStars();
        chapterNum.setNumber(chapterI + 1);
        // The thresholds add up: a count of 2 shows starsTF[1] and starsTF[0], and a count of 3
        // shows all three. The slots are turned on in the order 1, 0, 2.
        if (Data.self.chapterStars[chapterI] >= 1) {
            starsTF[1].gameObject.SetActive(true);   //银星
        }
        if (Data.self.chapterStars[chapterI] >= 2) {
            starsTF[0].gameObject.SetActive(true);   //金星
        }
        if (Data.self.chapterStars[chapterI] >= 3) {
            starsTF[2].gameObject.SetActive(true);   //金刚
        }
    }

    private void hideStars() {
        for (int i = 0; i < starsTF.Length; i++) {
            starsTF[i].gameObject.SetActive(false);
        }
    }

    //获取对应模式的图片
    private Sprite getChapterImgType(ChapterTargetType type, int lockType) {
        // Returns the first entry whose targetType matches; if none matches, it falls back to the
        // first image of the first entry.
        for (int i = 0; i < PanelSelectChapter.self.chapterImgType.Length; i++) {
            if (type == PanelSelectChapter.self.chapterImgType[i].targetType) {
                return PanelSelectChapter.self.chapterImgType[i].chapterImg[lockType];
            }
        }
        return PanelSelectChapter.self.chapterImgType[0].chapterImg[0];
    }

    /// <summary>
    /// 点击对应关卡进入关卡介绍页面
    /// </summary>
    /// <param name="index"></param>
    void BtnChapterInto(int index) {
        // While the limit flag is set, only chapter 0 opens; any other index shows the gift panel
        // and stops.
        if (AldeniaManager.self.LimitPass && index != 0) {
            PanelGiftJiHuo.OpenPanel(true, false);
            /**显示充值界面*/
            return;
        }
        // A chapter opens if it is at most one past the last passed chapter: with savePassChapterI
        // = 4, indices 0 to 5 open. passAllChapter skips this test.
        if (Data.self.savePassChapterI + 1 >= index || InitSet.self.passAllChapter) {      //当前章节解锁才可以点击进入
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

            /**进入到选择游戏类型界面*/
            Data.self.selectChapterI = index >= ChapterMgr.self.chaptersCtrl.Length ? 0 : index;
            Data.self.SetSaveData();
            PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
        }
    }
}
