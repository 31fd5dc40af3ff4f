/*
 * Each enable clears the code field and pushes a close callback onto UiMgr.PanelAction. Each
 * disable removes the list's last entry, whichever callback it is. getCdKeyBack sends the
 * unmodified field text to AldeniaManager.getCdKey.
 */
using UnityEngine;
using UnityEngine.UI;  

public class CDKeyPanel : MonoBehaviour 
{
	public InputField cdkeyInput;

	void OnEnable()
	{
		cdkeyInput.text = string.Empty;


		UiMgr.self.PanelAction.Add (()=>{closePanel();});
	}

	void OnDisable()
	{
		if (UiMgr.self.PanelAction.Count >= 1) {

			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
			
		} 
	}

	public void getCdKeyBack()
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		string normal = cdkeyInput.text;
		
		AldeniaManager.self.getCdKey (normal);
	}
	public void closePanel()
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		
		gameObject.SetActive (false);
	}
}
