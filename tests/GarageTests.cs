using System.Linq;
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;

// The garages: choose, unlock, upgrade, repair and try tanks and planes, from the main menu's start button.
public class GarageTests
{
	[Fact]
	public void TankGarageCyclesTheSevenTanksAndStartsOnlyAnOwnedOne()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1");
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.True(PanelCarport.self.gameObject.activeSelf);

		GameFixture.Run("click btnRight", "wait 1.5");
		Assert.Equal(1, PlayerPrefs.GetInt("curPlayerI"));
		GameFixture.Run("click btnLeft", "wait 1.5", "click btnLeft", "wait 1.5");
		Assert.Equal(6, PlayerPrefs.GetInt("curPlayerI"));

		// Tank 7 is locked: start opens the buy-role prompt and stays in the garage.
		GameFixture.Run("click btnStart", "wait 0.5");
		Assert.True(PanelBuyRoleTips.bePanelActive());
		Assert.Equal("熊大机甲", PanelBuyRoleTips.self.roleName.text);
		Assert.True(PanelSelectTank.bePanelActive());

		GameFixture.Run("click PanelBuyRoleTips(Clone)/btnBack", "click btnRight", "wait 1.5", "click btnStart", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("curPlayerI"));
		Assert.False(PanelSelectTank.bePanelActive());
		Assert.True(PanelSelectPlane.bePanelActive());

		// Back from the plane garage to the tank garage, and from there to the main menu.
		GameFixture.Run("click btnBack", "wait 1", "click btnBack", "wait 1");
		Assert.False(PanelSelectTank.bePanelActive());
		Assert.False(PanelCarport.self.gameObject.activeSelf);
		Assert.True(PanelMainMenu.bePanelActive());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlaneGarageCyclesTheSixPlanesAndStartLoadsTheDataSceneThenTheChapters()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnStart", "wait 1");
		Assert.True(PanelSelectPlane.bePanelActive());

		GameFixture.Run("click btnLeft", "wait 1");
		Assert.Equal(5, PlayerPrefs.GetInt("curFollowCI"));
		GameFixture.Run("click btnStart", "wait 0.5");
		Assert.True(PanelBuyRoleTips.bePanelActive());

