/*
 * Spins a prize wheel of 60-degree slots. The two serializable classes are inspector rows: reward
 * slots with a weight per draw range, and cost tiers keyed by today's draw count. OnEnable reloads
 * the daily cap, detects a new server date, picks the cost tier and resets the wheel. StartLottery
 * charges the player or opens a payment prompt, then DealStartLotteryLogic counts the draw, picks
 * the slot and starts the rotation states that Update drives. When the wheel stops, RotateEnd
 * grants the prize, opens PanelLotteryGet and picks the cost tier again; counters persist in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Text;
using System;
using System.Collections.Generic;



/// <summary>
/// A row's position in rewardShown is its wheel slot, and CalcReward stops the wheel near 60 ×
/// index degrees for it.
/// </summary>
[System.Serializable]
public class LotteryModuleRewardItem
{
	public Constant.T_IitemType 	itemType;
	/// <summary>
	/// 获得数量
	/// </summary>
	public int						getNum = 0;
	/// <summary>
	/// 获得机率
	/// </summary>
	public int						getRate = 0;
	/// <summary>
	/// 第4至6次抽奖机率
	/// </summary>
	public int						getRate_I5 = 0;
	/// <summary>
	/// 第7次起抽奖机率
	/// </summary>
	public int						getRate_I6 = 0;
}

/// <summary>
/// RefreshLotteryNeed uses the first row whose needTime exceeds today's draw count, and a needNum
/// of 0 makes that draw free.
/// </summary>
[System.Serializable]
public class LotteryModuleNeedItem
{
	public Constant.T_IitemType itemType;
	/// <summary>
	/// 需要消耗数量
	/// </summary>
	public int					needNum = 0;
	/// <summary>
	/// x次抽奖 
	/// </summary>
	public int					needTime = 0;
}



public class PanelLotteryModule : PanelBase
{
	const string panelName = "PanelLotteryModule";
	public static PanelLotteryModule self;

	public Transform 	mRotateObj;

	public ShowCostBtn	costBtnTF;

	public Animator 	lotteryStartAni;
	public GameObject 	btnBack;
	public GameObject 	btnStart;



	public AudioClip lotteryOpenAudioClip;
	public AudioClip lotteryLoopAudioClip;
	public AudioClip lotteryEndAudioClip;
	public AudioClip lotteryGetAudioClip;



	/// <summary>
	/// 奖励显示
	/// </summary>
	public List<LotteryModuleRewardItem>	rewardShown = new List<LotteryModuleRewardItem>();
	/// <summary>
	/// 需求显示
	/// </summary>
	public List<LotteryModuleNeedItem>	needShown = new List<LotteryModuleNeedItem>();

	public Text limitNum;

	/// <summary>
	/// True from the start of the entry animation until it finishes, and while true Back and Start
	/// are ignored.
	/// </summary>
	bool	bePlayeEnterAni;
	/// <summary>
	/// Any value other than None means a spin is in progress, which also blocks Back and Start.
	/// </summary>
	RotateState mState;
	float 	rotateAngle;
	int 	mRewardIndex;

	bool 	beFirstLottery = false;
	/// <summary>
	/// Counts draws made on the current server date; it selects the cost tier and is zeroed when
	/// the date changes.
	/// </summary>
	int 	getHasLotteryNum = 0;
	string curDataTime = "0";

	int 	lotteryNeedIndex = 0;

	int 	allGetLotteryNumSum = 0;
	bool 	beHasGetFirstLottery = false;


	float   mMaxSpeed = 1800;
	float   mAccelerate = 1080;
	float 	_rotateSpeed = 360;
	float   _tmpRotateTime = 0;
	float 	mKeepSpeedTime = 0.2f;
	float 	_tmpAngle = 0;

	float	mInitSpeed;
	float	adjustAccelerate;
	float	mTotalTime;
	float	fixSpeedFrom;
	float	fixSpeedTo;
	float	fixSpeedAngleTotal;
	float	fixSpeedAccelerate;
	float	fixSpeedTimeTotal;
	float	fixSpeedUseTime;
	Vector3	keepEler;
	int		loopIndex;
	float	lasttime;



	/// <summary>
	/// Speeds are in degrees per second and the rates in degrees per second squared. With these
	/// defaults the wheel takes 10 s to reach 5, holds for keepSpeedTM seconds, then takes 9 s to
	/// fall to 0.5.
	/// </summary>
	public float accelerateUpSpeed = 0.5f;
	public float accelerateDownSpeed = 0.5f;
	public float maxRotateSpeed = 5f;
	public float minRotateSpeed = 0.5f;
	public float keepSpeedTM = 2f;








	public static bool bePanelActive()
	{
		if (self == null|| !self.gameObject.activeSelf)
		{
			return false;
		}
		
		return true;
	}

	public static void OpenPanel()
	{
		//first
		if (self == null)
		{
			Transform mPanelTrans = UiMgr.self.GetPanel (panelName);
			self = mPanelTrans.GetComponent<PanelLotteryModule> ();
		}

		self.ShowPage ();
	}

	/// <summary>
	/// Random.Range with ints yields 1 to 99, so 49 of 99 values (about 49.5%) open the panel. This
	/// happens only when RandomControl is on and the panel is not already showing.
	/// </summary>
	public static void SetPaymentFailLottery()
	{
		if (!AldeniaManager.self.RandomControl)
		{return;}

		int num = UnityEngine.Random.Range (1, 100);
		if (num < 50 && !bePanelActive ()) {
		
			PageLog pLog = new PageLog (PageEnum.Page_Change, 
				LogmentMgr.self.GetLogmentPathName (LogmentPathEnum.Path_Lottery),
				LogmentPathEnum.Path_Lottery);
			Logment.self.setPageGoto (pLog);

			OpenPanel(); 
		
		}
	}
	void Awake()
	{
		curDataTime = PlayerPrefs.GetString ("curDataTime_Lottery", "0");
		getHasLotteryNum = PlayerPrefs.GetInt ("getHasLotteryNum", 0);

		allGetLotteryNumSum = PlayerPrefs.GetInt ("allGetLotteryNumSum", 0);

		AddEventListener(new GameObject[]{btnBack.gameObject,btnStart.gameObject});

		SetControlPhoneBack ();

		beHasGetFirstLottery = PlayerPrefs.GetInt ("beHasGetFirstLottery", 0) == 0 ? false : true;
	}

	void OnEnable()
	{
		GetLotteryLimitNum ();

		// This must run before RefreshLotteryNeed, because a new day zeroes getHasLotteryNum and
		// that count picks the cost tier.
		beFirstLottery = CheckBeFirstLotteryInDay ();

		RefreshLotteryNeed ();

		PlayerEnterAni ();

		SoundEffectMgr.self.SetPlayEffectAC(lotteryOpenAudioClip);

		mRotateObj.localEulerAngles = new Vector3(0,0,0);

		_tmpAngle = 0;

		updateLimitNum ();
	}

	void OnDestroy()
	{
		self = null;
	}

	/// <summary>
	/// 刷新剩余抽奖次数显示
	/// </summary>
	void updateLimitNum()
	{
		// A cap of 0 or less hides the label. Example: a cap of 5 with 3 draws today shows 2
		// remaining.
		if (InitSet.self.LimitLuckNum > 0) 
		{
			if (CheckLotteryLimitNum ()) {
				limitNum.text = "今日抽奖次数已达上限";
			}else{
				limitNum.text = "今日还可抽奖" + (InitSet.self.LimitLuckNum - lotteryLimitNum) + "次";
			}
			limitNum.gameObject.SetActive (true);
		} else {
		
			limitNum.gameObject.SetActive (false);
		}


	}

	protected override void OnButtonClick(GameObject obj)
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);

		if (obj == btnBack)
		{
			BtnBack();
		}
		else if (obj == btnStart)
		{
			StartLottery();
		}
	}

	void PlayerEnterAni()
	{
		bePlayeEnterAni = true;
		
		if (lotteryStartAni) 
		{
			lotteryStartAni.enabled = true;
			lotteryStartAni.Play ("Enter",-1,0);
		}
	}

	void UpdateLotteryAni()
	{
		if (lotteryStartAni == null || !lotteryStartAni.enabled || !bePlayeEnterAni)
		{return;}
		
		AnimatorStateInfo tmpInfo = lotteryStartAni.GetCurrentAnimatorStateInfo(0);
		// This is the only place bePlayeEnterAni is cleared, which is what lets Back and Start
		// work after opening.
		if (bePlayeEnterAni && tmpInfo.IsName("Enter") && tmpInfo.normalizedTime >= 1) 
		{
			bePlayeEnterAni = false;
		}
		
	}
	/// <summary>
	/// 检测是否首次抽签
	/// </summary>
	/// <returns><c>true</c>, if be first lotttery in day was checked, <c>false</c> otherwise.</returns>
	bool CheckBeFirstLotteryInDay()
	{
		
		//当服务器获取的日期不为0且与自己记录不符也非初始化
		if (!curDataTime.Equals (AldeniaManager.self.dataTime) && !AldeniaManager.self.dataTime.Equals ("0")) {

			if (getHasLotteryNum != 0) {

				getHasLotteryNum = 0;
				PlayerPrefs.SetInt ("getHasLotteryNum", getHasLotteryNum);

			}


			// The stored date is updated only when a draw is made, so every enable on a new date
			// returns true until then.
			return true;
		}

		return false;
	}

	void ShowPage ()
	{
		gameObject.SetActive(true);
	}

	public override void BtnBack()
	{
		if (mState != RotateState.None || bePlayeEnterAni)
			return;
		
		gameObject.SetActive(false);
	}

	public void StartLottery()
	{
		
		if (mState != RotateState.None || bePlayeEnterAni)
			return;

		LotteryModuleNeedItem needItem = needShown[lotteryNeedIndex];
		
		// The cap is checked before cost, so even a free draw is refused once the daily cap is
		// reached.
		if (CheckLotteryLimitNum ()) 
		{
			UiMgr.self.panelShowTips.ShowWordTips("今日抽奖次数已达上限");

		}else if (needItem.needNum == 0)
		{
			DealStartLotteryLogic ();
		}
		else if  (Data.self.costMenoyEnough(needItem.itemType,needItem.needNum))
		{
			Data.self.upateGameSaveData(needItem.itemType,-needItem.needNum);
			DealStartLotteryLogic ();

			ConsumeLog cLog = new ConsumeLog(LogmentItemEnum.Item_Lottery,needItem.itemType != Constant.T_IitemType.Coins?CostTypeEnum.Cost_Diamond:CostTypeEnum.Cost_Coins,needItem.needNum,ItemTypeEnum.Item_Buy,1);
			Logment.self.setConsumeLog(cLog);
		}
		else 
		{
			// The ID passed to the payment prompt depends on the currency: 13 for Diamonds, 18 or
			// 11 for Coins depending on ShowBigGold, and 1 otherwise.
			int sdkID = 1;
			if (needItem.itemType == Constant.T_IitemType.Diamonds)
			{
				sdkID = 13;
			}
			else if (needItem.itemType == Constant.T_IitemType.Coins)
			{
				sdkID = AldeniaManager.self.ShowBigGold?18:11;
			}
			// On confirmation the purchase is made, then the same cost is deducted before the draw
			// starts. The cancel callback does nothing.
			PanelRMBTips.OpenPanel(sdkID, LogmentItemEnum.Item_Lottery,()=>{
			
				PaymentData.self.BuyPaymentItem(sdkID);
				Data.self.upateGameSaveData(needItem.itemType,-needItem.needNum);
				DealStartLotteryLogic ();
				
				ConsumeLog cLog = new ConsumeLog(LogmentItemEnum.Item_Lottery,needItem.itemType != Constant.T_IitemType.Coins?CostTypeEnum.Cost_Diamond:CostTypeEnum.Cost_Coins,needItem.needNum,ItemTypeEnum.Item_Buy,1);
				Logment.self.setConsumeLog(cLog);

			},()=>{


			});

		}
	}

	void RefreshLotteryNeed()
	{
		// The default is the last tier, used once the count reaches every needTime, and an empty
		// needShown leaves -1 so the lookups below throw. Example: needTime 1, 3, 100 gives tier 0
		// for count 0, tier 1 for counts 1–2 and tier 2 after that.
		lotteryNeedIndex = needShown.Count - 1;

		for (int i = 0; i < needShown.Count; i++) {
			if (getHasLotteryNum < needShown[i].needTime){
				lotteryNeedIndex = i;
				break;
			}

		}
		if (costBtnTF != null) {
		
			if (needShown[lotteryNeedIndex].needNum == 0) {
			
				costBtnTF.SetCostText("本次免费");

			}else{
		
				costBtnTF.setShowBtn (needShown[lotteryNeedIndex].itemType,needShown[lotteryNeedIndex].needNum);
			}
			
		}
		
	}

	void DealStartLotteryLogic()
	{
		
		AddLotteryLimitNum ();

		updateLimitNum();

		// CalcReward runs before allGetLotteryNumSum is incremented, so draw n uses n − 1 to
		// choose its weight column.
		CalcReward();
		
		_tmpRotateTime = 0;
		mTotalTime = 0;
		mState = RotateState.Reset;
		
		loopIndex = 0;
		
		
		// Saving today's server date here marks the day as started, so later enables stop treating
		// it as new.
		if (beFirstLottery) {
			
			beFirstLottery = false;
			
			curDataTime = AldeniaManager.self.dataTime;
			PlayerPrefs.SetString("curDataTime_Lottery", curDataTime);
			
		}
		
		++getHasLotteryNum;
		PlayerPrefs.SetInt ("getHasLotteryNum", getHasLotteryNum);
		
		++allGetLotteryNumSum;
		PlayerPrefs.SetInt ("allGetLotteryNumSum", allGetLotteryNumSum);
		
		if (lotteryStartAni) 
		{
			lotteryStartAni.enabled = true;
			lotteryStartAni.Play ("StartLottery",-1,0);
		}
		
		lasttime = Time.realtimeSinceStartup;
	}

	void CalcReward()
	{
		int randRate = UnityEngine.Random.Range(1, 100);

		float rateTotal = 0;
		int index = -1;

		if (!beHasGetFirstLottery)
		{
			beHasGetFirstLottery = true;
			PlayerPrefs.SetInt("beHasGetFirstLottery", beHasGetFirstLottery ? 1 : 0);
			index = 4;
		}
		else
		{
	
			// This is a cumulative pick over the column for this draw: draws 1–3 use getRate, 4–6
			// getRate_I5 and later draws getRate_I6. Example: weights 0, 30, 50, 20 and randRate
			// 85 give running totals 0, 30, 80, 100, so slot 3 is picked.
			for (int i = 0; i < rewardShown.Count; i++) {
				int rate;
				if (allGetLotteryNumSum < 3) {
					rate = rewardShown[i].getRate;
				}else if (allGetLotteryNumSum < 6) {
					rate = rewardShown[i].getRate_I5;
				}else
				{
					rate = rewardShown[i].getRate_I6;
				}
				rateTotal += rate;
				
				// Tested on the weight from the column in use, so a slot with weight 0 in that
				// column is never picked.
				if (randRate < rateTotal && rate != 0)
				{
					index = i;
					break;
				}
				
			}

		}

		// Slot 0 is never returned. A draw that passes no slot, because the weights sum to
		// randRate or less, falls back to slot 5, so rewardShown needs at least six entries.
		if (index == -1 || index == 0)
		{
			index = 5;
		}


		mRewardIndex = index;
		
		// Integer Random.Range gives 60·index − 20 up to 60·index + 19. For slot 5 that is 280 to
		// 319, and the spin stops near 360 minus that value.
		rotateAngle = UnityEngine.Random.Range(60 * index -20, 60 * index + 20);
		
		
		Debug.Log (rotateAngle + "   ,index = " + index);
		
		
		_rotateSpeed = mInitSpeed;
	}

	void Update()
	{
		UpdateLotteryAni ();
		float tmpDeltaTime = Time.deltaTime;
		// With timeScale at 0, Time.deltaTime is 0, so the real time elapsed since lasttime drives
		// the spin instead and it still runs while the game is paused.
		if (Time.deltaTime == 0) {
		
			tmpDeltaTime = (float)Time.realtimeSinceStartup - lasttime;
			lasttime = Time.realtimeSinceStartup;
		}
		
		UpdateRotation(tmpDeltaTime );
	}
	
	void UpdateRotation(float dTime)
	{ 
		if (mState != RotateState.None)
		{	
			Vector3 tmpEuler = mRotateObj.localEulerAngles;
			// Plays the tick sound each time the z angle enters a different 60-degree slot.
			if ((int)(tmpEuler.z / 60) != loopIndex){

				loopIndex = (int)(mRotateObj.localEulerAngles.z / 60);
				SoundEffectMgr.self.SetPlayEffectAC(lotteryLoopAudioClip);
			}

			if (mState == RotateState.Reset)
			{
				mState = RotateState.Accelerate;
				_rotateSpeed = 0;
				_tmpRotateTime = 0;

			}
			else if (mState == RotateState.Accelerate)
			{
				
				_rotateSpeed += accelerateUpSpeed * dTime;
				if (_rotateSpeed >= maxRotateSpeed)
				{
					mState = RotateState.UniformSpeed;
				}
				
			}
			else if (mState == RotateState.UniformSpeed)
			{

				_tmpRotateTime += dTime;
				
				if (_tmpRotateTime >= keepSpeedTM)
				{
					//匀速结束进入减速
					mState = RotateState.SlowDown;
				}
				
			}

			else if (mState == RotateState.SlowDown)
			{
				
				_rotateSpeed -= accelerateDownSpeed * dTime;
				if (_rotateSpeed <= minRotateSpeed)
				{
					mState = RotateState.Adjust;
					
					float angle = mRotateObj.localEulerAngles.z % 360;
					if (angle < 360)
					{
						angle += 360;
					}
					mRotateObj.localEulerAngles = new Vector3(0,0, angle);
				}
				
			}
			else if (mState == RotateState.Adjust)
			{	
				Vector3 tmpV = mRotateObj.localEulerAngles;
				// Adjust keeps turning at the slow speed until z is within 5 degrees of 360 −
				// rotateAngle. Example: a rotateAngle of 300 stops near z = 60.
				if (Mathf.Abs(tmpV.z -( 360 - rotateAngle)) < 5)
				{
					mState = RotateState.None;
					
					RotateEnd();
				}
			}
			
			if (mState != RotateState.None)
				mRotateObj.localEulerAngles = new Vector3(0, 0, mRotateObj.localEulerAngles.z - _rotateSpeed * dTime);
			
		}
	}

	void RotateEnd()
	{	
		
		float angle; Vector3 axis;
		mRotateObj.localRotation.ToAngleAxis(out angle, out axis);
		Debug.Log("angle = " + angle + " ; anix = " + axis);
		
		Debug.Log(mRotateObj.localEulerAngles + " , " + _tmpAngle + " , " + Mathf.Abs(_tmpAngle) % 180);
		
		GetLotteryReward();

		// This runs after the draw counter has risen, so the cost button now shows the tier for
		// the next draw.
		RefreshLotteryNeed();

		SoundEffectMgr.self.SetPlayEffectAC(lotteryEndAudioClip);
		SoundEffectMgr.self.SetPlayEffectAC(lotteryGetAudioClip);
		
		if (lotteryStartAni) 
		{
			lotteryStartAni.enabled = false;
		}


	}

	void GetLotteryReward()
	{
		// Only Coins, Diamonds and Debris_Role1_4_ZDC are added to the save here; other types are
		// only shown in the popup.
		LotteryModuleRewardItem getItem = rewardShown[mRewardIndex];
		
		switch (getItem.itemType) 
		{
			case Constant.T_IitemType.Coins:
			case Constant.T_IitemType.Diamonds:
			case Constant.T_IitemType.Debris_Role1_4_ZDC:
				Data.self.upateGameSaveData(getItem.itemType,getItem.getNum);
			break;
		}

		
		PanelLotteryGet.OpenPanel ();
		PanelLotteryGet.self.SetRewardItem (getItem.itemType, getItem.getNum);
	}




	static int lotteryLimitNum = 0;
	static float lastLotteryDayTm = 0;

	public static bool CheckLotteryLimitNum()
	{
		if (InitSet.self.LimitLuckNum <= 0)
		{
			return false;
		}

		if (lotteryLimitNum >= InitSet.self.LimitLuckNum)
		{
			return true;
		}

		return false;
	}

	public static void AddLotteryLimitNum()
	{
		++lotteryLimitNum;

		PlayerPrefs.SetInt ("lotteryLimitNum", lotteryLimitNum);
	}
	static void GetLotteryLimitNum()
	{
		lotteryLimitNum = PlayerPrefs.GetInt ("lotteryLimitNum", 0);
		lastLotteryDayTm = PlayerPrefs.GetFloat ("lastLotteryDayTm", 0);

		// The saved day-of-year is stored as a float. Any difference from today's value zeroes the
		// count and saves the new day.
		if (lastLotteryDayTm != System.DateTime.Now.DayOfYear)
		{
			lotteryLimitNum = 0;
			lastLotteryDayTm = System.DateTime.Now.DayOfYear;
			
			PlayerPrefs.SetInt ("lotteryLimitNum", lotteryLimitNum);
			PlayerPrefs.SetFloat ("lastLotteryDayTm", lastLotteryDayTm);
		}
	}
}
