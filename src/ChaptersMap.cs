/*
 * Lays out a horizontally scrolling chapter map in pages one viewport wide. Awake collects the
 * ChapterItem components from a two-level hierarchy and gives each its index. OnEnable jumps to
 * the page holding the next playable chapter and refreshes every item's lock state, and the left
 * and right buttons tween the map by one page. adjustChaptersMap runs every frame and after each
 * move: it clamps the position, shows only the arrows that still lead somewhere, tilts the
 * background with scroll progress and puts the marker on the next playable chapter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChaptersMap : MonoBehaviour {
    public Transform chaptersMap;
    public RectTransform viewPort;   //显示控制区的Rect
    public Transform chapters;
    public RectTransform chaptersTF;
    public Transform mapBgTF;
    public Transform selectPointTF;
    public Button btnLeft;
    public Button btnRight;

    public ChapterItem[] chapterItem;

    private Vector3 initChaptersMapPos;
    private Vector2 viewSize;   //组件设置的初始区段

    private bool canChaptersMapMove;

    void Awake() {
        // The size comes from ChapterMaxNum while the loop fills the array from the grandchildren
        // of chapters. More grandchildren than that size go out of range; fewer leave null slots.
        chapterItem = new ChapterItem[Data.self.ChapterMaxNum];
        // Captured once as the first-page position that every later clamp and tilt is measured
        // from.
        initChaptersMapPos = new Vector3(chaptersTF.anchoredPosition3D.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        int k = 0;
        Transform chILTF = chapters.transform;
        for (int i = 0; i < chILTF.childCount; i++) {
            Transform chILItem = chILTF.GetChild(i);
            for (int j = 0; j < chILItem.childCount; j++) {
                chapterItem[k] = chILItem.GetChild(j).GetComponent<ChapterItem>();
                chapterItem[k].setChapterI(k);
                k++;
            }
        }
        // The viewport width is the page width for both the initial jump and each button move.
        viewSize = new Vector2(viewPort.rect.width, viewPort.rect.height);
    }

    void Start() {
    }

    void OnEnable() {
        showChapterMapInit();
        showChapterItems();
    }

    void Update() {
        adjustChaptersMap();
    }


    /// <summary>
    /// 章节Map放置到对应的位置
    /// </summary>
    private void showChapterMapInit() {
        // The integer division runs before the float conversion, so this is a whole page number
        // with five chapters per page. With savePassChapterI = 6, the next chapter is 7, 7 / 5 =
        // 1, and the map shifts one viewport width left.
        float widthSpace = (Data.self.savePassChapterI + 1) / 5;              //移动到的页面
        chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x - viewSize.x * widthSpace, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        adjustChaptersMap();
    }

    public void BtnLeft() {
        chapersMapMoveTo(new Vector3(viewSize.x, 0, 0));
    }
    public void BtnRight() {
        chapersMapMoveTo(new Vector3(-viewSize.x, 0, 0));
    }

    //地图向左或者向右移动
    private void chapersMapMoveTo(Vector3 vec) {
        // True means a tween is in progress, so clicks during the 0.3-second move are ignored.
        if (canChaptersMapMove) {
            return;
        }
        canChaptersMapMove = true;
        Vector3 moveVector;
        Vector3 currentPos = chaptersTF.anchoredPosition3D;
        moveVector = new Vector3(currentPos.x + vec.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is zero. The flag is cleared and the clamps reapplied only on completion.
        chaptersTF.DOAnchorPos3D(moveVector, 0.3f, false).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => {
            canChaptersMapMove = false;
            adjustChaptersMap();
        });
    }

    private void adjustChaptersMap() {
        bool BeRightButton = false;
        bool BeLeftButton = false;

        // The right arrow shows only while the map is more than 20 units right of its
        // furthest-left position, where its right edge meets the viewport's right edge.
        if (chaptersTF.anchoredPosition3D.x <= initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width + 20) {
            BeRightButton = false;
        } else {
            BeRightButton = true;
        }

        // The left arrow shows only while the map is more than 20 units left of its start
        // position.
        if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
            BeLeftButton = false;
        } else {
            BeLeftButton = true;
        }

        btnRight.gameObject.SetActive(BeRightButton);
        btnLeft.gameObject.SetActive(BeLeftButton);

        /**控制最大移动小于控制区域*/
        if (chaptersTF.anchoredPosition3D.x + chaptersTF.rect.width <= initChaptersMapPos.x + viewSize.x) {
            float chaptersXPos = initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width;
            chaptersTF.anchoredPosition3D = new Vector3(chaptersXPos,
                                                        chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        }
        if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
            chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x,
                                                        chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        }

        // The tilt grows from 0 degrees at the start to 20 degrees when fully scrolled. A map 3000
        // wide in a 1000 viewport, moved 1000 left, gives 1000 / 2000 * 20 = 10 degrees.
        float angle = (initChaptersMapPos.x - chaptersTF.anchoredPosition3D.x) / (chaptersTF.rect.width - viewSize.x) * 20f;
        mapBgTF.localEulerAngles = new Vector3(0, 0, angle);

        /**选中用户点的位置，放置到当前编号位置*/
        selectPointTF.position = new Vector3(chapterItem[Data.self.savePassChapterI + 1].transform.position.x,
                                             chapterItem[Data.self.savePassChapterI + 1].transform.position.y,
                                             chapterItem[Data.self.savePassChapterI + 1].transform.position.z);
    }

    private void showChapterItems() {
        for (int i = 0; i < chapterItem.Length; i++) {
            // Items beyond the configured controllers take the type of controller 0.
            ChapterMgr.ChapterContrl chapterCtrl = ChapterMgr.self.chaptersCtrl[i <= ChapterMgr.self.chaptersCtrl.Length - 1 ? i : 0];
            // With savePassChapterI = 2, items 0 to 2 get state 2, item 3 gets 1 and items from 4
            // on get 0.
            if (i < Data.self.savePassChapterI + 1) {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 2);
            } else if (i == Data.self.savePassChapterI + 1) {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 1);
            } else {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 0);
            }
        }
    }
}
