using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话打字效果: shows the dialog on this object's Text one character at a time. It runs on
/// unscaled time, because the story dialog pauses the game while it is shown.
/// </summary>
public class DoDialogAni : MonoBehaviour
{
    private const float charTime = 0.05f;//每个字的间隔时间(秒)

    /// <summary>
    /// True while the text is still being typed.
    /// </summary>
    public bool showDialogAni { get; private set; }

    private Text dialogText;
    private string dialogStr = string.Empty;
    private int showNum;        //已显示的字数
    private float showTime;     //距上一个字的时间

    /// <summary>
    /// 开始显示一句对话
    /// </summary>
    public void SetDialogStr(string str)
    {
        if (dialogText == null)
        {
            dialogText = GetComponent<Text>();
        }
        dialogStr = str == null ? string.Empty : str;
        showNum = 0;
        showTime = 0;
        dialogText.text = string.Empty;
        showDialogAni = dialogStr.Length > 0;
    }

    void Update()
    {
        if (!showDialogAni)
        {
            return;
        }
        showTime += Time.unscaledDeltaTime;
        while (showTime >= charTime && showNum < dialogStr.Length)
        {
            showTime -= charTime;
            showNum++;
        }
        dialogText.text = dialogStr.Substring(0, showNum);
        if (showNum >= dialogStr.Length)
        {
            showDialogAni = false;
        }
    }

    /// <summary>
    /// 直接显示整句对话
    /// </summary>
    public void SetDialogOver()
    {
        showDialogAni = false;
        if (dialogText != null)
        {
            dialogText.text = dialogStr;
        }
    }
}
