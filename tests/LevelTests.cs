/*
 * Drives the game from the main menu through the chapter map, the level goal panel and a loaded
 * level, checking panels, saved prefs, energy and time scale. Each test boots afresh with
 * GameFixture.BootToMainMenu, sometimes with saved prefs or a setup callback, then sends scripted
 * "click", "press" and "wait" commands through GameFixture.Run and polls with RunUntil where
 * timing varies. A level scene is registered with EngineHost.RegisterScene before its start is
 * clicked, so loading it builds the start point and camera. ClearChapterOne, EnterChapterTwo and
 * Open are shared helpers, and several tests end by asserting that EngineHost.Exceptions is empty.
 */
using System;
using System.Globalization;
using Host;
using UnityEngine;
using Xunit;

// The jobs around a level: chapter select, level goal and cards, energy, loading a level, win,
// death and relive, fail, pause. A level's own scene is not written: the tests build its start point and camera.
public class LevelTests
{
	[Fact]
	public void ChapterSelectOpensOnlyUnlockedChaptersAndTheLimitPassGateOpensItsPack()
	{
		GameFixture.BootToMainMenu();
		// From a fresh save only chapter 1 is open, which is why clicking chapter2's button below
		// leaves the goal panel shut.
		GameFixture.ToChapterMap();
		// The arrows turn the map by its viewport's width; the first page has no left arrow.
		ChaptersMap map = PanelSelectChapter.self.chapterMap;
		float first = map.chaptersTF.anchoredPosition3D.x;
		Assert.False(map.btnLeft.gameObject.activeSelf);
		GameFixture.Run("click PanelSelectChapter(Clone)/btnRight", "wait 1");
		// The three-argument Assert.Equal compares to one decimal place, so small float drift in
		// the scroll does not fail the test.
		Assert.Equal(first - map.viewPort.rect.width, map.chaptersTF.anchoredPosition3D.x, 1);
		// The width check keeps the move assertion meaningful: with a zero-width viewport the
		// position would equal first without any turn.
		Assert.True(map.viewPort.rect.width > 100 && map.btnLeft.gameObject.activeSelf);
		GameFixture.Run("click PanelSelectChapter(Clone)/btnLeft", "wait 1");
		GameFixture.Run("click chapter2/btn", "wait 1");
		Assert.False(PanelLevelGoal.bePanelActive());
		GameFixture.Run("click chapter1/btn", "wait 1");
		Assert.True(PanelLevelGoal.bePanelActive());
		// selectChapterI is zero-based, so chapter 1 is index 0.
		Assert.Equal(0, Data.self.selectChapterI);
		// No cards before a first clear.
		Assert.DoesNotContain("btnCard", Commands.Screen());
		GameFixture.Run("click Panellevelgoal(Clone)/btnBack", "click PanelSelectChapter(Clone)/btnTank", "wait 1");
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(PanelSelectChapter.bePanelActive());

		// The server's LimitPass switch (its packs-list answer), kept on a CM SIM card for a player who has not paid and
		// still needs the memory card (saved at the first start): after a first clear, only the pack opens (the start
		// and the map alike).
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("savePassChapterI", 0), ("beNeedMemoryCard", 1)), () =>
		{
			com.dorteza.PaymentSdkV2.PaymentJoy.PcardType = PaymentSDK.CM;
			com.joym.gamecenter.sdk.offline.api.SdkAPI.PacksList = "{\"param\":{\"LimitPass\":\"1\"}}";
		});
		GameFixture.ToChapterMap();
		GameFixture.Run("click PanelSelectChapter(Clone)/btnStart", "wait 1");
		// savePassChapterI 0 marks chapter 1 as cleared, so the map's start aims at chapter 2;
		// under the LimitPass gate it opens the activation pack instead of the goal panel.
		Assert.True(Open(PanelGiftJiHuo.self));
		GameFixture.Run("click PanelJiHuo(Clone)/btnBack", "wait 1");
		Assert.False(Open(PanelGiftJiHuo.self));
		GameFixture.Run("click chapter2/btn", "wait 1");
		Assert.True(Open(PanelGiftJiHuo.self));
		Assert.False(PanelLevelGoal.bePanelActive());
	}

	[Fact]
	public void LevelGoalStartSpendsOneEnergyAndTheChosenCardThenLoadsTheLevel()
	{
		GameFixture.BootToMainMenu();
		// With chapter 1 cleared the map's start targets chapter 2, and the coin card added next
		// gives the goal panel a card to pick.
		ClearChapterOne();
		ItemManager.GetInstance.AddItem(LogmentItemEnum.Item_Card_Cion, 1);
		EngineHost.RegisterScene("Chapter2", GameFixture.BuildLevelScene);
		GameFixture.ToChapterMap();
		GameFixture.Run("click PanelSelectChapter(Clone)/btnStart", "wait 1", "click btnCard1");
		Assert.Equal("拯救3波小动物", PanelLevelGoal.self.levelTarget.targetTX.text);
		Assert.True(PanelLevelGoal.self.cardControl.beUseCardCoin);
		GameFixture.Run("click Panellevelgoal(Clone)/btnStart");
		// A fresh boot holds 5 energy (updateEnargy(-5) empties it in the next test), so one start
		// leaves 4.
		Assert.Equal(4, EnargyMgr.self.curEnargy);
		Assert.Equal(0, ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Card_Cion).Count);
		Assert.True(Data.self.beUseCardAddCoin);
		Assert.False(PanelLevelGoal.bePanelActive());
		Assert.False(PanelSelectChapter.bePanelActive());
		// The level loads over several frames, so this polls until both the game panel and the
		// player exist instead of using a fixed wait.
		GameFixture.RunUntil(() => GamePanel.bePanelActive() && Player.self != null, 10);
		Assert.Equal(1, Data.self.selectChapterI);
	}

	[Fact]
	public void LevelGoalSendsABrokenTankToRepairAndAPlayerWithoutEnergyToTheEnergyPrompt()
	{
		GameFixture.BootToMainMenu();
		GameFixture.ToChapterMap();
		GameFixture.Run("click chapter1/btn", "wait 1");
		// Energy goes from 5 to 0; the refused start spends nothing and the goal panel stays open
		// under the energy prompt.
		EnargyMgr.self.updateEnargy(-5);
		GameFixture.Run("click Panellevelgoal(Clone)/btnStart", "wait 1");
		Assert.True(Open(PanelHeartTips.self));
		Assert.True(PanelLevelGoal.bePanelActive());
		Assert.Equal(0, EnargyMgr.self.curEnargy);

		GameFixture.Run("click PanelheartTips(Clone)/btnBack", "wait 1");
		EnargyMgr.self.updateEnargy(5);
		// Energy is refilled to 5 first, so the repair panel here comes from the tank's Hp of 0
		// alone, and no energy is spent.
		Data.self._savePlayers[Data.self.curPlayerI].Hp = 0;
		GameFixture.Run("click Panellevelgoal(Clone)/btnStart", "wait 1");
		Assert.True(Open(PanelGameRepair.self));
		Assert.Equal(5, EnargyMgr.self.curEnargy);
	}

	[Fact]
	public void TheGoalTheGarageOpensAfterAReplayPickIsTheNextChapterAndItsStartLoadsThatChapter()
	{
		GameFixture.BootToMainMenu();
		ClearChapterOne();
		EngineHost.RegisterScene("Chapter2", GameFixture.BuildLevelScene);
		GameFixture.ToChapterMap();
		// Chapter 1 picked for a replay, then the tank garage from the map and its start: the next chapter's goal.
		GameFixture.Run("click chapter1/btn", "wait 1", "click Panellevelgoal(Clone)/btnBack", "click PanelSelectChapter(Clone)/btnTank",
			"wait 1", "click PanelSelectTank(Clone)/btnStart", "wait 1");
		Assert.True(PanelLevelGoal.bePanelActive());
		Assert.Equal("拯救3波小动物", PanelLevelGoal.self.levelTarget.targetTX.text);
		GameFixture.Run("click Panellevelgoal(Clone)/btnStart");
		GameFixture.RunUntil(() => GamePanel.bePanelActive() && Player.self != null, 10);
		Assert.Equal(1, Data.self.selectChapterI);
	}

	[Fact]
	public void EnergyRefillsForTheTimeTheGameWasClosedAndIsBoughtForDiamonds()
	{
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs);
		EnargyMgr.self.updateEnargy(-3);
		// The game is closed, and opened again 700 s (two points and 100 s) after the refill clock started.
		PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-700).ToString(CultureInfo.InvariantCulture));
		EngineHost.Quit();
		GameFixture.BootToMainMenu(prefs);
		// From 5 - 3 = 2, 700 s at 300 s a point gives two points (4), and the 100 s into the
		// third leave 300 - 100 = 200 s; the range allows for time passing during boot.
		Assert.Equal(4, EnargyMgr.self.curEnargy);
		Assert.InRange(EnargyMgr.self.subTime, 195, 200);

		GameFixture.ToChapterMap();
		// With no diamonds the buy opens the top-up prompt and energy stays 4; with 15 diamonds
		// the buy spends 10, leaving 5, and raises energy to 5.
		GameFixture.Run("click PanelSelectChapter(Clone)/topCompent/enargyBtn", "wait 1", "click PanelheartTips(Clone)/btnBuy", "wait 1");
		Assert.True(PanelRMBTips.bePanelActive());
		Assert.Equal(4, EnargyMgr.self.curEnargy);
		GameFixture.Run("click PanelRMBTips(Clone)/btnBack", "wait 1");
		Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 15);
		GameFixture.Run("click PanelheartTips(Clone)/btnBuy", "wait 1");
		Assert.Equal(5, EnargyMgr.self.curEnargy);
		Assert.Equal(5, (int)Data.self.saveDiamond);
		Assert.False(Open(PanelHeartTips.self));
	}

	[Fact]
	public void ARefillClockSavedInAnotherDateFormatStartsAgainInsteadOfFailingEveryFrame()
	{
		// the clock was saved day first (13 December) and is read month first, as after a change of the device's locale
		string prefs = GameFixture.SavedPrefs(("curEnargy", 2));
		PlayerPrefs.SetString("beEnaryTime", "1");
		PlayerPrefs.SetString("startEnargyTime", "13/12/2026 10:00:00");
		GameFixture.BootToMainMenu(prefs);
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(2, EnargyMgr.self.curEnargy);
		// Day 13 cannot be read as a month, so the clock restarts: no exception, energy stays 2
		// and subTime is near a full 300 s period.
		Assert.InRange(EnargyMgr.self.subTime, 295, 300);
	}

	[Fact]
	public void StartingChapterOneSpawnsTheTankAndPlaneAtTheStartPointAndStartsTheLevel()
	{
		GameFixture.BootToMainMenu();
		EngineHost.RegisterScene("Chapter1", GameFixture.BuildLevelScene);
		GameFixture.ToChapterMap();
		GameFixture.Run("click chapter1/btn", "wait 1", "click Panellevelgoal(Clone)/btnStart", "wait 3");
		Assert.True(GamePanel.bePanelActive());
		// Only x is compared against the StartPoint that BuildLevelScene creates; the spawn height
		// may differ.
		Assert.Equal(GameObject.Find("StartPoint").transform.position.x, Player.self.transform.position.x);
		Assert.Equal(0, Player.self.id);
		Assert.Equal(0, FollowC.self.id);
		Assert.True(PanelStoryDialog.bePanelActive());
		// The opening dialog, the drive-in and the roles' lines, then the first tutorial (move) and the start.
		GameFixture.RunUntil(() => ChapterMgr.self.GameStart, 60);
		Assert.False(Data.self.beBtnDisable);
		Assert.Equal(TeachEnum.Teach_Move, PanelTeach.self.teachEnum);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheGamePanelsHeadIsTheSelectedTanks()
	{
		GameFixture.BootToMainMenu();
		var go = new GameObject("head");
		// The object is kept inactive until curPlayerI is 1, so the head sprite is chosen on
		// activation with index 1.
		go.SetActive(false);
		HeadIma head = go.AddComponent<HeadIma>();
		head.headIma = go.AddComponent<UnityEngine.UI.Image>();
		head.curHpIma = new GameObject("hp").AddComponent<UnityEngine.UI.Image>();
		head.curAngleIma = new GameObject("angle").AddComponent<UnityEngine.UI.Image>();
		// Sprite has no public constructor, so Activator.CreateInstance with nonPublic true builds
		// the two sprites the head chooses from.
		head.headSprite = new[] { (Sprite)Activator.CreateInstance(typeof(Sprite), true), (Sprite)Activator.CreateInstance(typeof(Sprite), true) };
		Data.self.curPlayerI = 1;
		go.SetActive(true);
		Assert.Same(head.headSprite[1], head.headIma.sprite);
	}

	[Fact]
	public void WinningCreditsTheRewardsTheStarsAndTheFirstClearAndNextGoesToTheTankGarage()
	{
		GameFixture.BootToMainMenu();
		ClearChapterOne();
		EnterChapterTwo();
		int coins = Data.self.saveCoin;
		int diamonds = Data.self.saveDiamond;
		// The win is called directly instead of playing through the level's waves.
		GamePanel.self.showGameWin();
		GameFixture.RunUntil(() => PanelGameSuccess.bePanelActive(), 10);
		SettleReward reward = PanelGameSuccess.self.settleReward;
		// The coin reward varies between 105 and 124, so totals are checked against the counts
		// saved before the win.
		Assert.InRange(reward.gameItems[0].itemNum, 105, 124);
		Assert.Equal(coins + reward.gameItems[0].itemNum, (int)Data.self.saveCoin);
		Assert.Equal(diamonds + 5, (int)Data.self.saveDiamond);
		Assert.InRange(Data.self.tankDebris[2], 1, 3);
		Assert.Equal(1, Data.self.savePassChapterI);
		Assert.Equal(3, Data.self.chapterStars[1]);
		// Energy is 5 again after the point spent on start.
		Assert.Equal(5, EnargyMgr.self.curEnargy);
		Assert.Equal(1, PlayerPrefs.GetInt("savePassChapterI"));

		// Next only works once canClick is true, so the test waits for it.
		GameFixture.RunUntil(() => PanelGameSuccess.self.canClick, 10);
		GameFixture.Run("click PanelSuccess(Clone)/btnNext", "wait 3");
		Assert.Equal("Clear", GameStart.SceneName);
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(GamePanel.bePanelActive());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheFirstDeathRelivesFreeThroughTheTutorialThenAReliveCostsCoins()
	{
		GameFixture.BootToMainMenu();
		ClearChapterOne();
		EnterChapterTwo();
		// 100000 damage kills the tank whatever its Hp.
		Player.self.SetReceiveAttack(100000, Vector3.zero, false);
		GameFixture.Run("wait 1");
		Assert.True(PanelGameRelive.bePanelActive());
		Assert.Equal(0f, Time.timeScale);
		// The death tutorial: a free upgrade, back, then the free relive.
		GameFixture.Run("click teachParent/btnUpLv", "wait 1", "click teachParent/btnUPLV", "wait 1",
			"click teachParent/btnBack", "wait 1", "click teachParent/btnRepair", "wait 1");
		Assert.False(PanelGameRelive.bePanelActive());
		Assert.False(Player.self.isDead);
		Assert.Equal(2, (int)Data.self._savePlayers[0].level);
		// The free upgrade takes the tank to level 2, whose max Hp is 100 + 20 * 2 = 140, and the
		// free relive restores it fully with no coins spent.
		Assert.Equal(140, Player.self.curHp);
		Assert.Equal(0, (int)Data.self.saveCoin);
		Assert.Equal(1f, Time.timeScale);

		GameFixture.Run("wait 6");
		Player.self.SetReceiveAttack(100000, Vector3.zero, false);
		GameFixture.Run("wait 1", "click PanelGameRelive(Clone)/btnRepair", "wait 1");
		Assert.True(PanelRMBTips.bePanelActive());
		Assert.True(Player.self.isDead);
		GameFixture.Run("click PanelRMBTips(Clone)/btnBack", "wait 1");
		Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 2500);
		GameFixture.Run("click PanelGameRelive(Clone)/btnRepair", "wait 1");
		Assert.False(Player.self.isDead);
		// 2500 coins minus the relive leaves 500, so this relive costs 2000; curReviveNum 2 counts
		// the free relive and this one.
		Assert.Equal(500, (int)Data.self.saveCoin);
		Assert.Equal(2, Data.self.curReviveNum);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FailingSavesTheDeadTankAndReturnsThroughClearToTheTankGarage()
	{
		GameFixture.BootToMainMenu();
		ClearChapterOne();
		// A player who has been through the death tutorial before.
		TeachMgr.self.setTeachTimes(TeachEnum.Teach_Dead_UP, -2);
		EnterChapterTwo();
		Player.self.SetReceiveAttack(100000, Vector3.zero, false);
		GameFixture.Run("wait 1", "click PanelGameRelive(Clone)/btnBack", "wait 1");
		Assert.True(PanelGameFail.bePanelActive());
		Assert.False(PanelGameRelive.bePanelActive());
		Assert.False(ChapterMgr.self.GameStart);
		Assert.Equal(0, (int)Data.self._savePlayers[0].Hp);
		// The default -1 tells a missing key apart from a saved Hp of 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Player0Hp", -1));
		Assert.Equal(0f, Time.timeScale);

		GameFixture.Run("click PanelFail(Clone)/btnNext", "wait 3");
		Assert.Equal("Clear", GameStart.SceneName);
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(PanelGameFail.bePanelActive());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PauseStopsTimeContinueResumesAndQuitReturnsToTheTankGarage()
	{
		GameFixture.BootToMainMenu();
		ClearChapterOne();
		EnterChapterTwo();
		// stopGame and continueGame are called directly; they toggle stopPanel and set the time
		// scale to 0 and back to 1.
		GamePanel.self.stopGame();
		Assert.True(GamePanel.self.stopPanel.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		GamePanel.self.continueGame();
		Assert.False(GamePanel.self.stopPanel.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		GamePanel.self.stopGame();
		GamePanel.self.reStartGame();
		// Confirming the back-to-menu tip ends the level (isGameOver) and goes through the Clear
		// scene to the tank garage.
		GameFixture.Run("click backMainMenuTip/btnOK", "wait 3");
		Assert.True(Data.self.isGameOver);
		Assert.Equal("Clear", GameStart.SceneName);
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(GamePanel.bePanelActive());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary> The saved progress of a player who has cleared chapter 1. </summary>
	static void ClearChapterOne()
	{
		// savePassChapterI holds the zero-based index of the last cleared chapter; SetSaveData
		// writes it to prefs.
		Data.self.savePassChapterI = 0;
		Data.self.SetSaveData();
	}

	/// <summary>
	/// Chapter 2 from the map's start button (it has no opening dialog or tutorial), played until the level has
	/// started (ChapterMgr.GameStart).
	/// </summary>
	static void EnterChapterTwo()
	{
		// The scene must be registered before the start click so the level load builds its start
		// point and camera.
		EngineHost.RegisterScene("Chapter2", GameFixture.BuildLevelScene);
		GameFixture.ToChapterMap();
		GameFixture.Run("click PanelSelectChapter(Clone)/btnStart", "wait 1", "click Panellevelgoal(Clone)/btnStart");
		GameFixture.RunUntil(() => ChapterMgr.self.GameStart, 60);
	}

	static bool Open(Component panel)
	{
		// A panel's self may be null if it was never created, which counts as closed.
		return panel != null && panel.gameObject.activeSelf;
	}
}
