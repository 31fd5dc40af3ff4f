using System.Collections;
using UnityEngine;

/// <summary>
/// 无尽模式开始按钮: the way into endless mode. It starts like a chapter (PanelLevelGoal.BtnStart,
/// ChapterMgr.goIntoLevel) but loads the endless scene, and starts its EndLessModeMgr once the scene
/// is there.
/// </summary>
public class BtnEndless : MonoBehaviour
{
    public string sceneName = "EndLess";    //无尽模式场景名

    public void btnWujin()
    {
        PanelLevelGoalEndLess.self.exitPanel();
        Data.self.endlessMode = true;
        PanelSelectChapter.self.exitPanel();
        // Runs on ChapterMgr, as a chapter load does, because this button's panel is closed now.
        ChapterMgr.self.StartCoroutine(goIntoEndless());
    }

    private IEnumerator goIntoEndless()
    {
        yield return ChapterMgr.self.StartCoroutine(ChapterMgr.self.loadChapterScene(sceneName));

        EndLessModeMgr.Instance.Init();
        GamePanel.OpenPanel();
    }
}
