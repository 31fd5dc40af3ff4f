/*
 * Drives the tank selection screen: a lazily bound singleton panel that, when opened, may switch
 * Data.self.curPlayerI to a pushed or best tank, shows the carport scene with or without a camera
 * animation, and routes button taps to navigation, purchase and upgrade actions. Left and right
 * taps or swipes step the current role cyclically, save it, and play an out/in model animation
 * before refreshing the details. The inherited canClick flag gates input; it is cleared on enable
 * and on each role change, and set again only after the relevant delay or animation has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectTank : PanelBase {
	private const string panelName = "PanelSelectTank";
	/// <summary>
	/// Assigned by OpenPanel on first use and cleared in OnDestroy, so static callers go through
	/// OpenPanel or bePanelActive instead of assuming an instance exists.
	/// </summary>
	static public PanelSelectTank self;
	public SpriteNumber powerNums;
	public SortCompent sortCompent;
	public TanksBtnCntrl tanksBtnContrl;
	public SelectPoint selectPoints;
	public SlideEventTrigger slideEventTrigger;
	//按钮部分
	public Transform btnStartTF;
	//上
	public Button btnBack;
	public Button btnStart;
	//左右
	public Button btnLeft;
	public Button btnRight;
	//右
	public Button btnFindTreasure; //寻宝
	public Button btnVip;
	//中
	public Button btnUnLock;
	public Button btnRepair;
	public Button btnUpgrade;
	//左
	public Button btnMonth;
	public Button btnMaxLevel;
	/// <summary>
	/// Records whether the panel was entered from chapter selection; BtnBack and BtnStart use it to
	/// pick the next panel, and openPanel sets it on every open.
	/// </summary>
	[System.NonSerializedAttribute]
	public bool showSelectChapter = false;
	/// <summary>
	/// Index of the role promoted on open; showDetials points the teaching finger at the unlock
	/// button only while the current role equals it, and it stays 0 until openPanel assigns it.
	/// </summary>
	private int pushRoleI;
	/// <summary>
	/// Captured once in Awake so OnEnable scales from the original size and repeated enables do not
	/// compound the 0.8 factor.
	/// </summary>
	private Vector3 initStartScale;
	private bool showVip = false;
	static public bool bePanelActive()
	{
		if(self == null || !self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Resolves the panel through UiMgr only on the first call, caches the component in self, then
	/// delegates to the instance openPanel.
	/// </summary>
	static public void OpenPanel(bool showSelectChapter, bool showproperty, bool bebackplane)
	{
		if(self == null)
		{
			var trans = UiMgr.self.GetPanel(panelName);
			self = trans.GetComponent<PanelSelectTank>();
		}
		self.openPanel(showSelectChapter, showproperty, bebackplane);
	}
	void Awake()
	{
		//左右滑动
		slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
		initStartScale = btnStartTF.localScale;

		AddEventListener(
			new GameObject[]{
				btnBack.gameObject,
				btnStart.gameObject, btnLeft.gameObject, btnRight.gameObject,
				btnFindTreasure.gameObject, btnVip.gameObject,
				btnUnLock.gameObject, btnRepair.gameObject, btnUpgrade.gameObject,
				btnMonth.gameObject, btnMaxLevel.gameObject});
		SetControlPhoneBack();
	}
	void OnEnable()
	{
		// Input stays blocked until openPanel, or the callback it schedules, sets canClick again.
		canClick = false;
		float screen = Tool.GetScreen();
		// When Tool.GetScreen returns below 1.68 the start button shows at 80% of its Awake scale;
		// otherwise the original scale is restored.
		if(screen < 1.680)
		{
			btnStartTF.localScale = initStartScale * 0.8f;
		}
		else
		{
			btnStartTF.localScale = initStartScale;
		}
		if(!PanelBuyMonth.BeShowBuyMonthGift)
		{
			btnMonth.gameObject.SetActive(false);
		}
		else
		{
			btnMonth.gameObject.SetActive(true);
		}
		// The null checks let this run even when the treasure button is unassigned.
		if(btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.gameObject.SetActive(false);
		}
		else if(btnFindTreasure)
		{
			btnFindTreasure.gameObject.SetActive(true);
		}
	}
	void OnDestroy()
	{
		self = null;
	}
	public void openPanel(bool showSelectChapter, bool showproperty, bool bebackplane)
	{
		this.gameObject.SetActive(true);
		// Auto-selection runs only when not returning from the property view. pushI is 1-based, so
		// pushI 3 selects _savePlayers[2], and it is taken only while that role's level is 0;
		// otherwise beChangeRole1 picks the best tank once and clears the flag. Both branches
		// persist with SetSaveData.
		if(!showproperty)
		{
			var pushI = Constant.self.GetPushRole(RoleType.T_Tank, Data.self.savePassChapterI+2);
			if(pushI != -1 && (int)Data.self._savePlayers[pushI-1].level == 0)
			{
				this.pushRoleI = pushI - 1;
				Data.self.curPlayerI = pushI - 1;
				Data.self.SetSaveData();
			}
			else if(Data.self.beChangeRole1)
			{
				var bestRoleI = Data.self.GetBestRole(RoleType.T_Tank);
				Data.self.curPlayerI = bestRoleI;
				Data.self.beChangeRole1 = false;
				Data.self.SetSaveData();
			}
		}
		this.showSelectChapter = showSelectChapter;
		// If the carport scene is hidden, it is shown and reset to the NOMAL camera state before
		// any animation is requested.
		if(!PanelCarport.self.gameObject.activeSelf)
		{
			PanelCarport.self.gameObject.SetActive(true);
			PanelCarport.self.setCameraMoveChange(CameraMoveType.NOMAL, 0, null);
		}
		if(bebackplane) //显示有相机动画
		{
			// With the camera animation, showing the model, the right-in move and re-enabling
			// input all wait until the QUICK camera move invokes this action, followed by a
			// further 0.8 s delay.
			Action showRoleAction = delegate {
				PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
				if(Data.self.curPlayerI == 5 || Data.self.curPlayerI == 6) //ce ，mig29
				{
					PanelCarport.self.tankCarport.moveRightInRoles();
				}
				Tool.SetCoroutine(this, delegate {
					canClick = true;
					//宝箱推荐
					ShowPushGift();
				}, 0.8f);
			};
			PanelCarport.self.setCameraMoveChange(CameraMoveType.QUICK, 1, showRoleAction);
			//界面动画摆放
			showDetials(false);
		}
		else //没有相机动画
		{
			// Without the animation, the model is re-shown unless the panel is returning from the
			// property view, and input is enabled straight away.
			var change = showproperty ? false : true;
			showDetials(change);
			canClick = true;
			if(Data.self.curPlayerI == 5 || Data.self.curPlayerI == 6)
			{
				if(!showproperty)
				{
					PanelCarport.self.tankCarport.moveRightInRoles();
				}
			}
			//宝箱推荐
			ShowPushGift();
		}
		//新手指引移动
		if(Data.self.savePassChapterI + 1 == 0)
		{
			PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
		}
	}
	public void exitPanel()
	{
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// Refreshes the sort badge, the buttons and the page dots for the current role, and swaps the
	/// carport model only when change is true; RoleBtnControl also calls it with false after
	/// purchases.
	/// </summary>
	public void showDetials(bool change)
	{
		//右上角
		sortCompent.showSort(RoleType.T_Tank, Data.self.curPlayerI);
		//屏幕模型
		if(change)
		{
			PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
		}
		//按钮
		tanksBtnContrl.showBtn(false);
		selectPoints.init(Data.self.curPlayerI, Data.MaxPlayer);

		//新手指引升级按钮
		if(Data.self.savePassChapterI + 1 > 0)
		{
			if(pushRoleI == Data.self.curPlayerI)
			{
				PanelTeach.self.SetFreeTeach(tanksBtnContrl.btnUnLockTF.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
			}
			else
			{
				PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
			}
		}
	}
	protected override void OnButtonClick(GameObject go)
	{
		// Every button is ignored while canClick is false; Start plays the click sound and every
		// other button plays the back sound before dispatch.
		if(!canClick)
		{
			return;
		}
		if(go == btnStart.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
			BtnStart(true);
		}
		else
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if(go == btnBack.gameObject)
		{
			BtnBack();
		}
		else if (go == btnLeft.gameObject)
		{
			BtnLeft();
		}
		else if (go == btnRight.gameObject)
		{
			BtnRight();
		}
		else if (go == btnFindTreasure.gameObject)
		{
			BtnFindTreasure();
		}
		else if (go == btnUnLock.gameObject)
		{
			tanksBtnContrl.BtnUnLock();
		}
		else if (go == btnRepair.gameObject)
		{
			tanksBtnContrl.BtnRepair();
		}
		else if (go == btnUpgrade.gameObject)
		{
			tanksBtnContrl.BtnLoadProperty();
		}
		else if (go == btnVip.gameObject)
		{
			BtnVip();
		}
		else if (go == btnMaxLevel.gameObject)
		{
			tanksBtnContrl.BtnMaxLv();
		}
		else if (go == btnMonth.gameObject)
		{
			PageLog pg = new PageLog(PageEnum.Page_Btn, "尊贵礼包", LogmentPathEnum.Path_Month);
			Logment.self.setPageGoto(pg);
			PanelBuyMonth.OpenPanel(false);
		}
	}
	}
	public override void BtnBack()
	{
		exitPanel();
		// Returning to chapter selection with a level-0 tank first replaces curPlayerI with the
		// result of GetRoleILock, and the carport is hidden on both paths.
		if(showSelectChapter)
		{
			if((int)Data.self._savePlayers[Data.self.curPlayerI].level <= 0)
			{
				Data.self.curPlayerI = Data.self.GetRoleILock(RoleType.T_Tank);
			}
			PanelSelectChapter.OpenPanel(false, false);
		}
		else
		{
			PanelMainMenu.OpenPanel();
		}
		PanelCarport.self.gameObject.SetActive(false);
	}
	public void BtnStart(bool showTip)
	{
		//根据当前轮播进行评判
		PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
		// With showTip true, a level-0 role opens the buy tips and the panel stays open; with
		// showTip false, that check is skipped.
		if(showTip && (int)Data.self._savePlayers[Data.self.curPlayerI].level <= 0)
		{
			PanelBuyRoleTips.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
			return;
		}
		else //在正常选择界面
		{
			if(!showSelectChapter)
			{
				PageLog pg = new PageLog(PageEnum.Page_Btn, "开始", LogmentPathEnum.Path_SelectPlane);
				Logment.self.setPageGoto(pg);
			}
			exitPanel();
			// From the chapter flow, this goes back to chapter selection and hides the carport;
			// otherwise it opens plane selection and leaves the carport active.
			if(showSelectChapter)
			{
				PanelSelectChapter.OpenPanel(showSelectChapter, false);
				PanelCarport.self.gameObject.SetActive(false);
			}
			else
			{
				PanelSelectPlane.OpenPanel(false, false, true);
			}
		}
	}
	public void BtnLeft()
	{
		if(!canClick)
		{
			return;
		}
		Data.self.curPlayerI -= 1;
		// Wraps below 0 to the last index; for example, with a MaxPlayer of 7, index 0 becomes 6.
		if(Data.self.curPlayerI < 0)
		{
			Data.self.curPlayerI = Data.MaxPlayer-1;
		}
		changeRoleShow(false);
	}
	public void BtnRight()
	{
		if(!canClick)
		{
			return;
		}
		Data.self.curPlayerI += 1;
		// Wraps past the last index back to 0.
		if(Data.self.curPlayerI >= Data.MaxPlayer)
		{
			Data.self.curPlayerI = 0;
		}
		changeRoleShow(true);
	}
	#region 功能按钮
	//寻宝
	public void BtnFindTreasure()
	{
		PageLog pg = new PageLog(PageEnum.Page_Btn, "寻宝", LogmentPathEnum.Path_Lucky);
		Logment.self.setPageGoto(pg);
		PanelLucky.OpenPanel();
	}
	//vip
	public void BtnVip()
	{
		PageLog pg = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip);
		Logment.self.setPageGoto(pg);
		PanelVip.OpenPanel(false);
	}
	#endregion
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
	/// Blocks input and saves the new index before animating; canClick returns only at the end of
	/// roleShowMoveAni, so quick repeated taps cannot overlap the animations.
	/// </summary>
	private void changeRoleShow(bool right)
	{
		canClick = false;
		Data.self.SetSaveData();
		StartCoroutine(roleShowMoveAni(right));
	}
	private IEnumerator roleShowMoveAni(bool right)
	{
		// Moving right slides the old model out to the left and brings the new one in from the
		// right, and the left move is the mirror image. The 0.3 s wait lets the old model leave
		// before showDetials(true) swaps it.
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
		// Input comes back 0.8 s after the new model starts entering.
		yield return new WaitForSeconds(0.8f);
		canClick = true;
	}
	#endregion
	#region 推荐礼包
	private void ShowPushGift()
	{
		if(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank))
		{
			return;
		}
	}
	#endregion
}
