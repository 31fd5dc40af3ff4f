/*
 * The base for panels opened through UiPanelMgr. OpenPanel enables clicks and activates the
 * object. ExitPanel removes it from UiPanelMgr's open list and deactivates it, which triggers
 * OnDisable, where BeCloseDestroy can destroy it. AddEventListener routes clicks on the given
 * objects to OnButtonClick and connects a UIMgrControl back call to BtnBack, which exits only
 * while canClick is set.
 */
using UnityEngine;

public class UiPanelBase : MonoBehaviour,UiInterface
{
    [CNName("界面关闭，删除界面")]
    public bool BeCloseDestroy = false;

    UIMgrControl uiMgrControl;

    void OnDisable()
    {
        if (BeCloseDestroy)
        {
            DestroyObject(gameObject);
        }
    }
    protected bool canClick;
    public virtual void OpenPanel(params object[] objs)
    {
        canClick = true;
        gameObject.SetActive(true);
    }



    public virtual void ExitPanel()
    {
        UiPanelMgr.Instance.panelListMgr.Remove(gameObject);
        gameObject.SetActive(false);
    }



    public  void AddEventListener(params GameObject[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            EventTriggerListener.Get(objs[i]).onClick = OnButtonClick;
        }

        if (uiMgrControl == null)
        {
            uiMgrControl = GetComponent<UIMgrControl>();
        }
        if (uiMgrControl)
        {
            uiMgrControl.SetBtnBack(BtnBack);
        }

    }

    public virtual void OnButtonClick(GameObject obj)
    {
    }

    public virtual void BtnBack()
    {
        if (canClick)
        {
            ExitPanel();
        }     
    }
}
