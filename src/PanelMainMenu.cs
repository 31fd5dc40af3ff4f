/*
 * Runs the main menu as a singleton panel. Awake registers self and sets the version markers, and
 * Start sets up payment and the channel buttons. Update waits for initAni.initAniOver before doing
 * the one-time login check. After that it handles, each frame, the repeating start animation and
 * the once-per-open gift box. The panel leaves the screen by shifting 1000 units on x rather than
 * being deactivated, and each open pushes a back action that exitPanel pops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//主菜单界面
public class PanelMainMenu : MonoBehaviour {
#region 变量
	const string panelName="PanelMainMenu";
	public static PanelMainMenu self;
	//开始动画
	public Transform startAniTF;
	//玩家ID或充值界面
	public Text ID;
	public Transform emailNumTF;
	public Text emailnum;

	//折扣界面
	public CDKeyPanel cdKeyPanel;

	//初始化动画
	public MainMenuInitAni initAni;

	public Transform btn360TF;
	//默认活动入口
	public Transform btnLottery;
	//4399入口
	public Transform btn4399;
	/// <summary>
	/// Set once the login check has run. Nothing here clears it, so the check runs once per
	/// instance.
	/// </summary>
	bool checkLogin;//登录
	//显示界面，动画播放完毕为true
	[System.NonSerialized]
	public bool canClick;

	Vector3 initPos;

	public Transform JiXanTF;
	public Transform XuanDouTF;

	/// <summary>
	/// True once a login or reward panel has shown, which suppresses the gift box; openPanel clears
	/// it.
	/// </summary>
	bool checkShowSpeicalGift;

#endregion

	/// <summary>
	/// Still true after exitPanel, which moves the panel away without deactivating it.
	/// </summary>
	public static bool bePanelActive(){
		if (self == null || !self.gameObject.activeSelf) {
			return false;
		}
		return true;
	}

	public static void OpenPanel(){
		if (self == null) {
			Transform panelTF=UiMgr.self.GetPanel(panelName);
			self=panelTF.GetComponent<PanelMainMenu>();
		}
		self.openPanel ();
	}
	
	void Awake(){
		initPos=new Vector3(transform.position.x,transform.position.y,transform.position.z);
		
		// Keeps the device screen from dimming.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

		self=this;

		// Only these three version types are handled; any other leaves both markers as set in the
		// scene.
		if(InitSet.self.versionType==VersionType.Nomal){
			JiXanTF.gameObject.SetActive(false);
			XuanDouTF.gameObject.SetActive(false);

		}
		else if(InitSet.self.versionType==VersionType.JiZhan){
			JiXanTF.gameObject.SetActive(true);
			XuanDouTF.gameObject.SetActive(false);
		}
		else if(InitSet.self.versionType==VersionType.XuanDou){
			JiXanTF.gameObject.SetActive(false);
			XuanDouTF.gameObject.SetActive(true);
		}
	}
	// Use this for initialization
	void Start () {
		//初始化支付
		if (Payment.self.GetIsHavaInternet ()) {
			Payment.self.InitOperator();
		}

		AldeniaManager.self.initPusePaymentData ();

		/*360的按钮*/
		if(InitSet.self.buildChannel == BuildChannnel.QH_360 && SanLiuLing.self && Data.self.beLogin360==false){
			btn360TF.gameObject.SetActive(true);
		}else{
			btn360TF.gameObject.SetActive(false);
		}
		//4399按钮
		if(InitSet.self.buildChannel==BuildChannnel.V_4399){
			if(AldeniaManager.self.is4399){
				btn4399.gameObject.SetActive(true);
			}else{
				btn4399.gameObject.SetActive(false);
			}
		}else{
			btn4399.gameObject.SetActive(false);
		}

		//日志
		StepLoggerManager.Instance.SendStep(4);
	}

	void OnEnable(){
		if (AldeniaManager.self.RandomControl || InitSet.self.popUpPayment) {
			btnLottery.gameObject.SetActive (true);
		} else {
			btnLottery.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if(initAni.initAniOver&&!checkLogin){
			checkLogin=true;
			if(Payment.self.GetIsHavaInternet()){
				if(PanelSevenLogin.showSevenLogin()){
					checkShowSpeicalGift=true;
				}
			}else{
				// When offline, the reward panel opens instead, and it calls
				// PanelSevenLogin.showSevenLogin itself when closed.
				PanelOnlineReward.OpenPanel();
				checkShowSpeicalGift=true;
			}
			showAdPage();

			//日志
			StepLoggerManager.Instance.SendStep(5);
		}
		if(initAni.initAniOver){
			showStartAni();
			if(!checkShowSpeicalGift){
				checkShowSpeicalGift=true;
				ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_LoginClose);
			}
		}
	}

	/**
	 *按钮功能
	 */
	public void BtnExit(){
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		LogPageManager.Instance.Flush();
		Payment.self.ExitGame();
	}
	public void openPanel(){
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}

		// Undoes the off-screen shift from exitPanel.
		transform.position=new Vector3(initPos.x,initPos.y,initPos.z);
		
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_logo);
		initMainMenu ();

		checkShowSpeicalGift=false;
	}
	public void exitPanel(){
		transform.position=new Vector3(initPos.x+1000,initPos.y,initPos.z);
		if (UiMgr.self.PanelAction.Count >= 1) {
			// Pops the back action pushed by initMainMenu; with an empty list nothing is removed.
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
	}
	//初始化界面显示情况
	public void initMainMenu(){
		// Every openPanel pushes one BtnExit entry, which exitPanel later removes.
		UiMgr.self.PanelAction.Add (()=>{BtnExit();});
		ID.text="玩家编号："+AldeniaManager.self.GetUserId();
		showEmailNum ();
		beShowStartAni = false;
	}
	public void showEmailNum(){
		int num = AldeniaManager.self.GetUnReadMailNum ();
		if (num > 0) {
			emailnum.text = num + "";
			emailNumTF.gameObject.SetActive(true);
		} else {
			emailNumTF.gameObject.SetActive(false);
		}
	}
	public void showAdPage(){
		//活动接口
		AldeniaManager.self.setActivityUI (0, (int)Data.self.saveDayPayRmbNum, (int)Data.self.saveAllPayRmbNum,
		                                   Data.self.savePassChapterI+1, Data.self.GetPlayerHasItems(true));
		AldeniaManager.self.getAcyivityUI ();
	}

	bool beShowStartAni;
	/// <summary>
	/// Called every frame once the intro ends, so the guard limits it to one showing at a time. It
	/// stays visible for 2 seconds, then waits 2 more seconds before beShowStartAni clears and it
	/// can show again, a 4-second cycle.
	/// </summary>
	void showStartAni(){
		if (beShowStartAni) {
			return;
		}
		beShowStartAni = true;
		startAniTF.gameObject.SetActive (true);
		StartCoroutine (showStartAniDelay());
	}
	IEnumerator showStartAniDelay(){
		yield return new WaitForSeconds (2.0f);
		startAniTF.gameObject.SetActive (false);
		StartCoroutine (canShowStartAni());
	}
	IEnumerator canShowStartAni(){
		yield return new WaitForSeconds (2.0f);
		beShowStartAni = false;
	}

	public void BtnStart(){
		PageLog page=new PageLog(PageEnum.Page_Btn,"开始",LogmentPathEnum.Path_SelectTank);
		Logment.self.setPageGoto(page);
		// Logging happens before the menu moves away, and the tank selection opens with all three
		// flags false.
		exitPanel ();
		PanelSelectTank.OpenPanel (false, false, false);
	}

	public void BtnOption(){
		PanelGameOption.OpenPanel ();
	}

	public void BtnLogin(){
		PanelSevenLogin.OpenPanel ();
	}

	public void BtnActivity(){
		AldeniaManager.self.setActivityUI (0, (int)Data.self.saveDayPayRmbNum, (int)Data.self.saveAllPayRmbNum,
		                                   Data.self.savePassChapterI+1, Data.self.GetPlayerHasItems(true));
		AldeniaManager.self.GetActivityPage ();

	}

	public void BtnService(){

		AldeniaManager.self.ShowKeFu ();
	}

	public void BtnCDKey(){
		cdKeyPanel.gameObject.SetActive(true);
	}

	public void BtnEmail(){
		AldeniaManager.self.setActivityUI (0, (int)Data.self.saveDayPayRmbNum, (int)Data.self.saveAllPayRmbNum,
		                                   Data.self.savePassChapterI+1, Data.self.GetPlayerHasItems(true));
		AldeniaManager.self.SetShowMail ();
	}
}
