/*
 * Holds the per-chapter configuration and drives one play session. loadGameLevel loads the chapter
 * scene, resets shared state in Data and on this manager, and spawns the chosen player and
 * follower. While GameStart is set and the game is not over, Update ticks the combo timer and, for
 * time-limited chapters, counts down and then declares a win or offers relive. SetEnemyComboNum is
 * called for each rescued enemy to count it and trigger combo effects. The getChapterReward
 * methods turn the serialized tables into coin, diamond and debris rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChapterMgr : MonoBehaviour {

	public static ChapterMgr self;
	
	[System.Serializable]
	public class LevelStarsCondition
	{
		public StarsConditionEnum conditionEnum;
		public int conditionNum;
	}
	//chapter configues
	[System.Serializable]
	public class ChapterContrl
	{
		public string chapterName;
		public int chapterLv;
		public ChapterTargetType chapterType;
		public float ChapterMaxLimitTm;
		//chapterType Is resuce Animal
		[KV.VisibilityWithEnumAttribute("chapterType",true,(int)ChapterTargetType.Resuce_Animal_Mode)]
		public int resuceAnimalModeNums;
		
		[KV.VisibilityWithEnumAttribute("chapterType",true,(int)ChapterTargetType.Resuce_Animal)]
		public int resuceAnimalNum;
		
		public ResucedAnimal[] resucedAnimals;
		//chapterType Is Limit Time
		[KV.VisibilityWithEnumAttribute("chapterType",true,(int)ChapterTargetType.Limit_Time)]
		public float limitTime;
		//chapterType Is Resuce Boss
		[KV.VisibilityWithEnumAttribute("chapterType",true,(int)ChapterTargetType.Resuce_Boss)]
		public ChapterBossEnum bossEnum;
		
		[System.Serializable]
		public class ResucedAnimal
		{
			public AnimalType resuceAnimalType;
			public int resuceAnimalNum;
		}
		
		[System.Serializable]
		public class BossHPConf
		{
			public BossType bossType;
			public int BossHpOfOne;
		}
		
		//boss Hp
		public BossHPConf[] BossHpConfigues;
		
		//level stars condition 1 star and 2stars 3 stars condition
		public LevelStarsCondition[] levelStarsCondition;
		
		//chapter Enemy
		public Wave[] EnemyWaves;
		
		public weatherType WeatherType;
		
	}
	
	/// <summary>
	/// Indexed by Data.self.selectChapterI in Update and SetInitData, and by levelid in
	/// goIntoLevel, so entry order is chapter order starting at 0.
	/// </summary>
	public ChapterContrl[] chaptersCtrl;
	
	[System.Serializable]
	public class Wave
	{
		public EnemyClass[] Enemys;
	}
	
	[System.Serializable]
	public class ComboEnemyConfs
	{
		[System.Serializable]
		public class ComboEnemyConfigue
		{
			public HitAniType hitAniType;
			
			public int ComboNum;//连击的次数
			
			public AudioClip audioclip_Combo;
		}
		
		public ComboEnemyConfigue[] ComboEnemyConf;
			
		public float ComboEnemyIntervalTm;//超过该间隔就会将计连击的时间从0重新开始
		
		public int MaxComboIntervalAdd;//当连击个数大于5连增加该个数，就触发特殊的音效
	}
	
	
	[System.NonSerialized]
	public EnemyCreatType CurEnemyCreatType;
	
	/// <summary>
	/// ComboEnemyConf entries are matched by exact ComboNum, and the last two also drive the
	/// repeating effect past the last threshold. At least two entries, ordered by ComboNum, are
	/// expected.
	/// </summary>
	public ComboEnemyConfs ComboEnemyConfigues;
	
	[System.Serializable]
	public class ChapterRewardDebris {
	
		public int chapterI; //对应关卡i正好，这里设置碎片掉落时应加1
		public Constant.T_IitemType debrisType;//碎片类型
		public int minDebris;
		public int maxDebris;
	}
	
	[System.Serializable]
	public class ChapterRewardDiamond {
	
		public int chapterI;//	对应关卡i正好，这里设置钻石掉落时应加1
		public int rewardNum;//钻石掉落个数
		public int percent;//这里掉落概率
	}
	
	//章节碎片奖励
	public List<ChapterRewardDebris> chapterRewardDebris;
	//章节钻石奖励
	public List<ChapterRewardDiamond> chapterRewardDiamond;
	//章节金币奖励 金币数为 基础数 + 关卡递加 + 随机范围
	public int chapterRewardBaseCoins; //基础数
	public int minRewardCoinsRange; //最小随机范围数
	public int maxRewardCoinsRange; //最大随机范围数
	public int chapterCoinsAddNum;  //关卡递加数 
	
	
	//if boss is Grogu,the variate is the finaly refere
	public Biont CurLockBoss; 
	
	
	//alow is resuce animal
	private Dictionary<AnimalType,int> CurResucedEnemys = new Dictionary<AnimalType,int>(); 
	//now used time
	[System.NonSerialized]
	public float CurChapterUsedTm;
	//now refudent enemy num
	public int CurResucedEnemyWaveNum;
	[System.NonSerialized]
	public int CurResucedEnemyNum;
	[System.NonSerialized]
	public int CurResucedSpecialEnemyNum;
	//time compa current time
	[System.NonSerialized]
	public float CurLimitTm;
	//now enemy combo
	[System.NonSerialized]
	public int CurEnemyComboNum;
	[System.NonSerialized]
	public int TempAchiveGoldNum;
	
	[System.NonSerialized]
	public bool GameStart;
	//每击败一个敌人重置计连击的时间
	private float tempEnemyComboTm;
	
	void Awake()
	{
		self = this;
		// Keeps this manager alive across the scene switch done in loadChapterScene, so the
		// chapter tables and counters persist.
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	public GameObject NewPlayerEffect;
	
	private bool isResucedSpecialEnemysAll;
	
	// Update is called once per frame
	void Update () {
	
		// SetInitData clears GameStart on every chapter load, so nothing below runs until other
		// code sets it.
		if(!GameStart) {
			return;
		}
		
		if(Data.self.isGameOver) {
			return;
		}
		
		// The combo timer also runs in endless mode; only the chapter target check below is
		// skipped there.
		SetTemoComboEnemyTm();
	                            
		if(Data.self.endlessMode){
			return;
		}
		
		ChapterTargetType type = chaptersCtrl[Data.self.selectChapterI].chapterType;
		
		if(type == ChapterTargetType.Limit_Time) {
		
			// A win needs both the player and the follower present and alive; otherwise the relive
			// panel opens.
			if(CurLimitTm <= 0 && GamePanel.self) {
					
				if(Player.self && !Player.self.isDead && FollowC.self && !FollowC.self.isDead){
					
					Data.self.isGameWin = true;
					GamePanel.self.showGameWin();
						
				}else {
					PanelGameRelive.OpenPanel();
				}
				
			}else {
				
				CurLimitTm -= Tool.deltaTime;
				
			}
		
		}
		
	}
	
	//加载关卡,按照关卡的命名一次将敌人加载
	public void loadGameLevel(int levelid){
		
		StartCoroutine(goIntoLevel(levelid));
			
	}
	
	private IEnumerator goIntoLevel(int levelid){
		
		// levelid indexes chaptersCtrl directly, so it is zero-based like selectChapterI.
		string chapterName = chaptersCtrl[levelid].chapterName;
		
		// Waiting on the nested coroutine means the game panel opens only after the scene has
		// loaded and the characters are spawned.
		yield return StartCoroutine(loadChapterScene(chapterName));
		
		GamePanel.OpenPanel();
	}

	public IEnumerator loadChapterScene(string levelstr){
		
		UiMgr.self.panelLoading.openPanel();
		WeatherMgr.Instance.Init();
		System.GC.Collect();
		Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.LoadScene(levelstr));
		
		// Yielding the Coroutine handle resumes only when LoadScene finishes, so SetInitData and
		// the spawns below act on the new scene.
		yield return LoadCoroutine;
		
		SetInitData();
		
		//game player
		GameObject Tank = (GameObject)(Instantiate(GamePlayers.self.players[Data.self.curPlayerI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity));
		Tank.GetComponent<Player>().IsShiYong = false;
		//game follower
		Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject,GameObject.Find("StartPoint").transform.position, Quaternion.identity);
		
	}
	
	public void SetInitData() {
	
		Data.self.ClearFlagMonsterDir();
		
		Data.self.isGameOver = false;
		Data.self.isGameWin = false;
		Data.self.isAttackMode = false;
		Data.self.curGroundEnemyBionts.Clear();
		Data.self.curSkyEnemyBionts.Clear();
		Data.self.curAttakEnemyNum = 0;
		Data.self.curAttackBossNum = 0;
		
		UiMgr.self.IsPlayerInSkill = false;
		//clear the enemy refudent num
		CurResucedEnemyWaveNum = 0;
		CurResucedEnemyNum = 0;
		CurResucedSpecialEnemyNum = 0;
		CurChapterUsedTm = 0;
		CurResucedEnemys.Clear();
		CurEnemyComboNum = 0; 
		TempAchiveGoldNum = 0;
		// Left false, so Update idles after the load until gameplay is started elsewhere.
		GameStart = false; 
		CurLockBoss = null;
		
		// CurLimitTm is reset only for time-limited chapters, the only type that reads it in
		// Update.
		if(chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Limit_Time) {
			CurLimitTm = chaptersCtrl[Data.self.selectChapterI].limitTime;
		}
	
	}
		
	//set the refudent enemy num
	private void SetResucedEnemys(AnimalType animalType) {
		// Keeps a count per animal type, creating the entry at 1 the first time a type is seen.
		if(!CurResucedEnemys.ContainsKey(animalType)) 
		{
			CurResucedEnemys.Add(animalType,1);
		}
		else {
			CurResucedEnemys[animalType]++;
		}
	}
	
	//统计连击
	public void SetEnemyComboNum() {
	
		// Counts every rescued enemy, whether or not it extends the combo.
		CurResucedEnemyNum++;
		
		//新手前4只宠物教学
		if(Data.self.selectChapterI == 0 && CurResucedEnemyNum == 4 && !Data.self.endlessMode){
			PanelTeach.OpenPanel(TeachEnum.Teach_SaveAnimal1,null , Data.self.selectChapterI);
		}       
		// The combo continues while the interval timer is still running, and a count of 0 starts a
		// new one; each hit refills the timer to ComboEnemyIntervalTm.
		if(tempEnemyComboTm > 0 || CurEnemyComboNum == 0) {
			
			CurEnemyComboNum++;
			
			tempEnemyComboTm = ComboEnemyConfigues.ComboEnemyIntervalTm;
			
			// Past the last configured threshold, an effect repeats every MaxComboIntervalAdd
			// hits, alternating between the last and second-to-last entries. Example with last
			// ComboNum 5 and MaxComboIntervalAdd 3: combo 8 gives excess 3 and index 1, odd, so
			// the second-to-last plays; combo 11 gives index 2, even, so the last plays; combo 9
			// plays nothing. MaxComboIntervalAdd must be nonzero or the modulo throws.
			if(CurEnemyComboNum > ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum) {
				
				if((CurEnemyComboNum - ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum)%ComboEnemyConfigues.MaxComboIntervalAdd == 0) {
					
					int xunhuanIndex = (CurEnemyComboNum - ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum)/ComboEnemyConfigues.MaxComboIntervalAdd;
					
					if(xunhuanIndex % 2 == 0) {
						
						if(GamePanel.self)
						GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].hitAniType,ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].audioclip_Combo);
							
					}else {
						
						if(GamePanel.self)
						GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 2].hitAniType,ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 2].audioclip_Combo);
						
					}
					
				}
				
			}
			else {
			
				// At or below the last threshold, only an exact ComboNum match plays, and the
				// first matching entry wins; counts between thresholds play nothing.
				for(int i = 0;i < ComboEnemyConfigues.ComboEnemyConf.Length;i++) {
				
					if(CurEnemyComboNum == ComboEnemyConfigues.ComboEnemyConf[i].ComboNum) {
						
						if(GamePanel.self)
							GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[i].hitAniType,ComboEnemyConfigues.ComboEnemyConf[i].audioclip_Combo);
						
						break;
					}

				}
				
			}
			
		}
		
	}
	
	//设置连击，超过一定间隔没有打到敌人连击就会回归0；
	private void SetTemoComboEnemyTm() {
	
		// Runs each active frame. Once the timer reaches zero, the combo count drops to 0, so the
		// next hit starts again at 1.
		if(tempEnemyComboTm > 0) {
			
			tempEnemyComboTm -= Tool.deltaTime;
			
		}
		else {
			
			tempEnemyComboTm = 0;
			
			CurEnemyComboNum = 0;
			
		}
		
	}
	
	/// <summary>
	/// Coins are a base plus a random amount whose range grows with the chapter. Example with base
	/// 100, min 5, max 10, add 10 and chapterI 3: moreChapterGold = 10*2*3/2 = 30, randomMin =
	/// 15+30 = 45, randomMax = 40+30+5 = 75. Random.Range(145,175) then returns 145 to 174, because
	/// the int overload excludes the maximum.
	/// </summary>
	public int getChapterRewardCoins(int chapterI) {
		
		// (chapterI-1)*chapterI is always even, so the halving is exact; the result is
		// chapterCoinsAddNum times the sum 1+2+...+(chapterI-1).
		int moreChapterGold = chapterCoinsAddNum * (chapterI - 1) * chapterI / 2;
		
		moreChapterGold = chapterI == 0 ? 0 : moreChapterGold;
		
		// Chapter 0 uses the raw range. Later chapters scale the minimum by chapterI and the
		// maximum by chapterI+1, and the maximum also gets minRewardCoinsRange added.
		int randomMin = (chapterI == 0 ? minRewardCoinsRange : minRewardCoinsRange * chapterI) + moreChapterGold;
		
		int randomMax = (chapterI == 0 ? maxRewardCoinsRange : maxRewardCoinsRange * (chapterI + 1)) + moreChapterGold + minRewardCoinsRange;
		
		int minGold = chapterRewardBaseCoins + randomMin;
		
		int maxGold = chapterRewardBaseCoins + randomMax;
		
		return Random.Range(minGold,maxGold);
	}
	
	
	
	/// <summary>
	/// Table entries are 1-based, hence chapterI + 1. Clearing the chapter just after the furthest
	/// saved one (savePassChapterI + 1) always pays rewardNum. Otherwise Random.Range(1,100) yields
	/// 1 to 99 and pays only below percent; for example, percent 30 pays on 29 of 99 rolls. A
	/// failed roll keeps scanning for another matching entry, and 0 means no reward.
	/// </summary>
	public int getChapterRewardDiamond(int chapterI) {
		
		for (int i = 0; i < chapterRewardDiamond.Count; i++) {
			
			if(chapterI + 1 == chapterRewardDiamond[i].chapterI) {
			
				if(chapterI == Data.self.savePassChapterI + 1) {
					
					return chapterRewardDiamond[i].rewardNum;
					
				}else {
					
					int tempRandom = Random.Range(1,100);
					
					if(tempRandom < chapterRewardDiamond[i].percent) {
					
						return chapterRewardDiamond[i].rewardNum;
						
					}
				}
				
			}
		}
		
		return 0;
		
	}
	
	/// <summary>
	/// Returns the first entry matching chapterI + 1, with a count from Random.Range(minDebris,
	/// maxDebris), which excludes the maximum; for example, 2 and 5 give 2 to 4. With no match,
	/// itemNum stays 0 and itemType keeps its default.
	/// </summary>
	public GameItem getChapterRewardDebris(int chapterI) {
		
		GameItem gi = new GameItem();
		
		gi.itemNum = 0;
		
		for (int i = 0; i < chapterRewardDebris.Count; i++) {
		
			if(chapterI + 1 == chapterRewardDebris[i].chapterI) {
			
				gi.itemType = chapterRewardDebris[i].debrisType;
				
				gi.itemNum = Random.Range(chapterRewardDebris[i].minDebris,chapterRewardDebris[i].maxDebris);
				
				return gi;
				
			}
			
		}
		
		return gi;
	}
	
	[System.NonSerialized]
	public GameItem gameRewardItem;
	
	//切换精灵
	public void SwitchPlayer() {
		
		// Spawns the switch effect from the shared object pool, 30 units above the current
		// player's position.
		Data.self.objectPool.SetSpawn(NewPlayerEffect,Player.self.myTF.position+new Vector3(0,30f,0),Quaternion.identity,null,true);
		
	}
	
	//显示精灵对话
	public void ShowDialogue(RoleType type,Vector3 pos) {
		
		// The dialogue prefab comes from the UI pool and must carry a Conversation component,
		// which receives the role and position.
		Conversation conv = Data.self.uiPool.SetSpawn(Data.self.PlayerDialogue,pos,Quaternion.identity,null,true).GetComponent<Conversation>();
		
		conv.conversation(type,pos);
		
	}
	
	//显示火箭飞行器
	public void ShowFlyShootModel() {
		// Finds the flight model by object name; when it is absent, only an error is logged.
		GameObject flyShootModelGo = GameObject.Find("FlyShootModel");
		FlyShootModel cs = flyShootModelGo ? flyShootModelGo.GetComponent<FlyShootModel>() : null;
		if(cs)
		{
			cs.gameObject.SetActive(true);
			cs.SetFlyModel(FlyModelState.Fly_Start);
		}
		else
			Debug.LogError("当前场景中么有飞行模式，请检查");
	}
}
