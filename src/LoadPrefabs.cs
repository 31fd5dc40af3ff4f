/*
 * On Awake, moves every transform in panelPrefabs under the UI canvas and hides it, so each panel
 * waits inactive until it is opened.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadPrefabs : MonoBehaviour
{

    public Transform[] panelPrefabs;
    public Transform[] panelRTFs;

    void Awake()
    {
        loadPanelPrefabs();
    }

    /// <summary>
    /// 加载其它工程的界面预设在这边
    /// </summary>
    void loadPanelPrefabs()
    {
        for(int i = 0; i < panelPrefabs.Length; i++)
        {
            // Passing false keeps the local position and scale relative to the new parent.
            panelPrefabs[i].SetParent(UiMgr.self.uiCanvas.transform, false);
            panelPrefabs[i].gameObject.SetActive(false);
        }
    }
}
