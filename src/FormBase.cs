/*
 * Base for forms: DoInit hands BtnBack to a UIMgrControl on the same object when one exists.
 * DestroyClose destroys the object only when BeDestroyClose is set, and returns whether it did.
 */
using System;
using UnityEngine;

public class FormBase : MonoBehaviour
{
    public bool BeDestroyClose;
    public void DoInit()
    {
        if (base.transform.GetComponent<UIMgrControl>())
        {
            base.transform.GetComponent<UIMgrControl>().SetBtnBack(new Action(this.BtnBack));
        }
    }

    public  void DoDispose()
    {
    }
    public virtual void BtnBack()
    {
    }
    public bool DestroyClose()
    {
        if (this.BeDestroyClose)
        {
            UnityEngine.Object.DestroyObject(base.gameObject);
            return true;
        }
        return false;
    }
}
