/*
 * Shows a brief red hurt flash that lasts stillTM seconds. Depending on beMestailColor, TurnRed
 * either tints the last material of each listed renderer or activates the listed objects. Once the
 * time passes, Update calls SetInit to undo the flash and deactivates this object.
 */
using UnityEngine;

public class SetTurnRed : MonoBehaviour
{
    /// <summary> 是否疊加材質色值 </summary>
    public bool beMestailColor;
    public float stillTM = .5f;
    /// <summary> 添加顏色的物體影子 </summary>
    public GameObject[] redColorObjs;
    private Color oldcol;
    private float curTM;

    void OnEnable()
    {
        SetInit();
    }
    void Update()
    {
        // The timer is cleared by TurnRed, not by OnEnable, so enabling the object directly keeps
        // any leftover count.
        curTM += Tool.deltaTime;
        if (curTM >= stillTM)
        {
            SetInit();
            gameObject.SetActive(false);
        }
    }
    public void TurnRed()
    {
        curTM = 0;
        // If the object was inactive, this triggers OnEnable and its reset before the tint below
        // applies; calling it while already active only restarts the timer.
        gameObject.SetActive(true);
        if (beMestailColor)
        {
            for (int i = 0; i < redColorObjs.Length; i++)
            {
                if (redColorObjs[i])
                {
                    int count = redColorObjs[i].GetComponent<Renderer>().materials.Length;
                    // Single-material renderers are skipped; only the last slot of a
                    // multi-material renderer is tinted.
                    if (count > 1)
                    {
                        redColorObjs[i].GetComponent<Renderer>().materials[count - 1].SetColor("_TintColor", new Color(1, 0f, 0f, 0.25f));
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < redColorObjs.Length; i++)
            {
                if (redColorObjs[i])
                {
                    redColorObjs[i].SetActive(true);
                }
            }
        }
    }
    public void SetInit()
    {
        if (beMestailColor)
        {
            for (int i = 0; i < redColorObjs.Length; i++)
            {
                if (redColorObjs[i])
                {
                    int count = redColorObjs[i].GetComponent<Renderer>().materials.Length;
                    if (count > 1)
                    {
                        redColorObjs[i].GetComponent<Renderer>().materials[count - 1].SetColor("_TintColor", oldcol);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < redColorObjs.Length; i++)
            {
                if (redColorObjs[i])
                {
                    redColorObjs[i].SetActive(false);
                }
            }
        }
    }
}
