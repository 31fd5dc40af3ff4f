/*
 * Fills a goal text from the selected chapter's settings in ChapterMgr and shows the reward icons.
 * showDetials is the single entry point: it writes the goal text first, then the rewards.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelTarget : MonoBehaviour {
    public Text targetTX;
    public Transform rewardDiamondTF;
    public Transform rewardCoinsTF;
    public Transform rewardDebrisTF;
    public Image rewardDebrisImg;

    public void showDetials()
    {
        showLevelTarget();
        showChapterReward();
    }

    /// <summary>
    /// 显示章节目标
    /// </summary>
    void showLevelTarget()
    {
        // The chapter comes from Data.self.selectChapterI at call time, not from an id passed to
        // the panel. A chapter type with no case leaves targetTX holding its previous text.
        ChapterMgr.ChapterContrl chapterNow = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        switch (chapterNow.chapterType)
        {
            case ChapterTargetType.Resuce_Animal_Mode:
                // Count targets place the chapter's number between fixed text; a resuceAnimalNum
                // of 5 puts "5" in the middle. Limit_Time does the same with limitTime.
                targetTX.text = "拯救"+chapterNow.resuceAnimalModeNums + "波小动物";
                break;
            case ChapterTargetType.Resuce_Animal:
                targetTX.text = "拯救" + chapterNow.resuceAnimalNum + "只小动物";
                break;
            case ChapterTargetType.Resuce_Boss:
                // Any boss other than the two checked gets the last text.
                if (chapterNow.bossEnum == ChapterBossEnum.Boss_QG)
                {
                    targetTX.text = "击败伐木大机器";
                }
                else if (chapterNow.bossEnum == ChapterBossEnum.Boss_Pig)
                {
                    targetTX.text = "击败狂暴大野猪";
                }
                else
                {
                    targetTX.text = "击败垃圾大王";
                }
                break;
            case ChapterTargetType.Limit_Time:
                targetTX.text = "坚守阵地" + chapterNow.limitTime + "秒";
                break;
            case ChapterTargetType.Reach_End:
                targetTX.text = "抵达终点" ;
                break;
        }
    }

    /// <summary>
    /// 显示章节奖励
    /// </summary>
    void showChapterReward()
    {
        // All three reward rows are switched on no matter which chapter is selected.
        rewardDebrisTF.gameObject.SetActive(true);
        rewardCoinsTF.gameObject.SetActive(true);
        rewardDiamondTF.gameObject.SetActive(true);
    }
}
