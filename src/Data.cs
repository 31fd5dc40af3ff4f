/*
 * Keeps one persistent, scene-surviving store of the player's progress: role levels and hit
 * points, currencies, chapter stars, debris counts, purchase flags, layer masks and per-run battle
 * state. SetLoadData fills it from PlayerPrefs at Start, and SetSaveData writes it back after
 * almost every change. Purchase methods check the cost type and then take one of three routes: a
 * real-money SDK purchase, a coin or diamond deduction, or a tips panel for topping up. Each
 * successful route ends in UpRoleLv, which adjusts level and HP, refreshes any open panels and
 * saves. Other classes reach the one instance through the static self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Data : MonoBehaviour
{
	public static Data self;

	/// <summary>
	/// Highest passed chapter, stored with an offset: the unlock code sets it to chapter minus two,
	/// so unlocking chapter 5 stores 3. The load default of -1 therefore matches chapter 1.
	/// </summary>
	[NonSerializedAttribute]
	public int savePassChapterI;
	[NonSerializedAttribute]
	public int selectChapterI;
	/// <summary>
	/// Holds one entry per chapter and is allocated in Awake with ChapterMaxNum entries, so any
	/// code that touches it before Awake sees null.
	/// </summary>
	[NonSerializedAttribute]
	public int[] chapterStars;

	public Pool objectPool;
	public Pool uiPool;
	public Pool pathPool;
	public GameObject uiHurtNumObj;
	public GameObject uiCriticalHurtNumObj;
	public GameObject BiontHpObj;
	public GameObject PlayerDialogue;
	public GameObject FlyDialogObj;
	public GameObject FlyModelChangeAni;
	[CNName("坦克无敌护盾特效")]
	public GameObject PlayerShieldEffect;
	[CNName("飞机无敌护盾特效")]
	public GameObject PlaneShieldEffect;
	[CNName("无敌护盾持续时间")]
	public int playerShieldCardTime;
	[NonSerializedAttribute]
	public bool bePlayerShieldStartTime;
	public GameObject RepairAni;
	public GameObject ChangeRoleAni;

	public Transform[] UiRole_Tank;
	public Transform[] UiRole_Plane;


	/// <summary>
	/// Layer indices and single-bit masks are filled in Awake from layer names. Only the scene,
	/// enemy and player masks get values there.
	/// </summary>
	[NonSerializedAttribute]
	public int playerLayer;
	[NonSerializedAttribute]
	public int enemyLayer;
	[NonSerializedAttribute]
	public int sceneLayer;
	[NonSerializedAttribute]
	public LayerMask playerBullentLayerMask;
	[NonSerializedAttribute]
	public LayerMask enemyLayerMask;
	[NonSerializedAttribute]
	public LayerMask sceneLayerMask;
	[NonSerializedAttribute]
	public LayerMask playerLayerMask;
	[NonSerializedAttribute]
	public LayerMask triggerLayerMask;


	public PlayerProperty[] PlayerPropertys;
	public PlayerProperty[] FollowCPropertys;

    /// <summary>
    /// Currencies use obscured ints. They convert to plain int implicitly when passed to
    /// PlayerPrefs and when compared.
    /// </summary>
    [NonSerializedAttribute]
    public ObscuredInt saveCoin;
    [NonSerializedAttribute]
    public ObscuredInt saveDiamond;
    [NonSerializedAttribute]
	public bool isGameWin; //胜利
	[NonSerializedAttribute]
	public bool isGameOver;//失败
	[NonSerializedAttribute]
	public int curPlayerI;
	[NonSerializedAttribute]
	public bool beUseCardAddCoin;
	[NonSerializedAttribute]
	public bool beUseCardShield;
	[NonSerializedAttribute]
	public bool beUseCardAddTime;
	[NonSerializedAttribute]
	public int curFollowTI;
	[NonSerializedAttribute]
	public int ChapterMaxNum = 25;
	[NonSerializedAttribute]
	public ObscuredBool[] saveIsSkills = new ObscuredBool[3];
	[NonSerializedAttribute]
	public int curFollowCI;
	[NonSerializedAttribute]
	public int curEnemyLevelI;
	[NonSerializedAttribute]
	public int curReviveNum;
	[NonSerializedAttribute]
	public int curKillEnemyNum;
	[NonSerializedAttribute]
	public ChapterType curChapterType;
	public float curAttakEnemyNum = 0;
	public float curAttackBossNum = 0;
	public MonsterSnowBall curSnowBall;
	public bool isAttackMode = false;
	[NonSerializedAttribute]
	public float passGameUseTime;
	[NonSerializedAttribute]
	public ObscuredBool saveVip1;//金vip
	[NonSerializedAttribute]
	public ObscuredBool saveVip2;//钻石vip
	[NonSerializedAttribute]
	public ObscuredBool saveVip3;//至尊vip
	/// <summary>
	/// These static sizes are initialized before any instance field, so the save-slot and debris
	/// arrays below always get 7 tank slots and 6 plane slots.
	/// </summary>
	public static int MaxPlayer = 7;
	public static int MaxFollowC = 6;
	/// <summary>
	/// Array creation leaves every element null; Awake fills each slot before SetLoadData reads
	/// them.
	/// </summary>
	[NonSerializedAttribute]
	public SavePlayer[] _savePlayers = new SavePlayer[MaxPlayer];
	[NonSerializedAttribute]
	public SavePlayer[] _saveFollowC = new SavePlayer[MaxFollowC];
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftQGLW;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftXYW_2;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftXZY_12;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftXLW_12;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftWDX_30;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftCJX_30;
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGiftYSQ_20;//攒金球礼包
	[NonSerializedAttribute]
	public ObscuredBool saveBuyGift_001;//开启关卡首次出30金币、15钻石
	[NonSerializedAttribute]
	public bool beShowGiftYSQBtn;//显示攒金球礼包按钮
	[NonSerializedAttribute]
	public ObscuredBool beGiftYSQPayment;
	[NonSerializedAttribute]
	public int saveGiftYSQPassChapter;
	[NonSerializedAttribute]
	public int saveGetGiftYSQFree;
	[NonSerializedAttribute]
	public bool beChangeRole1;//金机甲
	[NonSerializedAttribute]
	public bool beChangeRole2;//无敌熊
	[NonSerializedAttribute]
	public int saveLastPayDayOfYear;
	[NonSerializedAttribute]
	public ObscuredInt saveDayPayRmbNum;
	[NonSerializedAttribute]
    public ObscuredInt saveAllPayRmbNum;
    public List<Biont> curGroundEnemyBionts = new List<Biont>();
	public List<Biont> curSkyEnemyBionts = new List<Biont>();
    /// <summary>
    /// Indexed by role slot, parallel to _savePlayers and _saveFollowC.
    /// </summary>
    [NonSerializedAttribute]
	public int[] tankDebris = new int[MaxPlayer];
	[NonSerializedAttribute]
	public int[] planeDebris = new int[MaxFollowC];

	//无法碰撞敌人的次序
	bool enemyisskilled = false;

	[NonSerializedAttribute]
	public bool beBtnDisable = false;
	[NonSerializedAttribute]
	public bool beLogin360 = false;

	[NonSerializedAttribute]
	public bool beFlyModel = false;

	public bool endlessMode;
	public bool beGameRunning;//游戏中
	[NonSerializedAttribute]
	public int EnterEndLessModelNum;
	[NonSerializedAttribute]
	public bool beEndLessBoss;
	[NonSerializedAttribute]
	public int EndLessBossWave;
	[NonSerializedAttribute]
	public bool BeBossComeCamera;
	[NonSerializedAttribute]
	public Monster5 curAttackFox;
	[NonSerializedAttribute]
	public int endLessAttackEnemy;
	/// <summary>
	/// -1 means no earlier follow role was recorded. creatnewplane stores the previous follow index
	/// in tryLastFollowCI before it swaps planes.
	/// </summary>
	[NonSerializedAttribute]
	public int tryLastPlayerI = -1;
	[NonSerializedAttribute]
	public int tryLastFollowCI = -1;

	/// <summary>
	/// Maps an enemy wave number to the first flag enemy registered for that wave.
	/// </summary>
	private Dictionary<int,Enemy> d_FlagMonster = new Dictionary<int,Enemy>();
	[NonSerializedAttribute]
	public int[] endLessRewardItemData = new int[4]; //0 无尽模式击杀数  //1 送金币  //2 送钻石  3 送小红花
	/// <summary>
	/// Click gate used by beCanClick; false while the half-second cooldown runs.
	/// </summary>
	bool CanClick = true;

	[TooltipAttribute("对象出屏销毁范围（x:距离屏幕上边，y:距离屏幕底部，z:距离屏幕左侧，w:距离屏幕右侧）")]
	public Vector4 ObjOutCameraRectV4 = new Vector4(30f, -30f, -10f, 30f);

	/// <summary>
	/// Sets the static instance and keeps this object alive across scene loads. The slot arrays and
	/// layer masks must be built here, because Start's load step writes into existing SavePlayer
	/// objects and depends on the arrays being sized.
	/// </summary>
	void Awake()
	{
		self = this;
		chapterStars = new int[ChapterMaxNum];

		DontDestroyOnLoad(gameObject);

		for(int i=0;i<_savePlayers.Length;i++){
			_savePlayers [i] = new SavePlayer ();
		}

		for(int i=0;i<_saveFollowC.Length;i++){
			_saveFollowC [i] = new SavePlayer ();
		}
		
		//获取layer
		playerLayer = LayerMask.NameToLayer("Player");
		enemyLayer =LayerMask.NameToLayer("Enemy");
		sceneLayer =LayerMask.NameToLayer("Scene");

		// Each mask is one bit at the layer's index; a layer at index 9 gives a mask of 512.
		sceneLayerMask = (1 << sceneLayer);
		enemyLayerMask = (1 << enemyLayer);
		playerLayerMask = (1 << playerLayer);
	}

	/// <summary>
	/// Runs after every Awake. Clearing PlayerPrefs first when InitSet asks for it makes the load
	/// below fall back to all its defaults.
	/// </summary>
	void Start(){
		if(InitSet.self.beClearAllData)
			PlayerPrefs.DeleteAll ();
		SetLoadData ();
	}

	//记录玩家的信息
	public void SetSaveData(){
		// Keys are built from the slot index, for example "Player3Level" and "Player3Hp". Only
		// tank slots also store beTry. SetLoadData must read back the same key strings.
		for(int i=0;i<_savePlayers.Length;i++){
			PlayerPrefs.SetInt ("Player"+i.ToString()+"Level",_savePlayers [i].level);
            PlayerPrefs.SetInt("Player" + i.ToString() + "Hp", _savePlayers[i].Hp);
            PlayerPrefs.SetInt("Player" + i.ToString() + "MaxHp", _savePlayers[i].MaxHp);
            PlayerPrefs.SetInt ("Player"+i.ToString()+"beTry",(int)_savePlayers [i].beTry);
		}
		for(int i=0;i<_saveFollowC.Length;i++){
			PlayerPrefs.SetInt ("FollowC"+i.ToString()+"Level", _saveFollowC [i].level);
            PlayerPrefs.SetInt("FollowC" + i.ToString() + "Hp", _saveFollowC[i].Hp);
            PlayerPrefs.SetInt("FollowC" + i.ToString() + "MaxHp", _saveFollowC[i].MaxHp);

        }
		//关卡
		for(int i=0;i<chapterStars.Length;i++){
			// Loop bounds come from the arrays, so the number of stored chapters, tank debris and
			// plane debris follows their lengths.
			PlayerPrefs.SetInt ("chapter"+i.ToString()+"Stars",chapterStars[i]);
		}
		//碎片
		for(int i=0;i<tankDebris.Length;i++){
			PlayerPrefs.SetInt ("tankDebris"+i.ToString(),tankDebris[i]);
		}
		for(int i=0;i<planeDebris.Length;i++){
			PlayerPrefs.SetInt ("planeDebris"+i.ToString(),planeDebris[i]);
		}
		PlayerPrefs.SetInt ("Coin",saveCoin);
		PlayerPrefs.SetInt ("Diamond",saveDiamond);
		//游戏的进度
		PlayerPrefs.SetInt("savePassChapterI",savePassChapterI);
		PlayerPrefs.SetInt("selectChapterI",selectChapterI);
		PlayerPrefs.SetInt("curPlayerI",curPlayerI);
		PlayerPrefs.SetInt("curFollowCI",curFollowCI);
		// Booleans are stored as 1 or 0, since PlayerPrefs has no bool type.
		PlayerPrefs.SetInt("saveVip1",saveVip1?1:0);
		PlayerPrefs.SetInt("saveVip2",saveVip2?1:0);
		PlayerPrefs.SetInt("saveVip3",saveVip3?1:0);
		PlayerPrefs.SetInt("saveBuyGiftQGLW",saveBuyGiftQGLW?1:0);
		PlayerPrefs.SetInt("saveBuyGiftXYW_2",saveBuyGiftXYW_2?1:0);
		PlayerPrefs.SetInt("saveBuyGiftXZY_12",saveBuyGiftXZY_12?1:0);
		PlayerPrefs.SetInt("saveBuyGiftXLW_12",saveBuyGiftXLW_12?1:0);
		PlayerPrefs.SetInt("saveBuyGiftWDX_30",saveBuyGiftWDX_30?1:0);
		PlayerPrefs.SetInt("saveBuyGiftCJX_30",saveBuyGiftCJX_30?1:0);
		PlayerPrefs.SetInt("saveBuyGiftYSQ_20",saveBuyGiftYSQ_20?1:0);
		PlayerPrefs.SetInt("saveBuyGift_001",saveBuyGift_001?1:0);
		// Several panel and manager classes save their own data from here, so a single SetSaveData
		// call persists them as well.
		PanelSevenLogin.saveSevenLoginData();
		PlayerPrefs.SetInt("saveLastPayDayOfYear",saveLastPayDayOfYear);
		PlayerPrefs.SetInt("DayPayRmbNum",saveDayPayRmbNum);
		PlayerPrefs.SetInt("AllPayRmbNum",saveAllPayRmbNum);

		PlayerPrefs.SetInt("beGiftYSQPayment",beGiftYSQPayment?1:0);
		PlayerPrefs.SetInt("saveGiftYSQPassChapter",saveGiftYSQPassChapter);
		PlayerPrefs.SetInt("saveGetGiftYSQFree",saveGetGiftYSQFree);

		TeachMgr.SaveTeachItemTimes ();
		PlayerPrefs.SetInt("beLogin360",beLogin360?1:0);

		StoryDialogMgr.SaveDialogFlag ();
		PanelBuyMonth.SetSaveData ();
	}
	//设置玩家的初始数据
	public void SetLoadData(){
		// Fields are read in order: level first, then Hp, then MaxHp, because each default is
		// built from the value read just before it. Only slot 0 gets non-zero defaults, so a fresh
		// save starts with one unlocked role.
		for(int i=0;i<_savePlayers.Length;i++){
			_savePlayers [i].level = PlayerPrefs.GetInt ("Player"+i.ToString()+"Level",i ==0?1:0);
            // The conditional operator evaluates only the branch it picks, so PlayerPropertys[i]
            // is read only for i == 0. Example: BaseHp 100, HpAddWithLevel 20 and the default
            // level 1 give Hp 120.
            _savePlayers[i].Hp = PlayerPrefs.GetInt("Player" + i.ToString() + "Hp", i == 0 ? (int)PlayerPropertys[i].BaseHp + (int)PlayerPropertys[i].HpAddWithLevel * (int)_savePlayers[i].level : 0);
            // A fresh slot 0 starts at full health: MaxHp defaults to the Hp just loaded.
            _savePlayers[i].MaxHp = PlayerPrefs.GetInt("Player" + i.ToString() + "MaxHp", i == 0 ? (int)_savePlayers[i].Hp : 0);
            _savePlayers[i].beTry = PlayerPrefs.GetInt("Player"+i.ToString()+"beTry",0);
		}
		for(int i=0;i<_saveFollowC.Length;i++){
			_saveFollowC [i].level = PlayerPrefs.GetInt ("FollowC"+i.ToString()+"Level",i ==0?1:0);
			_saveFollowC [i].Hp = PlayerPrefs.GetInt ("FollowC"+i.ToString()+"Hp",i ==0?(int)FollowCPropertys[i].BaseHp+(int)FollowCPropertys[i].HpAddWithLevel*(int)_saveFollowC[i].level:0);
            _saveFollowC [i].MaxHp = PlayerPrefs.GetInt("FollowC" + i.ToString() + "MaxHp", i == 0 ? (int)_saveFollowC[i].Hp: 0);
		}
		
		//关卡
		for(int i=0;i<chapterStars.Length;i++){
			// Missing keys read as 0, so chapters without a saved value have zero stars and debris
			// starts empty.
			chapterStars[i] = PlayerPrefs.GetInt ("chapter"+i.ToString()+"Stars",0);
		}
		for(int i=0;i<tankDebris.Length;i++){
			tankDebris[i] = PlayerPrefs.GetInt ("tankDebris"+i.ToString(),0);
		}
		for(int i=0;i<planeDebris.Length;i++){
			planeDebris[i] = PlayerPrefs.GetInt ("planeDebris"+i.ToString(),0);
		}
		saveCoin = PlayerPrefs.GetInt ("Coin",0);
		saveDiamond = PlayerPrefs.GetInt ("Diamond",0);

		//游戏的进度
		savePassChapterI = PlayerPrefs.GetInt("savePassChapterI",-1);
		selectChapterI = PlayerPrefs.GetInt("selectChapterI",0);
		curPlayerI = PlayerPrefs.GetInt("curPlayerI",0);
		curFollowCI = PlayerPrefs.GetInt("curFollowCI",0);
		// Any stored non-zero value counts as true.
		saveVip1 = PlayerPrefs.GetInt("saveVip1",0)==0?false:true;
		saveVip2 = PlayerPrefs.GetInt("saveVip2",0)==0?false:true;
		saveVip3 = PlayerPrefs.GetInt("saveVip3",0)==0?false:true;
		saveBuyGiftQGLW = PlayerPrefs.GetInt("saveBuyGiftQGLW",0)==0?false:true;
		saveBuyGiftXYW_2 = PlayerPrefs.GetInt("saveBuyGiftXYW_2",0)==0?false:true;
		saveBuyGiftXZY_12 = PlayerPrefs.GetInt("saveBuyGiftXZY_12",0)==0?false:true;
		saveBuyGiftXLW_12 = PlayerPrefs.GetInt("saveBuyGiftXLW_12",0)==0?false:true;
		saveBuyGiftWDX_30 = PlayerPrefs.GetInt("saveBuyGiftWDX_30",0)==0?false:true;
		saveBuyGiftCJX_30 = PlayerPrefs.GetInt("saveBuyGiftCJX_30",0)==0?false:true;
		saveBuyGiftYSQ_20 = PlayerPrefs.GetInt("saveBuyGiftYSQ_20",0)==0?false:true;
		saveBuyGift_001 = PlayerPrefs.GetInt("saveBuyGift_001",0)==0?false:true;
		// Also loads a static flag that lives on PanelGiftSpecialGold.
		PanelGiftSpecialGold.saveGiftSpecialGold = PlayerPrefs.GetInt("saveGiftSpecialGold",0)==0?false:true;
		PanelSevenLogin.getSevelLoginData();
		PanelOnlineReward.getOnlineRewardData ();
		// These reads pass no default, so a missing key returns PlayerPrefs' own 0.
		saveDayPayRmbNum = PlayerPrefs.GetInt("DayPayRmbNum");
		saveAllPayRmbNum = PlayerPrefs.GetInt("AllPayRmbNum");
		saveLastPayDayOfYear = PlayerPrefs.GetInt("saveLastPayDayOfYear");

		// This flag counts as true only when the stored value is exactly 1, unlike the flags
		// above, which accept any non-zero value.
		beGiftYSQPayment = PlayerPrefs.GetInt("beGiftYSQPayment")==1?true:false;
		saveGiftYSQPassChapter = PlayerPrefs.GetInt("saveGiftYSQPassChapter");
		saveGetGiftYSQFree = PlayerPrefs.GetInt("saveGetGiftYSQFree");

		TeachMgr.GetTeachItemTimes ();
		beLogin360 = PlayerPrefs.GetInt("beLogin360")==1?true:false;

		StoryDialogMgr.GetDialogFlag ();
		PanelBuyMonth.SetReadData ();
	}
	//播放游戏音效
	public void SetPlayEffectAC(AudioClip audioClip){
		SoundEffectMgr.self.SetPlayEffectAC (audioClip);
	}
	public void SetPlayEffectAC(AudioClip audioClip,float volume){
		SoundEffectMgr.self.SetPlayEffectAC (audioClip,volume);
	}
	public void SetPlaySpeakAC(AudioClip audioClip){
		SoundEffectMgr.self.SetPlaySpeakAC (audioClip);
	}
	public void SetPlayBgAC(AudioClip audioClip){
		SoundEffectMgr.self.SetPlayBgAC (audioClip);
	}
	public void SetPlayBgAC(bool isPlay){
		SoundEffectMgr.self.SetPlayBgAC (isPlay);
	}
	
	//设置消耗
	public bool SetUseCoin(int num){
		// Deducts only when the balance covers the cost and reports whether it did. With 50 coins,
		// a cost of 30 leaves 20 and returns true, while a cost of 60 returns false and leaves the
		// balance unchanged. Nothing is saved here.
		if(saveCoin >= num){
			saveCoin -= num;
			return true;
		}
		return false;
	}
	public bool SetUseDiamond(int num){
		if(saveDiamond >= num){
			saveDiamond -= num;
			return true;
		}
		return false;
	}

	/*得到一个物品后就修改这个物品的数据*/
	public void upateGameSaveData(Constant.T_IitemType type,int num)
	{
		// Adds num to the matching store, and callers pass a negative num to spend. Coins and
		// diamonds are floored at zero. The debris cases write to fixed slots 2 and 3. A type with
		// no case changes nothing but still saves and refreshes the panels.
		switch(type)
		{
		case Constant.T_IitemType.Diamonds:
			self.saveDiamond += num;
			// The floor means overspending sets the balance to 0 rather than below it: 10 diamonds
			// plus -25 gives 0.
			if(self.saveDiamond <= 0)
				self.saveDiamond = 0;
			break;
		case Constant.T_IitemType.Coins:
			self.saveCoin += num;
			if(self.saveCoin <= 0)
				self.saveCoin = 0;
			break;
		case Constant.T_IitemType.Debris_Role2_3_ZCJ:
			self.planeDebris[2]+=num;
			break;
		case Constant.T_IitemType.Debris_Role1_3_TTC:
			self.tankDebris[2]+=num;
			break;

		case Constant.T_IitemType.Debris_Role2_4_WLJ:
			self.planeDebris[3]+=num;
			break;
		case Constant.T_IitemType.Debris_Role1_4_ZDC:
			self.tankDebris[3]+=num;
			break;
		case Constant.T_IitemType.小红花:
			ItemManager.GetInstance.AddItem(LogmentItemEnum.Item_Prop_Flower, num);
			break;
		}
		// Every change is written at once, and the tank and plane selection panels redraw their
		// buttons if they are open.
		self.SetSaveData();
		if(PanelSelectPlane.bePanelActive()){
			PanelSelectPlane.self.planeBtnContrl.showBtn(false);
		}
		if(PanelSelectTank.bePanelActive()){
			PanelSelectTank.self.tanksBtnContrl.showBtn(false);
		}
	}
	/// <summary>
	/// Does the same as the overload above, keyed by LogmentItemEnum, and maps to the same fields
	/// and debris slots.
	/// </summary>
	public void upateGameSaveData(LogmentItemEnum type,int num)
	{
		switch(type)
		{
		case LogmentItemEnum.Item_Diamond:
			self.saveDiamond += num;
			if(self.saveDiamond <= 0)
				self.saveDiamond = 0;
			break;
		case LogmentItemEnum.Item_Coins:
			self.saveCoin += num;
			if(self.saveCoin <= 0)
				self.saveCoin = 0;
			break;
		case LogmentItemEnum.Item_SP_RoleP_3:
			self.planeDebris[2]+=num;
			break;
		case LogmentItemEnum.Item_SP_RoleT_3:
			self.tankDebris[2]+=num;
			break;
		case LogmentItemEnum.Item_SP_RoleP_4:
			self.planeDebris[3]+=num;
			break;
		case LogmentItemEnum.Item_SP_RoleT_4:
			self.tankDebris[3]+=num;
			break;
		case LogmentItemEnum.Item_Prop_Flower:
			ItemManager.GetInstance.AddItem(LogmentItemEnum.Item_Prop_Flower, num);
			break;
		}
		self.SetSaveData();
		if(PanelSelectPlane.bePanelActive()){
			PanelSelectPlane.self.planeBtnContrl.showBtn(false);
		}
		if(PanelSelectTank.bePanelActive()){
			PanelSelectTank.self.tanksBtnContrl.showBtn(false);
		}
	}

	/*金币 钻石是否足够*/
	public bool costMenoyEnough(Constant.T_IitemType type,int costnums)
	{
		// Any type without a case counts as affordable. RMB costs always report false, so callers
		// handle them separately before calling this.
		switch(type)
		{
		case Constant.T_IitemType.Coins:
		{
			if(self.saveCoin < costnums)
				return false;
			break;
		}
		case Constant.T_IitemType.Diamonds:
		{
			if(self.saveDiamond < costnums)
				return false;
			break;
		}
		case Constant.T_IitemType.RMB:{
			return false;
		}
		}
		return true;
	}

	/*购买、解锁新角色*/
	public void unLockGameRoleBuy(RoleType roleType,int roleI, System.Action successAction,System.Action failAction)
	{
		// Role type 0 reads the tank cost table; any other value reads the plane table at the same
		// index.
		RoleCost roleCost =  (int)roleType == 0 ? RoleCostData.self.buyTankCost [roleI] : RoleCostData.self.buyPlaneCost [roleI];;

		Constant.T_IitemType costType = roleCost.buyRoleCost.costType;
		int costnums = roleCost.buyRoleCost.costNum;

		// Real-money path. The role is upgraded only inside the purchase callback, so nothing
		// changes if the purchase never completes.
		if(costType == Constant.T_IitemType.RMB)
		{
			int sdkID = roleCost.buyRoleCost.SdkId;
			// When either flag is set and the try-use panel is not already open, the panel is
			// shown instead of buying. successAction then runs only from that panel's callback,
			// and no level is granted here.
			if(AldeniaManager.self.beGetBWC || InitSet.self.beTestGiftInShop){
				if(!PanelTryUseRole.bePanelActive()){
					PanelTryUseRole.OpenPanel (roleType,roleI,true,false, () => {
						if(successAction != null)
							successAction();
					});
					return;
				}
			}
			// Payment.SetBuy receives the SDK id from the cost table; the callback unlocks the
			// role with one level and records a charge.
			Payment.self.SetBuy (sdkID, () => {
				UpRoleLv(roleType, roleI, 1);
				if(successAction != null)
					successAction();

				ChargeLog chargelog = new ChargeLog(sdkID,1);               //付费成功则直接提升对应角色的等级
				Logment.self.setCharge(chargelog);
			});
			return;
		}

		// Currency path: spends through upateGameSaveData, unlocks the role with one level, then
		// logs the spend as coins or diamonds.
		if(costMenoyEnough(costType, costnums))
		{
			self.upateGameSaveData(costType, -costnums);
			UpRoleLv(roleType, roleI, 1);
			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Buy);
			ConsumeLog consumelog = new ConsumeLog(roleenumtype, costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, costnums, ItemTypeEnum.Item_Buy, 1);
			Logment.self.setConsumeLog(consumelog);
			if(successAction != null)
				successAction();
		}
		else{

			// When the player cannot afford the cost, one of a few fixed SDK ids is chosen by cost
			// type: diamonds always map to one id, and coins to one of two depending on
			// AldeniaManager's ShowBigGold flag.
			int sdkId = 1;
			if(costType == Constant.T_IitemType.Diamonds)
				sdkId = 13;
			else if(costType == Constant.T_IitemType.Coins)
				sdkId = AldeniaManager.self.ShowBigGold?18:11;
			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Buy);

			// The tips panel's confirm callback buys that payment item, then deducts the role cost
			// through upateGameSaveData, which floors the balance at zero, and unlocks the role.
			PanelRMBTips.OpenPanel (sdkId, roleenumtype, () => {
				PaymentData.self.BuyPaymentItem(sdkId);
					upateGameSaveData(costType, -costnums);
					UpRoleLv(roleType, roleI, 1);
					LogmentItemEnum roleenumtype2 = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Buy);
					ConsumeLog consumelog = new ConsumeLog(roleenumtype2, costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, costnums, ItemTypeEnum.Item_Buy, 1);
					Logment.self.setConsumeLog(consumelog);
					if(successAction != null)
						successAction();
			},() => {});
		}

	}

	/*角色的等级*/
	public void upLVGameRoleBuy(RoleType roleType,int roleI,bool beFree,System.Action successAction,System.Action failAction)
	{
		// The upgrade price is looked up by the role's current level, so a level-3 role pays
		// upLVCost[3], and the table needs an entry for every level a role can reach.
		int level = (int)roleType == 0 ? _savePlayers[roleI].level:_saveFollowC[roleI].level;
		Constant.T_IitemType costType = RoleCostData.self.upLVCost [level].costType;
		int costnums = RoleCostData.self.upLVCost[level].costNum;
		if(costType == Constant.T_IitemType.RMB)
		{
			int sdkID = RoleCostData.self.upLVCost [level].SdkId;
			Payment.self.SetBuy (sdkID, () => {
				UpRoleLv(roleType, roleI, 1);
				if(successAction != null)
					successAction();

				// The charge log reads the level inside the callback after UpRoleLv has run, so it
				// records the new level.
				ChargeLog chargelog = new ChargeLog(sdkID,(int)((int)roleType == 0 ? _savePlayers[roleI].level:_saveFollowC[roleI].level));              //付费成功则直接提升对应角色的等级
				Logment.self.setCharge(chargelog);
			});
			return;
		}
		// beFree skips both the affordability check and the deduction, but the consume log below
		// is still written with the table cost.
		if(costMenoyEnough(costType, costnums) || beFree)
		{
			if(!beFree)
				self.upateGameSaveData(costType, -costnums);
			UpRoleLv(roleType, roleI, 1);
			if(successAction != null)
				successAction();
			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.UpLv);
			ConsumeLog consumelog = new ConsumeLog(roleenumtype, costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, costnums, ItemTypeEnum.Item_UpRole, (int)((int)roleType == 0 ? _savePlayers[roleI].level:_saveFollowC[roleI].level));
			Logment.self.setConsumeLog(consumelog);
		}
		else
		{
			// When the player cannot afford it, the tips panel's confirm callback only buys the
			// payment item; it does not upgrade the role.
			int sdkId = 1;
			if(costType == Constant.T_IitemType.Diamonds)
				sdkId = 13;
			else if(costType == Constant.T_IitemType.Coins)
				sdkId = AldeniaManager.self.ShowBigGold?18:11;
			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.UpLv);

			PanelRMBTips.OpenPanel (sdkId, roleenumtype, () => {
				PaymentData.self.BuyPaymentItem(sdkId);
			},() => {});
		}
	}

	/*一键升到最高级*/
	public void maxLVGameRoleBuy(RoleType roleType,int roleI,System.Action successAction,System.Action failAction)
	{
		// One fixed cost raises a role straight to the cap. UpRoleLv adds MaxLevel and then
		// clamps, so the role ends at MaxLevel whatever level it had.
		Constant.T_IitemType costType = RoleCostData.self.maxLevelCost.costType;
		int costnums = RoleCostData.self.maxLevelCost.costNum;

		if(costType == Constant.T_IitemType.RMB)
		{
			int sdkID = RoleCostData.self.maxLevelCost.SdkId;
			// When the flag is set and the special gift panel is closed, that panel (opened with
			// option 10) replaces the direct SDK purchase, and its callback grants the max level.
			if(AldeniaManager.self.beGetBWC && !PanelGiftNoNormal.bePanelActive()){
				PanelGiftNoNormal.OpenPanel (10, roleType, roleI, () => {
					UpRoleLv(roleType, roleI, RoleCostData.self.MaxLevel);
					if(successAction != null)
						successAction();
					LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.MaxLv);
					ChargeLog chargelog = new ChargeLog(sdkID,1,roleenumtype);
					Logment.self.setCharge(chargelog);
				});
				return;
			}
			Payment.self.SetBuy (sdkID, () => {
				UpRoleLv(roleType, roleI, RoleCostData.self.MaxLevel);
				if(successAction != null)
					successAction();

				LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.MaxLv);
				ChargeLog chargelog = new ChargeLog(sdkID,1,roleenumtype);              //付费成功则直接提升对应角色的等级
				Logment.self.setCharge(chargelog);
			});
			return;
		}

		if(costMenoyEnough(costType, costnums))
		{
			self.upateGameSaveData(costType, -costnums);
			UpRoleLv(roleType, roleI, RoleCostData.self.MaxLevel);
			if(successAction != null)
				successAction();
			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.MaxLv);
			ConsumeLog consumelog = new ConsumeLog(roleenumtype, costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, costnums, ItemTypeEnum.Item_UpRole, RoleCostData.self.MaxLevel);
			Logment.self.setConsumeLog(consumelog);
		}
		else
		{
			int sdkId = 1;
			if(costType == Constant.T_IitemType.Diamonds)
				sdkId = 13;
			else if(costType == Constant.T_IitemType.Coins)
				sdkId = AldeniaManager.self.ShowBigGold?18:11;

			LogmentItemEnum roleenumtype = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.UpLv);
			PanelRMBTips.OpenPanel (sdkId, roleenumtype, () => {
				PaymentData.self.BuyPaymentItem(sdkId);
			},() => {});
		}
	}

	/*增加角色的等级*/
	public void UpRoleLv(RoleType roleType,int roleI,int lv)
	{
		// Role type 0 selects the tank slot and property entry, and any other value selects the
		// plane ones. MaxHp is always recomputed from the properties, never accumulated.
		SavePlayer saveplayer = (int)roleType == 0 ? _savePlayers[roleI]:_saveFollowC[roleI];
		PlayerProperty propertys = (int)roleType == 0 ? PlayerPropertys[roleI] : FollowCPropertys[roleI];
		int oldmaxhp = saveplayer.MaxHp;
		// The level is clamped to RoleCostData's MaxLevel, so a large lv, such as the max-level
		// purchase, lands exactly on the cap.
		saveplayer.level += lv;
		if(saveplayer.level > RoleCostData.self.MaxLevel)
			saveplayer.level = RoleCostData.self.MaxLevel;
		// Example: BaseHp 100 and HpAddWithLevel 20 give MaxHp 160 at level 3.
		saveplayer.MaxHp = propertys.BaseHp + propertys.HpAddWithLevel * saveplayer.level;
		// At level 1 the role has just been unlocked, so it starts at full health. Higher levels
		// keep current damage and add only the MaxHp gain: going from 140 to 160 with Hp 90 leaves
		// Hp 110. Only upgrades play the level-up animation.
		if(saveplayer.level == 1)
			saveplayer.Hp = saveplayer.MaxHp;
		else{
			saveplayer.Hp += (saveplayer.MaxHp - oldmaxhp);
			UiMgr.self.panelShowTips.ShowRoleUpLvAni();
		}
		// Refreshes whichever of these panels are open so they show the new level, then saves.
		if(PanelSelectTank.bePanelActive()){
			PanelSelectTank.self.tanksBtnContrl.showBtn(false);
		}
		if(PanelTankUpdate.bePanelActive()){
			PanelTankUpdate.self.tanksBtnCntrl.showBtn(true);
		}
		if(PanelSelectPlane.bePanelActive()){
			PanelSelectPlane.self.planeBtnContrl.showBtn(false);
		}
		if(PanelPlaneUpdate.bePanelActive()){
			PanelPlaneUpdate.self.planeBtnContrl.showBtn(true);
		}
		if(PanelUpdate.bePanelActive())	{
			PanelUpdate.self.showDetials();
		}

		if(PanelGameSuccess.bePanelActive())
		{
			PanelGameSuccess.self.settleBtnContrl.updateBtn();
		}
		if(PanelGameFail.bePanelActive())
		{
			PanelGameFail.self.settleBtnContrl.updateBtn();
		}
		if(PanelGameShop.bePanelActive())
		{
			PanelGameShop.self.ShowGiftScrollView();
		}
		self.SetSaveData();
	}

	/*角色血量的状态进行更新*/
	public void UpdateGamePlayRoleHp()
	{
		// Copies live hit points back into the save only when the saved Hp is non-zero, the role
		// is unlocked and the live object's id matches the selected slot. A saved Hp of 0 is
		// therefore never overwritten here. Negative live HP is stored as 0.
		if( self._savePlayers[self.curPlayerI].Hp != 0 && self._savePlayers[self.curPlayerI].level > 0 && curPlayerI == Player.self.id)
		{
			self._savePlayers[self.curPlayerI].Hp = Player.self.curHp;
			if(self._savePlayers[self.curPlayerI].Hp < 0)
				self._savePlayers[self.curPlayerI].Hp = 0;
		}

		// The same rule applies to the follow role, using FollowC.self.
		if(self._saveFollowC[self.curFollowCI].Hp != 0 && self._saveFollowC[self.curFollowCI].level > 0 && curFollowCI == FollowC.self.id )
		{
			self._saveFollowC[self.curFollowCI].Hp = FollowC.self.curHp;
			if(self._saveFollowC[self.curFollowCI].Hp < 0)
				self._saveFollowC[self.curFollowCI].Hp = 0;
		}
		self.SetSaveData();
	}


	/*设置每操作延时时间*/
	public bool beCanClick()
	{
		// Debounces input. The first call returns true and closes the gate for half a second, and
		// calls during that window return false. Only callers that check the result are throttled.
		if(CanClick == false)
			return false;
		CanClick = false;
		StartCoroutine(delayClick());
		return true;
		
	}
	/// <summary>
	/// Reopens the gate once the wait ends. The wait is started on self, so it runs on that
	/// object's coroutine host.
	/// </summary>
	IEnumerator delayClick()
	{
		CanClick = false;
		yield return StartCoroutine(self.ClickDelayTime (0.5f));
		CanClick = true;
	}
	/// <summary>
	/// Uses unscaled real time, so the cooldown still ends when Time.timeScale is 0.
	/// </summary>
	IEnumerator ClickDelayTime(float delaytime)
	{
		float starttime = Time.realtimeSinceStartup;
		while(true)
		{
			if(Time.realtimeSinceStartup >= starttime + delaytime)
				break;
			yield return null;
		}
	}

	/// <summary>
	/// Waits delaytime seconds. timeScale is checked only once, at the start: a paused game polls
	/// real time each frame, and otherwise WaitForSeconds runs on scaled game time.
	/// </summary>
	public IEnumerator GameDelayTime(float delaytime)
	{
		if(Time.timeScale == 0)
		{
			float starttime = Time.realtimeSinceStartup;
			while(true)
			{
				if(Time.realtimeSinceStartup >= starttime + delaytime)
					break;
				yield return null;
			}
		}
		else
			yield return new WaitForSeconds(delaytime);
	}
	/// <summary>
	/// Plain setter and getter for the enemyisskilled flag; nothing else in this class reads it.
	/// </summary>
	public void setenemyskilled(bool isskilled)
	{
		enemyisskilled = isskilled;
	}
	public bool getenemyisskilled()
	{
		return enemyisskilled;
	}

	/*创造新的角色飞机*/
	public void creatnewplane(int id)
	{
		// Swaps the current follow plane for the prefab at id, at the same position, and marks it
		// as a trial with the wudi flag set. It does nothing when no follow plane exists.
		if(FollowC.self != null)
		{
			Vector3 vecp = FollowC.self.myTF.position;
			// Destroy is deferred until the end of the frame. Everything after Instantiate goes
			// through FollowC.self, so it affects the new plane only if that static already points
			// to it.
			Destroy(FollowC.self.gameObject);
			Instantiate(GamePlayers.self.followCs[id], vecp,Quaternion.identity);

			// Resets the body's local z to 0 and sets the position again after the swap.
			Tool.SetLocalPositionZ(FollowC.self.jishenTF, 0);
			FollowC.self.istryfly = true;
			FollowC.self.iswudi = true;
			// HP is worked out from the saved level of the target plane, so a locked plane (level
			// 0) gets only its BaseHp.
			FollowC.self.maxHp = (int)FollowCPropertys [id].BaseHp+(int)FollowCPropertys [id].HpAddWithLevel*(int)_saveFollowC[id].level;
			FollowC.self.curHp = FollowC.self.maxHp;
			// Records the old index before curFollowCI changes; the order matters, otherwise the
			// new id would be saved.
			tryLastFollowCI = curFollowCI;
			FollowC.self.myTF.position = vecp;

			curFollowCI = id;
			
			if(GamePanel.self)
				GamePanel.self.GetSkillCD();

			// When the game is in fly mode, the new plane is put straight into the shoot-ready
			// state.
			if(beFlyModel)
				FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
		}
	}

	//获得当前玩家拿了哪些物品和出战的角色信息
	public string GetPlayerHasItems(bool belevel)
	{
		// Builds a comma-separated list of "id_value" entries, with "_level" added when belevel is
		// true. Example with belevel false, 15 diamonds and 300 coins: "1_15,2_300,…".
		string returnItemsStr = string.Empty;
		returnItemsStr += 1  +"_"+ saveDiamond+(belevel?"_1":string.Empty)+",";
		returnItemsStr += 2  +"_"+ saveCoin+(belevel?"_1":string.Empty)+",";
		for(int i=0;i<_savePlayers.Length;i++){
			// Only unlocked roles are listed, so their value is always 1. With belevel a level-4
			// tank adds "id_1_4".
			if(_savePlayers[i].level > 0){
				int num1 = (int)LogmentMgr.self.GetRoleEnumType(RoleType.T_Tank, i, LogmentMgr.RoleLogmentType.Buy);
				returnItemsStr += num1+"_"+(_savePlayers[i].level>0?1:0)+(belevel?("_"+_savePlayers[i].level):string.Empty);
				returnItemsStr += ",";
			}
		}
		for(int i = 0; i < _saveFollowC.Length; i++){
			if(_saveFollowC[i].level > 0){
				int num2 = (int)LogmentMgr.self.GetRoleEnumType(RoleType.T_Plane, i, LogmentMgr.RoleLogmentType.Buy);
				returnItemsStr += num2+"_"+(_saveFollowC[i].level>0?1:0)+(belevel?("_"+_saveFollowC[i].level):string.Empty);
				returnItemsStr += ",";
			}
		}
		// VIP entries appear only when owned.
		if(saveVip1)
			returnItemsStr += 3 + "_1" + (belevel ? "_1" : string.Empty) + ",";
		if(saveVip2)
			returnItemsStr += 4+"_1"+(belevel?"_1":string.Empty)+",";
		if(saveVip3)
			returnItemsStr += 83 + "_1"+(belevel?"_1":string.Empty)+",";
		//个数
		returnItemsStr += 100+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Repair_RoleT).Count+(belevel?"_1":string.Empty)+",";
		// Item-card entries use their numeric ids with the current counts from ItemManager.
		returnItemsStr += 101+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Repair_RoleP).Count+(belevel?"_1":string.Empty)+",";
		returnItemsStr += 102+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Cion).Count+(belevel?"_1":string.Empty)+",";
		returnItemsStr += 103+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Shield).Count+(belevel?"_1":string.Empty)+",";
		returnItemsStr += 104+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Time).Count+(belevel?"_1":string.Empty)+",";
		returnItemsStr += 140+"_"+ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Prop_Flower).Count+(belevel?"_1":string.Empty)+",";

		// The energy entry comes last and has no trailing comma, so the string has no trailing
		// separator.
		returnItemsStr += 33+"_"+EnargyMgr.self.curEnargy+ (belevel ? "_1" : string.Empty);

		return returnItemsStr;
	}

	//激活秘籍功能
	public string ShowKeyAchieve(string[] data)
	{
		// Expects at least three numeric strings. int.Parse throws on anything else and indexing
		// throws on a shorter array. data[0] selects chapter unlock (3) or reward mode, and the
		// meaning of the other two depends on it.
		int id = int.Parse(data[0]);
		int temp1 = int.Parse(data[1]);
		int temp2 = int.Parse(data[2]);
		if(id == 3){
			if(temp1 == 1){
				// With temp1 = 1 progress only moves forward. Asking for chapter 5 when
				// savePassChapterI is already 6 changes nothing, while temp1 = -1 unlocks up to
				// ChapterMaxNum - 2, which is 23 when ChapterMaxNum is 25.
				if(self.savePassChapterI < temp2-2){
					self.savePassChapterI = temp2-2;
				}
			}else if(temp1 == -1){
				self.savePassChapterI = ChapterMaxNum-2;
			}
			self.SetSaveData();
			return "解锁到第"+temp2+"关";
		}else{
			// tipStr stays empty for unknown codes and for rewards already owned, such as a VIP
			// level.
			string tipStr = string.Empty;
			//物品获得
			switch(temp1){
			case 1:
				// These add the amount directly, without the zero floor used in upateGameSaveData.
				self.saveDiamond += int.Parse(data[2]);;
				tipStr = "钻石X"+data[2];
				break;
			case 2:
				self.saveCoin += int.Parse(data[2]);;
				tipStr = "金币X"+data[2];
				break;
			case 33:
				EnargyMgr.self.AddEnargy(int.Parse(data[2]));
				tipStr = "体力X"+data[2];
				break;
			case 3:
				if(!self.saveVip1){
					PanelVip.BuyVip(0);
					tipStr = "黄金VIP";
				}
				break;
			case 4:
				if(!self.saveVip2){
					PanelVip.BuyVip(1);
					tipStr = "钻石VIP";
				}
				break;
			case 83:
				if(!self.saveVip3){
					PanelVip.BuyVip(2);
					tipStr = "至尊VIP";
				}
				break;
			case 5:
				PanelGiftRole1CJ.BuyBack();
				tipStr = "超级熊大合体礼包";
				break;
			case 6:
				PanelGiftRole2WD.BuyBack();
				tipStr = "无敌熊二变身礼包";
				break;
			case 9:
				PanelGiftQGLW.BuyBack();
				tipStr = "强哥的生日礼物";
				break;
			case 141:
				PanelGiftSpecialGold.BuyBack();
				tipStr = "黄金荣耀降临礼包";
				break;
			case 85:
				PanelGiftRole2ZY_001.BuyBack();
				tipStr = "熊二的支援礼包";
				break;
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				// temp2 is reused as a slot index: codes 11 to 15 map to tanks 0 to 4, so code 13
				// unlocks tank 2. A tank is unlocked only if it is still locked.
				temp2 = temp1 - 11;
				if(self._savePlayers[temp2].level <= 0){
					self.UpRoleLv(RoleType.T_Tank, temp2, 1);
					tipStr = Constant.self.tankNamesStr[temp2];
				}
				break;
			// Tank slots 5 and 6 and plane slot 5 use their own codes (78, 120 and 130) instead of
			// the ranges.
			case 78:
				if(self._savePlayers[5].level < 1){
					self.UpRoleLv(RoleType.T_Tank, 5, 1);
					tipStr = Constant.self.tankNamesStr[5];
				}
				break;
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
				// Codes 16 to 20 map to planes 0 to 4.
				temp2 = temp1 - 16;
				if(self._saveFollowC[temp2].level < 1){
					self.UpRoleLv(RoleType.T_Plane, temp2, 1);
					tipStr = Constant.self.planeNamesStr[temp2];
				}
				break;
			case 86:
				upateGameSaveData(Constant.T_IitemType.Debris_Role1_3_TTC, int.Parse(data[2]));
				break;
			case 87:
				upateGameSaveData(Constant.T_IitemType.Debris_Role1_4_ZDC, int.Parse(data[2]));
				break;
			case 88:
				upateGameSaveData(Constant.T_IitemType.Debris_Role2_3_ZCJ, int.Parse(data[2]));
				break;
			case 89:
				upateGameSaveData(Constant.T_IitemType.Debris_Role2_4_WLJ, int.Parse(data[2]));
				break;
			// These codes are passed unchanged to ItemManager as item ids.
			case 100:
			case 101:
			case 102:
			case 103:
			case 104:
			case 140:
				ItemManager.GetInstance.AddItem(temp1, int.Parse(data[2]));
				break;
			case 120:
				if(self._savePlayers[6].level < 1){
					self.UpRoleLv(RoleType.T_Tank, 6, 1);
					tipStr = Constant.self.tankNamesStr[6];
				}
				break;
			case 130:
				if(self._saveFollowC[5].level < 1){
					self.UpRoleLv(RoleType.T_Plane, 5, 1);
					tipStr = Constant.self.planeNamesStr[5];
				}
				break;
			}
			// Saves once after any branch, including unknown codes.
			self.SetSaveData();
			return tipStr;
		}
	}
		
	
	/// <summary>
	/// Every third settlement slot (index 2, 5, 8, …) offers a plane, and the others offer a tank.
	/// Without AldeniaManager's bePopRole flag it offers the currently selected role.
	/// </summary>
	public Role getSettlePushRole(int index)
	{
		Role role = new Role();
		if((index+1)%3 == 0)
		{
			role.roleType = RoleType.T_Plane;
			if(!AldeniaManager.self.bePopRole){
				role.roleI = curFollowCI;
				return role;
			}
			// Otherwise it first offers the highest-index locked role, then the highest-index role
			// below MaxLevel, and finally the current role. Example: 7 tank slots with 0–4
			// unlocked gives 6.
			for(int i = self._saveFollowC.Length -1;i >=0; i--){
				if(self._saveFollowC[i].level <= 0){
					role.roleI = i;
					return role;
				}
			}
			for(int i = self._saveFollowC.Length -1;i >=0; i--){
				if(self._saveFollowC[i].level < RoleCostData.self.MaxLevel)
				{
					role.roleI = i;
					return role;
				}
			}
			role.roleType = RoleType.T_Plane;
			role.roleI = self.curFollowCI;
		}
		else
		{
			role.roleType = RoleType.T_Tank;
			if(!AldeniaManager.self.bePopRole){
				role.roleI = curPlayerI;
				return role;
			}
			for(int i = self._savePlayers.Length -1;i >=0; i--){
				if(self._savePlayers[i].level <= 0){
					role.roleI = i;
					return role;
				}
			}
			for(int i = self._savePlayers.Length -1;i >=0; i--){
				if(self._savePlayers[i].level < RoleCostData.self.MaxLevel)
				{
					role.roleI = i;
					return role;
				}
			}
			role.roleI = self.curPlayerI;
			return role;
		}
		return role;
	}

	/// <summary>
	/// Deals int.MaxValue damage to every enemy in both lists. It loops over copies, so the live
	/// lists can change during the loop without disturbing the index. Entries without an Enemy
	/// component are skipped.
	/// </summary>
	public void setAllEnemyDead()
	{
		List<Biont> groundbiont = new List<Biont>(curGroundEnemyBionts);
		for(int i = 0;i < groundbiont.Count;i ++)
		{
			if(groundbiont[i].GetComponent<Enemy>() != null)
			{
				groundbiont[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero);
			}
		}
		List<Biont> skybiont = new List<Biont>(curSkyEnemyBionts);
		for(int i = 0;i < skybiont.Count;i ++)
		{
			if(skybiont[i].GetComponent<Enemy>() != null)
			{
				skybiont[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Returns the lowest unlocked slot of the given type, or 0 when none is unlocked.
	/// </summary>
	public int GetRoleILock(RoleType roleType)
	{
		if((int)roleType == 0)
		{
			for(int i = 0; i < self._savePlayers.Length; i++)
			{
				if(self._savePlayers[i].level  > 0)
					return i;
			}
		}
		else
		{
			for(int i = 0; i < self._saveFollowC.Length; i++)
			{
				if(self._saveFollowC[i].level  > 0)
					return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the highest unlocked slot, which counts as the best role. Like GetRoleILock it
	/// returns 0 when nothing is unlocked.
	/// </summary>
	public int GetBestRole(RoleType roleType)
	{
		if((int)roleType == 0)
		{
			for(int i = _savePlayers.Length - 1; i >=0; i--)
			{
				if(self._savePlayers[i].level  > 0)
					return i;
			}
		}
		else
		{
			for(int i = _saveFollowC.Length - 1; i>=0; i--)
			{
				if(self._saveFollowC[i].level  > 0)
					return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// The key is ChapterMgr's current wave number. Only the first enemy registered for a wave is
	/// kept; later ones are refused with a log line instead of the exception Dictionary.Add would
	/// throw.
	/// </summary>
	public void setFlagMonster(Enemy enemy)
	{
		if(d_FlagMonster.ContainsKey(ChapterMgr.self.CurResucedEnemyWaveNum))
		{
			print("can not store into dic----"+d_FlagMonster[ChapterMgr.self.CurResucedEnemyWaveNum]);
			return;
		}
		d_FlagMonster.Add(ChapterMgr.self.CurResucedEnemyWaveNum, enemy);
	}

	/// <summary>
	/// Returns null when no flag enemy was stored for that wave.
	/// </summary>
	public Enemy getFlagMonster(int wavenum)
	{
		if(d_FlagMonster.ContainsKey(wavenum))
			return d_FlagMonster[wavenum];
		return null;
	}

	/// <summary>
	/// Empties the wave map so registrations from a new run start fresh.
	/// </summary>
	public void ClearFlagMonsterDir()
	{
		d_FlagMonster.Clear();
	}
		
	/// <summary>
	/// Endless mode takes the enemy level from EndLessModeMgr; otherwise it uses the chapter
	/// controller at selectChapterI, which must be a valid index.
	/// </summary>
	public int GetChapterLv()
	{
		if(endlessMode)
		{
			return EndLessModeMgr.Instance.curEnemyLevel;
		}
		return ChapterMgr.self.chaptersCtrl[selectChapterI].chapterLv;
	}

	#region 物品属性类

	/// <summary>
	/// Inspector-set stats for one role. HP at a level is BaseHp + HpAddWithLevel × level, the
	/// formula UpRoleLv, SetLoadData and creatnewplane all use.
	/// </summary>
	[Serializable]
	public class PlayerProperty
	{
		public ObscuredInt BaseHp;
		public ObscuredInt HpAddWithLevel;
		public ObscuredInt BaseDamage;//伤害
		public ObscuredInt DamageAddWithLevel;
		public ObscuredInt ColliderDamage;//碰撞伤害
		public ObscuredInt ColliderDamageAddWithLevel;
		public ObscuredFloat MinDamagePercent;
		public ObscuredFloat MaxDamagePercent;
		public ObscuredInt MaxAngry;//最大怒气
		public ObscuredInt AngleAddWithCombo;//角度惯性判断
		public SkillProperty[] SkillPropertys;
		
		/// <summary>
		/// Per-skill settings: a cooldown and the clip played for that skill.
		/// </summary>
		[System.Serializable]
		public class SkillProperty
		{
			public ObscuredFloat SkillCD;
			public AudioClip SkillAudioClip;
		}
	}

	/// <summary>
	/// Saved state for one role slot. Level 0 means locked, as every unlock and ownership check in
	/// this class tests level against 0 or 1. Only tank slots save beTry.
	/// </summary>
	[System.Serializable]
	public class SavePlayer
	{
		public ObscuredInt level;
		public ObscuredInt Hp;
		public ObscuredInt MaxHp;
		public ObscuredInt beTry;
	}


	/// <summary>
	/// Serializable weapon state: level, ownership and a temporary-use flag, all stored as obscured
	/// values.
	/// </summary>
	[System.Serializable]
	public class WeaponProperty
	{
		public ObscuredInt weaponLevel;
		public ObscuredBool isHave;
		public ObscuredBool isTempUse;
	}
	#endregion

}
