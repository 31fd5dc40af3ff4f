/*
 * Runs the endless-mode treasure reward screen as a state machine in openTreasureIndex. In state 0
 * the closed box shows until showTreasureTM of game time passes. State 1 plays the opening and
 * waits for it to end, then moves to state 4 to offer a newly unlocked role, or to state 3 to
 * grant and reveal item rewards one by one. Enabling the panel locks buttons and player control,
 * and ExitPanel releases them. The static self is resolved by OpenPanel and cleared on destroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelEndLessGetTreasure : PanelBase {

	public new const string panelName = "PanelEndLessGetTreasure";
	public static PanelEndLessGetTreasure self;
	[CNName("展示宝箱", false)]
	public GameObject GetTreasureTF;
	[CNName("展示奖励", false)]
	public GameObject GetRewardTF;
	[CNName("展示奖励角色", false)]
	public GameObject GetRoleTF;

	[CNName("宝箱动画", false)]
	public Animator showTreasureAni;
	[CNName("宝箱展示时间", false)]
	public float showTreasureTM;
	public GameObject treasureOpen;
	public float delayTreasureOpen;
	public GameObject[] getRewardAni;
	public Animator[] rewardAnis;
	public Image[] rewardIMG;
	public Text[] rewardNumTX;
	public float getRewardDelay;
	public float showRewardTM;
	public ShowTanks showTanks;
	public ShowPlanes showPlane;
	public Image RewardRoleIMG;
	public Sprite[] RewardRoleSPRs;
	public EndLessRewardSuiPian[] rewardSuiPians;
	public List<EndLessRewardDiamond> rewardDiamonds;
	private int openTreasureIndex;
	private float showTM;
	private Role mRole = new Role();
	/// <summary>
	/// True only when the instance exists and its object is active.
	/// </summary>
	public static bool bePanelActive(){
		if (self == null || !self.gameObject.activeSelf)return false;
		return true;
	}
	//外部点击宝箱弹出面板
	public static void OpenPanel(){
		// The first call finds the panel through UiMgr and caches the component; later calls reuse
		// it.
		if (self == null) {
		
			Transform panel = UiMgr.self.GetPanel (panelName);
				if (panel) {
					self = panel.GetComponent<PanelEndLessGetTreasure> ();				
				}
		}
		self.gameObject.SetActive(true);
	}

	private void OnEnable () {
		// Every opening resets the state so the sequence replays from the closed box, and the
		// player is held in Move with control disabled until ExitPanel.
		Data.self.beBtnDisable = true;
		showTM = 0;
		openTreasureIndex = 0;
		showTreasureAni.Play ("ShowBox", -1, 0);
		GetTreasureTF.SetActive (true);
		GetRewardTF.SetActive (false);
		GetRoleTF.SetActive (false);
		treasureOpen.SetActive (false);
		Player.self.IsDisControl = true;
		Player.self.SetState (Player.StateEnum.Move);
		Player.self.SetControlMove (false, false);
		if (Data.self.beEndLessBoss) {
			UiMgr.self.setBgAudio (UiMgr.self.gameBgAudio);
		}
	}

	void OnDestroy(){
		self = null;
	}
	//退出面板
	public void ExitPanel(){
		this.gameObject.SetActive (false);
		// Undoes the locks set in OnEnable and clears the game panel's win-animation flag.
		Data.self.beBtnDisable = false;
		Player.self.IsDisControl = false;
		GamePanel.self.taskShow.ShowTipRewardRole ();
		GamePanel.self.beGameWinAni = false;
	}
	void Update () {
		switch(openTreasureIndex){
		case 0:
			// showTM first accumulates game delta time; at the threshold it is reused as an
			// absolute deadline, e.g. time 12 plus a 0.5 delay shows treasureOpen at 12.5.
			showTM += Tool.deltaTime;
			if (showTM >= showTreasureTM) {
				showTM = Tool.time + delayTreasureOpen;
				BtnOpenTreasure();
			}
			break;
		case 1:
		
			AnimatorStateInfo info = showTreasureAni.GetCurrentAnimatorStateInfo (0);
			// Waits until the animator reports OpenBox, so the previous state's normalizedTime
			// cannot end this step early.
			if (!info.IsName ("OpenBox"))return;
			if(showTM < Tool.time && !treasureOpen.activeSelf){
				treasureOpen.SetActive (true);
			}
			if (info.normalizedTime >= 1) {
				// The role offer takes precedence over items. Both branches set states that Update
				// does not handle, so this runs once.
				if (!OpenRewardRole ()) {
					OpenGetReward ();
				}
			}
			break;
		}

		
	}
	//延迟打开宝箱
	IEnumerator DelayOpenTreasure(){
		yield return StartCoroutine (Data.self.GameDelayTime (showTreasureTM));
		BtnOpenTreasure ();
	}
	//打开宝箱按钮
	public void BtnOpenTreasure(){
		// The timer and the button can each trigger this, but the box opens only once.
		if (openTreasureIndex != 0)
			return;
		openTreasureIndex = 1;
		showTreasureAni.Play ("OpenBox", -1, 0);
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_TreasureOpen);
	}
	//打开奖励
	private void OpenGetReward(){
		openTreasureIndex = 3;
		GetTreasureTF.SetActive (false);
		GetRewardTF.SetActive (true);
		float delay = 0;
			for (int i = 0; i < getRewardAni.Length; i++) {
				getRewardAni [i].gameObject.SetActive (false);
				rewardAnis [i].enabled = false;

				GameItemData gid = new GameItemData();
				// Slot 0 gives coins, slot 1 fragments, slot 3 flowers on non-boss waves only, and
				// the other slots give diamonds, which getRewardDiamond grants only on boss waves.
				if (i == 1) {
					gid = GetSuiPianReward ();
				} else if (i == 0) {
					gid.itemEnum = LogmentItemEnum.Item_Coins;
					gid.itemNum = ChapterMgr.self.getChapterRewardCoins (EndLessModeMgr.Instance.waveNum);
					int vipADD = 0;
					if (Data.self.saveVip1 == true)
						vipADD += 5;
					if (Data.self.saveVip2 == true)
						vipADD += 10;
					if (Data.self.saveVip3 == true)
						vipADD += 15;
					if (vipADD != 0) {
						// VIP bonuses add up in integer math: 200 coins with vip1 and vip2 gives
						// 200 + 200*15/100 = 230.
						gid.itemNum += gid.itemNum * vipADD / 100;
					}
				}
				else if (i == 3) {
					if(!Data.self.beEndLessBoss){
						gid.itemEnum = LogmentItemEnum.Item_Prop_Flower;
						gid.itemNum = PanelFlowerExchange.GetFlowerForEndLevel(EndLessModeMgr.Instance.waveNum-1,true);
					}
				}
				else {
					gid.itemEnum = LogmentItemEnum.Item_Diamond;
					gid.itemNum = getRewardDiamond (EndLessModeMgr.Instance.waveNum);
				}
				// Zero-quantity slots stay hidden and add no delay. Other slots are saved at once,
				// added to endLessRewardItemData and revealed at a cumulative delay: with
				// getRewardDelay 0.3 and three slots, at 0.3, 0.6 and 0.9.
				if (gid.itemNum == 0) {
					getRewardAni [i].gameObject.SetActive (false);
				} else {
					// The flower slot keeps the sprite set on it in the scene.
					if(gid.itemEnum != LogmentItemEnum.Item_Prop_Flower)
						rewardIMG[i].sprite = Constant.getItemImg((int)gid.itemEnum);
					rewardNumTX [i].text = "X" + gid.itemNum;
					Data.self.upateGameSaveData (gid.itemEnum, gid.itemNum);
					delay += getRewardDelay;
					Data.self.endLessRewardItemData [i] += gid.itemNum;
					StartCoroutine (SHowRewardItem (i, delay));
				}
			}
			// The exit timer starts with the reveals, so a showRewardTM shorter than the total
			// stagger closes the panel before later items appear.
			StartCoroutine (ShowRewardDelay ());
	}
	//延迟完成播放动画
	IEnumerator SHowRewardItem(int index,float delay){
		getRewardAni [index].gameObject.SetActive (true);
		// The slot is active but at 0.01 scale until its delay ends.
		getRewardAni [index].transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		yield return StartCoroutine (Data.self.GameDelayTime (delay));
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_LotteryGet);

		rewardAnis [index].enabled = true;
		getRewardAni [index].gameObject.SetActive (true);
		getRewardAni [index].transform.localScale = new Vector3(1,1,1);
	}
	IEnumerator ShowRewardDelay(){
		yield return StartCoroutine (Data.self.GameDelayTime (showRewardTM));
		ExitPanel ();
	}
	//概率获得碎片
	private GameItemData GetSuiPianReward(){
		GameItemData gid = new GameItemData();
		int waveNum = EndLessModeMgr.Instance.waveNum;
		for(int i=0;i<rewardSuiPians.Length;i++){
			// A fragment entry applies on its base wave and every 4th wave after it: base 5 and
			// wave 13 give j 8 and level 3, capped at MaxLV. When several entries match, the last
			// one wins.
			int j = waveNum - rewardSuiPians [i].endLessWaveBase;
			if (j < 0 || j % 4 != 0)
				continue;
			int king = j / 4 + 1;
			if (king > rewardSuiPians [i].MaxLV)
				king = rewardSuiPians [i].MaxLV;
			gid.itemEnum = rewardSuiPians [i].rewardSuiPianId;
			gid.itemNum = Random.Range (rewardSuiPians [i].GetSuiPianBase + king-1, rewardSuiPians [i].GetSuiPianBase + king);
			
		}
		return gid;
	}
	[System.Serializable]
	public class EndLessRewardSuiPian{
		[CNName("碎片类型", false)]
		public LogmentItemEnum rewardSuiPianId;
		[CNName("基础获得站", false)]
		public int endLessWaveBase;
		[CNName("站间隔数", false)]
		public int endLessWaveAdd;
		[CNName("最大幅度", false)]
		public int MaxLV;
		[CNName("获得碎片基数", false)]
		public int GetSuiPianBase;
	}
	//获得钻石特殊奖励
	private int getRewardDiamond(int bossWave){
		// Non-boss waves give 0. Each boss call also increments the saved EndLessBossWave counter.
		if (!Data.self.beEndLessBoss)
			return 0;
		Data.self.EndLessBossWave ++;
		for(int j=0;j<rewardDiamonds.Count;j++){
			// An entry matches the counter value exactly, or matches any value when waveTime is
			// -1; if its roll fails, the loop goes on to the next entry.
			if(Data.self.EndLessBossWave == rewardDiamonds [j].waveTime ||
				rewardDiamonds [j].waveTime == -1){
				//判断该轮是否奖励过砖石  
				if(!PlayerPrefs.HasKey ("EndLessRewardDiamond" + Data.self.EndLessBossWave)){
					// A PlayerPrefs key per counter value makes the full reward certain only the
					// first time that value is reached.
					PlayerPrefs.SetString ("EndLessRewardDiamond" + Data.self.EndLessBossWave, "1");//此行代码只起到一个标记作用，表明已经改站奖励过了
					return rewardDiamonds [j].rewardNum;
				}else{//如果奖励过则需要概率获得
					// rand runs from 1 to 99, so percent 30 succeeds for 29 of the 99 values.
					int rand = UnityEngine.Random.Range (1, 100);
					if (rand < rewardDiamonds [j].percent) {
						return rewardDiamonds [j].rewardNum;
					}
				}
			}

		}
		return 0;
	}
	[System.Serializable]
	public class EndLessRewardDiamond{
		[CNName("次数", false)]
		public int waveTime;
		[CNName("奖励数", false)]
		public int rewardNum;
		[CNName("概率", false)]
		public int percent;
	}


	//通关打开宝箱界面判断是否有新的角色可以获得
	private bool OpenRewardRole(){
		// -1 means no role. Wave 10 offers plane 1 and wave 20 offers tank 4, each only while it
		// is not yet owned.
		mRole.roleI = -1;
		if (EndLessModeMgr.Instance.waveNum == 10 && (int)Data.self._saveFollowC [1].level <= 0) {//支援飞机
			mRole.roleType = RoleType.T_Plane;
			mRole.roleI = 1;
		} else if (EndLessModeMgr.Instance.waveNum == 20 && (int)Data.self._savePlayers [4].level <= 0) {//坦克
			mRole.roleType = RoleType.T_Tank;
			mRole.roleI = 4;
		}
		if (mRole.roleI == -1) {
			return false;//没有选择角色
		}
		openTreasureIndex = 4;
		GetTreasureTF.SetActive (false);
		GetRoleTF.SetActive (true);
		showTanks.gameObject.SetActive (false);
		showPlane.gameObject.SetActive (false);
		if (mRole.roleType == RoleType.T_Tank) {
			showTanks.showTanks (mRole.roleI);
			showTanks.gameObject.SetActive (true);
		} else {
			showPlane.showPlanes (mRole.roleI);
			showPlane.gameObject.SetActive (true);
		}
		// Index 0 is the tank sprite and index 1 the plane sprite.
		RewardRoleIMG.sprite = RewardRoleSPRs[mRole.roleType == RoleType.T_Tank?0:1];
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_LotteryGet);
		return true;
	}
	public void GetRewardRole(){
		// The level check grants the role only while it is still unowned, so a repeated call does
		// not level it twice.
		if (mRole.roleType == RoleType.T_Tank) {
			if ((int)Data.self._savePlayers [mRole.roleI].level <= 0) {
				Data.self.UpRoleLv (mRole.roleType, mRole.roleI, 1);
			}
		} else {
			if ((int)Data.self._saveFollowC [mRole.roleI].level <= 0) {
				Data.self.UpRoleLv (mRole.roleType, mRole.roleI, 1);
			}
		}

		ExitPanel ();
	}
}
