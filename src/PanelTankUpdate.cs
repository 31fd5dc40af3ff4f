/*
 * Runs the tank upgrade screen reached from selection: opening it records where Back should return
 * and activates the panel, and each enable refreshes the details and replays a staged entrance
 * that re-enables input when it ends. Left and right step Data.self.curPlayerI cyclically with the
 * same out/in model animation as the selection screen, but with a shorter tail. Back, left and
 * right are ignored while the carport camera is in its MOVEIN state, and Back reopens
 * PanelSelectTank as a return from the property view while moving the camera out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PanelTankUpdate : PanelBase {
	public static PanelTankUpdate self;
	private const string panelName = "PanelTankUpdate";
	public TanksBtnCntrl tanksBtnCntrl;
	public SelectPoint selectPoints;
	public PropertyDetials propertyDetials;
	public SlideEventTrigger slideEventTrigger;
	public Transform btnBackTF;
	public Button btnBack;
	public Button btnLeft;
	public Button btnRight;
	public Button btnUnLock;
	public Button btnUpLv;
	public Button btnMaxLevel;
	/// <summary>
	/// Passed to PanelSelectTank.OpenPanel on Back so that panel knows whether to return to chapter
	/// selection.
	/// </summary>
	private bool beBackSelectChapter =false;
	static public bool bePanelActive()
	{
		if(self == null || !self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}

	static public void OpenPanel(bool beBackSelectChapter)
	{
		if(self == null)
		{
			var trans = UiMgr.self.GetPanel(panelName);
			self = trans.GetComponent<PanelTankUpdate>();
		}
		self.openPanel(beBackSelectChapter);

	}
	void Awake()
	{
		//左右滑动
		slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);

		AddEventListener(
			new GameObject[]{
				btnBack.gameObject,
				btnLeft.gameObject, btnRight.gameObject,
				btnUnLock.gameObject, btnUpLv.gameObject,
				btnMaxLevel.gameObject
			});
		SetControlPhoneBack();
	}
	/// <summary>
	/// Runs on every activation, so the details and the entrance are rebuilt each time, and
	/// canClick stays false until showInitPanelAni finishes.
	/// </summary>
	void OnEnable()
	{
		showDetials(false);
		initPanelAni();
	}
	void OnDisable()
	{
		// Hides any tips still shown when the screen closes.
		UiMgr.self.panelShowTips.HideAll();
	}
	void OnDestroy()
	{
		self = null;
	}
	private void openPanel(bool beBackSelectChapter)
	{
		this.beBackSelectChapter = beBackSelectChapter;
		this.gameObject.SetActive(true);
	}
	/// <summary>
	/// Hides the three groups so the coroutine can reveal them in order: details at once, buttons
	/// with their own intro after 0.3 s, and the back button after another 0.2 s.
	/// </summary>
	private void initPanel()
	{
		propertyDetials.gameObject.SetActive(false);
		tanksBtnCntrl.gameObject.SetActive(false);
		btnBackTF.gameObject.SetActive(false);
	}
	private void initPanelAni()
	{
		canClick = false;
		initPanel();
		StartCoroutine(showInitPanelAni());
	}
	private IEnumerator showInitPanelAni()
	{
		propertyDetials.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		tanksBtnCntrl.gameObject.SetActive(true);
		tanksBtnCntrl.showInitAni();
		yield return new WaitForSeconds(0.2f);
		btnBackTF.gameObject.SetActive(true);
		canClick = true;
	}
	protected override void OnButtonClick(GameObject go)
	{
		// All buttons, including Back, play the back sound before dispatch, and none reacts while
		// canClick is false.
		if(!canClick)
		{
			return;
		}
		if(go == btnBack.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			BtnBack();
		}
		else 
		{
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnLeft.gameObject)
		{
			BtnLeft();
		}
		else if (go == btnRight.gameObject)
		{
			BtnRight();
		}
		else if (go == btnUnLock.gameObject)
		{
			tanksBtnCntrl.BtnUnLock();
		}
		else if (go == btnUpLv.gameObject)
		{
			tanksBtnCntrl.BtnUpdateLV();
		}
		else if (go == btnMaxLevel.gameObject)
		{
			tanksBtnCntrl.BtnMaxLv();
		}
	}
	}
	public override void BtnBack()
	{
		// Ignored while the camera is still moving in. Reopens selection with showproperty true,
		// so that panel skips auto-selection and does not re-show the model.
		if(PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
		{
			return;
		}
		PageLog pg = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectTank);
		Logment.self.setPageGoto(pg);
		this.gameObject.SetActive(false);
		PanelSelectTank.OpenPanel(beBackSelectChapter, true, false);
		PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEOUT, 0, null);
		
	}
	public void BtnLeft()
	{
		// Uses the same MOVEIN and canClick gates as Back, then wraps an index below 0 to
		// MaxPlayer-1.
		if(PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
		{
			return;
		}
		if(!canClick)
		{
			return;
		}
		Data.self.curPlayerI -= 1;
		if(Data.self.curPlayerI < 0)
		{
			Data.self.curPlayerI = Data.MaxPlayer-1;
		}
		changeRoleShow(false);
	}
	public void BtnRight()
	{
		if(PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
		{
			return;
		}
		if(!canClick)
		{
			return;
		}
		Data.self.curPlayerI += 1;
		if(Data.self.curPlayerI >= Data.MaxPlayer)
		{
			Data.self.curPlayerI = 0;
		}
		changeRoleShow(true);
	}
	#region role
	public void BtnClickRole()
	{
		if(!canClick)
		{
			return;
		}
		PanelCarport.self.tankCarport.ShowSpecialAni();
	}
	/// <summary>
	/// Shows the buttons in their upgrade mode, the page dots and the property panel for the
	/// current tank, and swaps the carport model only when change is true.
	/// </summary>
	public void showDetials(bool change)
	{
		if(change)
		{
			PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
		}
		tanksBtnCntrl.showBtn(true);
		selectPoints.init(Data.self.curPlayerI, Data.MaxPlayer);
		propertyDetials.showDetials(RoleType.T_Tank, Data.self.curPlayerI);
	}
	private void changeRoleShow(bool right)
	{
		canClick = false;
		Data.self.SetSaveData();
		StartCoroutine(roleShowMoveAni(right));
	}
	private IEnumerator roleShowMoveAni(bool right)
	{
		if(right)
		{
			PanelCarport.self.tankCarport.moveLeftOutRoles();
		}
		else
		{
			PanelCarport.self.tankCarport.moveRightOutRoles();
		}
		yield return new WaitForSeconds(0.3f);
		showDetials(true);
		if(right)
		{
			PanelCarport.self.tankCarport.moveRightInRoles();
		}
		else
		{
			PanelCarport.self.tankCarport.moveLeftInRoles();
		}
		// Input is restored 0.4 s after the new model starts entering, sooner than on the
		// selection screen.
		yield return new WaitForSeconds(0.4f);
		canClick = true;
	}

	#endregion
}
