/*
 * Sets UI draw order and raycast settings for a fixed list of panels when the component awakes,
 * and exposes a counter for panels opened later. Each panel's Canvas gets an even sorting order,
 * and the particle or mesh Renderers inside it get the next odd number. Those renderers therefore
 * draw above their own panel and below the next one. SetPanelDepthOrder and RemovePanelDepthOrder
 * share PanelDepthOrder, so their calls must be paired.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UiDepth : MonoBehaviour {
    public static UiDepth self;

    public bool beChangeRaycastTarget;
    public bool beDepthPanelInItem;
    public bool beDepthPanelAll;
    public RectTransform[] panelRTFs;
    /// <summary>
    /// Keyed by panel; Dictionary.Add throws if a panel is added twice, whether through a repeated
    /// entry or through both depth passes running.
    /// </summary>
    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();
    [System.NonSerialized]
    public int PanelDepthOrder;

    void Awake()
    {
        self = this;
        if (beChangeRaycastTarget)
        {
            SetRaycastTarget();
        }
        if (beDepthPanelInItem)
        {
            DepthPanel(true);
        }
        if (beDepthPanelAll)
        {
            DepthPanel(false);
        }
    }

    #region 各功能UI排序

    //beChildren:针对最子层的Canvas进行排序 ； false:针对独立的Canvas做排序
    void DepthPanel(bool beChildren)
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            // Each listed panel must carry a Canvas, since its sortingOrder is read below.
            Canvas _canvas = panelRTFs[i].GetComponent<Canvas>();
            if (panelRTFs[i].GetComponent<GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }
            if (!beChildren)
            {
                // Only independent canvases get a new order, e.g. the panel at i = 3 gets 6 and
                // its renderers get 7. With beChildren the canvas keeps its existing order.
                _canvas.sortingOrder = 2 * i;
            }
            Renderer[] _renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int _childOrder = _canvas.sortingOrder + 1;
            for (int j = 0; j < _renders.Length; j++)
            {
                _renders[j].sortingOrder = _childOrder;
            }
            panelRenderOrderDic.Add(panelRTFs[i], _childOrder);
        }
    }

    //重置（AutoSortOrder）Canvas的SortingOrder
    public void SetPanelDepthOrder(GameObject obj)
    {
        Canvas _canvas = obj.GetComponent<Canvas>();
        if (obj.GetComponent<GraphicRaycaster>() == null)
        {
            obj.gameObject.AddComponent<GraphicRaycaster>();
        }
        // Each call raises the counter, e.g. from 0 to 1, which gives the canvas order 2 and its
        // renderers 3.
        PanelDepthOrder += 1;
        _canvas.sortingOrder = 2 * PanelDepthOrder;
        Renderer[] _renders = obj.GetComponentsInChildren<Renderer>(true);
        int _childOrder = 2 * PanelDepthOrder + 1;
        for (int j = 0; j < _renders.Length; j++)
        {
            _renders[j].sortingOrder = _childOrder;
        }
    }

    public void RemovePanelDepthOrder()
    {
        // Only lowers the counter; the orders already set on the closed panel stay as they were.
        PanelDepthOrder -= 1;
    }

    #endregion

    #region 更改UI类的设置mask

    void SetRaycastTarget()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            ChangeRaycastTarget(panelRTFs[i].transform);
        }
    }

    void ChangeRaycastTarget(Transform obj)
    {
        for (int i = 0; i < obj.childCount; i++)
        {
            Transform childTF = obj.GetChild(i);
            // Interactive controls and their whole subtrees are skipped, so they keep their
            // raycast targets.
            if (childTF.GetComponent<Toggle>() || childTF.GetComponent<Slider>() || childTF.GetComponent<Scrollbar>() || childTF.GetComponent<Dropdown>()
                || childTF.GetComponent<InputField>() || childTF.GetComponent<ScrollRect>())
            {
                continue;
            }
            Text _text = childTF.GetComponent<Text>();
            if (_text)
            {
                _text.raycastTarget = false;
                ChangeRaycastTarget(childTF);
            }
            Image _img = childTF.GetComponent<Image>();
            // Images and raw images that sit on a Button keep receiving raycasts so the button
            // stays clickable.
            if (_img && !childTF.GetComponent<Button>())
            {
                _img.raycastTarget = false;
            }
            RawImage _rImg = childTF.GetComponent<RawImage>();
            if (_rImg && !childTF.GetComponent<Button>())
            {
                _rImg.raycastTarget = false;
            }
            ChangeRaycastTarget(childTF);
        }
    }

    #endregion
}
