/*
 * Routes clicks from the main menu's buttons through one handler, which plays a click sound and
 * then calls the matching PanelMainMenu action or service. Start binds each button's
 * EventTriggerListener onClick to OnButtonClick. OnEnable shows or hides the service button by
 * channel ID each time the menu becomes active again. Clicks are ignored while
 * panelMainMenu.canClick is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBtnControl : MonoBehaviour {

	public PanelMainMenu panelMainMenu;
	
	public Button btnStart;
	public Button btnExit;
	public Button btnOption;
	public Button btnService;
	public Button btnCDKey;
	public Button btnEmail;
	public Button btnActivity;
	
	public Button btnLogin;
	public Button btn360;
	
	public Button btnLottery;
	public Button btn4399;

	// Use this for initialization
	void Start ()
	{
		// Assigning onClick replaces any earlier delegate on that listener, and each of these
		// button fields must be assigned, since a null button throws here.
		EventTriggerListener.Get (btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnExit.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnOption.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLogin.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnService.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnCDKey.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnEmail.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnActivity.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btn360.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLottery.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btn4399.gameObject).onClick = OnButtonClick;
	}

	void OnEnable()
	{
		// The channel ID is compared as a string, so only exact matches of these four values hide
		// the button and every other ID shows it.
		if (AldeniaManager.self.getChannelID() == "1000000" || 
		    AldeniaManager.self.getChannelID() == "2000000" || 
		    AldeniaManager.self.getChannelID() == "3000000" ||
		    AldeniaManager.self.getChannelID() == "0001582"
		    )//部分渠道客服需经电话联系，故要屏蔽
		{
			btnService.gameObject.SetActive (false);
		}else
		{
			btnService.gameObject.SetActive (true);
		}
	}
	
	void OnButtonClick(GameObject go)
	{
		// This return comes before any sound is played, so blocked clicks are silent.
		if (!panelMainMenu.canClick)
			return;
		
		if (go == btnStart.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Start);

			panelMainMenu.BtnStart();

		}else{
			// Every button other than start plays the back sound first, even if it then matches no
			// branch below.
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		
			if (go == btnExit.gameObject)
			{
				panelMainMenu.BtnExit();
				
			}else if (go == btnOption.gameObject)
			{
				panelMainMenu.BtnOption();
			}
			else if (go == btnLogin.gameObject)
			{
				panelMainMenu.BtnLogin();
			}
			else if (go == btnEmail.gameObject)
			{
				panelMainMenu.BtnEmail();
			}
			else if (go == btnService.gameObject)
			{
				panelMainMenu.BtnService();
			}
			else if (go == btnCDKey.gameObject)
			{
				panelMainMenu.BtnCDKey();
			}
			else if (go == btnActivity.gameObject)
			{
				panelMainMenu.BtnActivity();
			}
			else if (go == btn360.gameObject)
			{
				// When SanLiuLing.self is unset, the 360 button only prints a message, so it has
				// no effect until that component exists.
				if (SanLiuLing.self)
				{
					SanLiuLing.self.SetLandScape();
				}
				else
				{
					print("360SDK没有初始化");
				}
			}
			else if (go == btnLottery.gameObject)
			{
				
				// The page-visit log is sent before the lottery panel opens, tagged with the
				// lottery path.
				PageLog pLog = new PageLog (PageEnum.Page_Btn, 
				                            "幸运大抽奖",
				                            LogmentPathEnum.Path_Lottery);
				Logment.self.setPageGoto (pLog);

				PanelLotteryModule.OpenPanel ();
				
			}
			else if (go == btn4399.gameObject)
			{
				AldeniaManager.self.Get4399SignPage();
			}
		}
	}
	
}
