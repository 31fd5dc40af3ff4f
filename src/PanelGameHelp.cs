/*
 * Shows the help text from Payment.GetHelp as a subpanel of the options screen. While enabled it
 * pushes a close action onto UiMgr.PanelAction, and closing reactivates optionTF.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameHelp : MonoBehaviour
{
    public Transform optionTF;
    public Text helpTF;

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
        helpTF.text = Payment.self.GetHelp();
    }

    void OnDisable()
    {
        // Removes the last entry rather than its own, so its action must still be on top of the
        // list when the panel is disabled.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    void Update()
    {

    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
        optionTF.gameObject.SetActive(true);
    }
}
