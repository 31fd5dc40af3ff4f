/*
 * A top-of-screen goal display for the running chapter. OnEnable resets the counter scales, takes
 * the selected chapter's controller and builds the matching goal widget; Update then refreshes it
 * each frame. Endless mode shows only the wave number. Otherwise chapterType picks one widget:
 * boss image, rescued-animal count, remaining rescue waves, time limit or reach-end. Counters pop
 * to double scale and tween back when their value changes, and wavenum and targetanimalnum cache
 * the last values shown so each pop fires once per change.
 */
using UnityEngine;
using DG.Tweening;

public class TopTaskShow : MonoBehaviour
{
    public TaskShow taskShow;
    public Transform resuceBossTF;
    public Transform resuceAnimalAllTF;
    public Transform resuceAnimalWaveTF;
    public Transform limitTimeTF;
    public Transform reachEndTF;
    public SpriteNumber limitTimeNum;
    public SpriteNumber waveNums;
    public SpriteNumber allAnimalNums;
    public SpriteNumber targetAnimalNums;

    public Transform endLessWaveTF;
    public SpriteNumber endLessWaveNum;

    int wavenum = 0;
    int targetanimalnum = 0;

    /// <summary>
    /// Captured on enable, so a chapter change is picked up only on the next enable.
    /// </summary>
    ChapterMgr.ChapterContrl chapterContrl;

    void OnEnable()
    {
        // Each showing starts at unit scale, whatever an earlier pop tween left behind.
        waveNums.transform.localScale = new Vector3(1,1,1);
        waveNums.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        waveNums.transform.GetChild(1).localScale = new Vector3(1, 1, 1);

        targetAnimalNums.transform.localScale = new Vector3(1, 1, 1);
        targetAnimalNums.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        targetAnimalNums.transform.GetChild(1).localScale = new Vector3(1, 1, 1);

        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        showDetials();
    }
    void Update()
    {        
        updateDetials();
    }

    void showDetials()
    {
        hideTFs();
        if (Data.self.endlessMode)
        {
            // The endless transforms may be unassigned on some prefabs, so they are null-checked
            // here and in hideTFs.
            if (endLessWaveTF)
            {
                endLessWaveTF.gameObject.SetActive(true);
            }
            if (endLessWaveNum)
            {
                // The wave shown is never 0 at start; updateDetials also maps wave 0 to 1.
                endLessWaveNum.setNumber(1);
            }

            return;
        }
        // Resetting the caches makes the first Update reapply the current counts.
        wavenum = 0;
        targetanimalnum = 0;
        hideTFs();
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Boss:
                resuceBossTF.gameObject.SetActive(true);
                // The boss sprite is indexed by the chapter's bossEnum value.
                resuceBossTF.GetComponent<UnityEngine.UI.Image>().sprite = taskShow.resuceBossImg[(int)chapterContrl.bossEnum];
                break;
            case ChapterTargetType.Resuce_Animal:
                resuceAnimalAllTF.gameObject.SetActive(true);
                allAnimalNums.setNumber(0);
                targetAnimalNums.setNumber(chapterContrl.resuceAnimalNum);
                break;
            case ChapterTargetType.Resuce_Animal_Mode:

                resuceAnimalWaveTF.gameObject.SetActive(true);
                waveNums.setNumber(chapterContrl.resuceAnimalModeNums);
                break;
            case ChapterTargetType.Limit_Time:
                limitTimeTF.gameObject.SetActive(true);
                // The time limit is truncated to whole units for display.
                limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                break;
            case ChapterTargetType.Reach_End:
                reachEndTF.gameObject.SetActive(true);
                break;
        }
    }

    void updateDetials()
    {
        if (Data.self.endlessMode)
        {
            if (endLessWaveNum)
            {
                endLessWaveNum.setNumber(EndLessModeMgr.Instance.waveNum !=0 ? EndLessModeMgr.Instance.waveNum : 1);
            }
            return;
        }
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Animal:
                if (targetanimalnum != ChapterMgr.self.CurResucedEnemyNum)
                {
                    targetanimalnum = ChapterMgr.self.CurResucedEnemyNum;                  
                    allAnimalNums.setNumber(targetanimalnum);

                    // Pops to scale 2, then shrinks back to 1 over 0.4 s.
                    allAnimalNums.transform.localScale = new Vector3(2, 2, 2);
                    allAnimalNums.transform.DOScale(1f, 0.4f);
                }
                break;
            case ChapterTargetType.Resuce_Animal_Mode:

                if (wavenum != ChapterMgr.self.CurResucedEnemyWaveNum)
                {
                    // Remaining waves, counting the current one: total 5 with 2 done shows 4. The
                    // value is floored at 1.
                    int subwavenum = chapterContrl.resuceAnimalModeNums - ChapterMgr.self.CurResucedEnemyWaveNum +1;
                    waveNums.setNumber(subwavenum >0 ? subwavenum : 1);
                    wavenum = ChapterMgr.self.CurResucedEnemyWaveNum;

                    waveNums.transform.localScale = new Vector3(2, 2, 2);
                    waveNums.transform.DOScale(1f, 0.4f);
                }

                // After a win, the wave widget is hidden and stays hidden until the next enable.
                if (Data.self.isGameWin)
                {
                    resuceAnimalWaveTF.gameObject.SetActive(false);
                }
                break;
            case ChapterTargetType.Limit_Time:
                limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                break;
        }
    }

    /// <summary>
    /// The five chapter transforms must be assigned; only the endless one may be missing.
    /// </summary>
    void hideTFs()
    {
        resuceBossTF.gameObject.SetActive(false);
        resuceAnimalAllTF.gameObject.SetActive(false);
        resuceAnimalWaveTF.gameObject.SetActive(false);
        limitTimeTF.gameObject.SetActive(false);
        reachEndTF.gameObject.SetActive(false);
        if (endLessWaveTF)
        {
            endLessWaveTF.gameObject.SetActive(false);
        }
    }
}