		GameFixture.Run("click PanelBuyRoleTips(Clone)/btnBack", "click btnRight", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("curFollowCI"));
		Assert.Null(Data.self.objectPool);
		GameFixture.Run("click btnStart", "wait 5");
		Assert.Equal("Data", Host.GameStart.SceneName);
		Assert.NotNull(Data.self.objectPool);
		Assert.False(PanelCarport.self.gameObject.activeSelf);
		Assert.True(PanelSelectChapter.bePanelActive());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void UnlockPaysWithCoinsOrWithDebris()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnRight", "wait 1.5");
		Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 20500);

		// Tank 2 costs 20000 coins.
		GameFixture.Run("click btnUnLockTF");
		Assert.Equal(1, PlayerPrefs.GetInt("Player1Level"));
		Assert.Equal(130 + 24, PlayerPrefs.GetInt("Player1MaxHp"));
		Assert.Equal(154, PlayerPrefs.GetInt("Player1Hp"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coin"));

		// Tank 3 takes 50 of its debris instead of its RMB price.
		GameFixture.Run("click btnRight", "wait 1.5");
		Data.self.upateGameSaveData(Constant.T_IitemType.Debris_Role1_3_TTC, 55);
		GameFixture.Run("click btnUnLockTF");
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Level"));
		Assert.Equal(5, PlayerPrefs.GetInt("tankDebris2"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void UnlockShortOfCoinsOrAtAnRmbPriceEndsUnpaidAndLocked()
	{
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnRight", "wait 1.5");

		// Short of coins: the top-up prompt offers coins (sdk 11); billing answers unpaid and it closes.
		GameFixture.Run("click btnUnLockTF");
		Assert.True(PanelRMBTips.bePanelActive());
		Assert.Equal("您的金币不足，\n是否花费6元购买6000金币", PanelRMBTips.self.promptText.text);
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(11) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(0, (int)Data.self._savePlayers[1].level);
		Assert.Equal(0, (int)Data.self.saveCoin);

		// Tank 5 has an RMB price: straight to billing, unpaid.
		GameFixture.Run("click btnRight", "wait 1.5", "click btnRight", "wait 1.5", "click btnRight", "wait 1.5");
		Assert.Equal(4, Data.self.curPlayerI);
		GameFixture.Run("click btnUnLockTF", "wait 0.5");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(7) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.Equal(0, (int)Data.self._savePlayers[4].level);
		Assert.False(Payment.self.isPaying);

		// Under BWC (a test build's InitSet.beTestBWC) the buy offer comes first; its buy button goes to billing, unpaid.
		GameFixture.BootToMainMenu(prefs, () => InitSet.self.beTestBWC = true);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnUnLockTF");
		Assert.True(PanelTryUseRole.bePanelActive());
		PaymentJoy.Calls.Clear();
		GameFixture.Run("click btnBuy_YG");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(7) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.True(PanelTryUseRole.bePanelActive());
		Assert.Equal(0, (int)Data.self._savePlayers[4].level);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void UpgradeCostsItsLevelsPriceAndRaisesMaxHp()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnUpdate", "wait 1");
		Assert.True(PanelTankUpdate.bePanelActive());

		// Not enough coins for upLVCost[1] (1000): the top-up prompt, unpaid, nothing changes.
		GameFixture.Run("click btnUpdate");
		Assert.True(PanelRMBTips.bePanelActive());
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy");
		Assert.Equal(1, (int)Data.self._savePlayers[0].level);

		Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 1200);
		var log = com.dorteza.gamecenter.sdk.offline.api.LogAPI.Calls;
		log.Clear();
		GameFixture.Run("click btnUpdate");
		Assert.Equal(2, PlayerPrefs.GetInt("Player0Level"));
		Assert.Equal(100 + 20 * 2, PlayerPrefs.GetInt("Player0MaxHp"));
		Assert.Equal(140, PlayerPrefs.GetInt("Player0Hp"));
		Assert.Equal(200, PlayerPrefs.GetInt("Coin"));
		// The level-up toast shows; the spend reaches the log SDK as a consume log.
		Assert.StartsWith("showRoleUpLvAni", UiMgr.self.panelShowTips.GetComponentInChildren<ShowTips>().name);
		Assert.EndsWith(".initLogT(2)", log[0]);
		Assert.Contains(log, c => c.EndsWith(".setConsumeDiamondNum(1000)"));
		Assert.EndsWith(".sendLogT(2, \"\")", log[log.Count - 1]);

		// Max level has an RMB price: billing answers unpaid, the level stays.
		GameFixture.Run("wait 0.5", "click btnMaxLevelTF");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(10) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.Equal(2, (int)Data.self._savePlayers[0].level);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PaidMaxLevelReachesTheTopWhereNoUpgradeIsOffered()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click btnUpdate", "wait 1");
		Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 500);
		GameFixture.BuyPaid("click btnMaxLevelTF");
		Assert.Equal(10, PlayerPrefs.GetInt("Player0Level"));
		Assert.Equal(100 + 20 * 10, PlayerPrefs.GetInt("Player0MaxHp"));
		Assert.Equal(3, PlayerPrefs.GetInt("AllPayRmbNum"));

		// At the top the upgrade and max-level buttons are gone; the diamonds stay.
		GameFixture.Run("wait 1", "click btnUpdate", "click btnMaxLevelTF");
		Assert.False(PanelTankUpdate.self.tanksBtnCntrl.btnUpdate.gameObject.activeSelf);
		Assert.False(PanelTankUpdate.self.tanksBtnCntrl.btnMaxLevelTF.gameObject.activeSelf);
		Assert.Equal(10, (int)Data.self._savePlayers[0].level);
		Assert.Equal(500, (int)Data.self.saveDiamond);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RepairUsesACardThenCoinsThenTheTopUpPrompt()
	{
		GameFixture.BootToMainMenu();
		Damage(30);
		ItemManager.GetInstance.AddItem(LogmentItemEnum.Item_Card_Repair_RoleT, 1);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 1", "click tanksBtnContrl/btnRepair");
		Assert.Equal("是否消耗1张坦克修复卡修复？", PanelRepairTips.self.costword.text);
		GameFixture.Run("click PanelrepairTips(Clone)/btnRepair");
		Assert.Equal(120, PlayerPrefs.GetInt("Player0Hp"));
		Assert.Equal(0, ItemManager.GetInstance.GetItem(100).Count);

		// No card: 25% left costs the last repairCost entry, 2000 coins.
		Damage(30);
		Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 2100);
		GameFixture.Run("click tanksBtnContrl/btnRepair", "click PanelrepairTips(Clone)/btnRepair");
		Assert.Equal(120, PlayerPrefs.GetInt("Player0Hp"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));

		// Neither: the coin top-up prompt, unpaid, the tank stays damaged.
		Damage(100);
		GameFixture.Run("click tanksBtnContrl/btnRepair", "click PanelrepairTips(Clone)/btnRepair");
		Assert.True(PanelRMBTips.bePanelActive());
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(11) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(100, PlayerPrefs.GetInt("Player0Hp"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ChapterThreeOffersItsTankOnTrialWhichFallsInForTheLevelAndGoesBackAfter()
	{
		// a player who has passed chapters 1 and 2; tank 6 (index 5) is not owned
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("savePassChapterI", 1), ("selectChapterI", 1)));
		BoxCollider ground = null;
		EngineHost.RegisterScene("Chapter3", () =>
		{
			GameFixture.BuildLevelScene();
			var floor = new GameObject("Ground");
			floor.layer = Data.self.sceneLayer;
			ground = floor.AddComponent<BoxCollider>();
		});
		GameFixture.ToChapterMap();
		GameFixture.Run("click PanelSelectChapter(Clone)/btnStart", "wait 1", "click Panellevelgoal(Clone)/btnStart");

		// After the opening story, the level's start offers the trial: the game pauses and beTry counts.
		GameFixture.RunUntil(PanelTryUseRole.bePanelActive, 30);
		Assert.Equal(2, Data.self.selectChapterI);
		Assert.Equal(1, (int)Data.self._savePlayers[5].beTry);
		Assert.Equal(0f, Time.timeScale);
		GameFixture.Run("click btnTry_YG");
		Assert.Equal(1f, Time.timeScale);

		// The pickup falls onto the tank; on the ground it swaps tank 6 in for the level.
		CreatNewPlayer pickup = Data.self.objectPool.GetComponentsInChildren<CreatNewPlayer>().Single();
		float groundY = Player.self.transform.position.y;
		GameFixture.RunUntil(() => pickup.transform.position.y <= groundY, 3);
		CombatTests.Contact(pickup, "OnTriggerEnter", ground);
		Assert.Equal(5, Data.self.curPlayerI);
		Assert.Equal(0, Data.self.tryLastPlayerI);
		Assert.Equal(5, Player.self.id);
		Assert.True(Player.self.IsShiYong);

		// Leaving the level (pause, back to the menu) gives the own tank back.
		GameFixture.Run("press GamePanel.stopGame", "press GamePanel.reStartGame", "click backMainMenuTip/btnOK", "wait 3");
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.Equal(0, Data.self.curPlayerI);
		Assert.Equal(0, PlayerPrefs.GetInt("curPlayerI"));

		// Not owned, it is offered again at the next start (only an owned role once tried is not).
		GameFixture.Run("click btnStart", "wait 1", "click btnStart", "wait 5",
			"click PanelSelectChapter(Clone)/btnStart", "wait 1", "click Panellevelgoal(Clone)/btnStart");
		GameFixture.RunUntil(PanelTryUseRole.bePanelActive, 30);
		Assert.Equal(2, (int)Data.self._savePlayers[5].beTry);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary> The first tank's Hp as a played level leaves it (saved). </summary>
	static void Damage(int hp)
	{
		Data.self._savePlayers[0].Hp = hp;
		Data.self.SetSaveData();
	}
}
