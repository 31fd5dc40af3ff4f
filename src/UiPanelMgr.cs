/*
 * Opens panels by name. It finds the panel under UiMgr's canvas or instantiates it from Resources
 * under "UI/", calls OpenPanel through UiInterface and records the object in panelListMgr.
 * UiPanelBase.ExitPanel removes it from the list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiPanelMgr : MonoBehaviour
{
    public const string UIPrefabPath = "UI/";

    public static UiPanelMgr Instance;

    public List<GameObject> panelListMgr = new List<GameObject>();

    void Awake()
    {
        Instance = this;
        panelListMgr.Clear();
    }

    public void OpenPanel(string panelName,params object[] objs)
    {
        Transform tf = GetPanel(panelName);
        if (tf == null)
        {
            Debug.LogError("打开界面失败,请检查资源  panelName ==== " + panelName);
            return;
        }
        // The panel root must carry a UiInterface component. The object is added to the list after
        // opening, and a second open of the same panel adds it again.
        tf.GetComponent<UiInterface>().OpenPanel(objs);
        panelListMgr.Add(tf.gameObject);
    }
    public Transform GetPanel(string panelName)
    {
        Transform tf = UiMgr.self.uiCanvas.transform.Find(panelName); ;
        if (tf)
        {
            return tf;
        }
        else
        {
            string path = UIPrefabPath + panelName;
            var go = Instantiate(Resources.Load(path)) as GameObject;
            if (go)
            {
                // Naming the clone after the panel lets the Find above locate it on later calls,
                // instead of instantiating another copy.
                go.name = panelName;
                go.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
                return go.transform;
            }
        }

        return null;
    }

}
