/*
 * Keeps a result panel alive across scene loads and pauses play while it is shown. Enabling pushes
 * a close action onto UiMgr.PanelAction; disabling unpauses and removes the last entry, so it
 * expects its own action to still be last.
 */
using UnityEngine;

/// <summary>
/// 保持后台观看的结果界面
/// </summary>
public class PanelGameSettle : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(gameObject);
    }
	void Start () {
		
	}
	void OnEnable()
	{
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
    }
	void OnDisable()
	{
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }
	// Update is called once per frame
	void Update () {
		
	}
    public void openPanel()
    {
        gameObject.SetActive(true);
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }
}
