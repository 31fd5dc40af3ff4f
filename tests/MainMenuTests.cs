/*
 * Boots the game to its main menu through GameFixture and checks each menu path end to end. These
 * are the buttons that open panels or request the quit, the seven-day login, the offline reward,
 * the options, CD keys, the messages the platform sends to AldeniaManager, progress kept across
 * boots, the server's switches and the InitSet build switches. Tests act through fixture commands
 * (click, press, key, type, wait) and EngineHost.SendMessage. They then read saved values through
 * Data.self and PlayerPrefs, panel state and the recorded SDK calls. Boots given the same prefs
 * carry the save from one start to the next, while NewPrefs gives a fresh save.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using SdkAPI = com.joym.gamecenter.sdk.offline.api.SdkAPI;
using SDK360API = com.dorteza.sdk360.api.SDK360API;
using PaymentJoy = com.dorteza.PaymentSdkV2.PaymentJoy;

// The main menu's jobs: its buttons, the seven-day login, the offline reward, options, CD key,
// the platform's grants and pages, the saved progress and the server's switches.
public class MainMenuTests
{
	/// <summary>
	/// Each data entry is three numbers joined by underscores; as the tests below show, 1_2_500
	/// grants 500 coins and 3_1_5 unlocks up to chapter 5.
	/// </summary>
	const string AcceptedKey = "{\"status\":1,\"data\":[\"1_2_500\",\"1_12_1\",\"3_1_5\"]}";

	/// <summary>
	/// Options, seven-day login, CD key and start each open their panel; the menu's back button
	/// then requests the quit instead of closing a panel.
	/// </summary>
	[Fact]
	public void MenuButtonsOpenTheirPanelsAndExitEndsTheProgram()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		// With no server or build switch set, the lottery button stays hidden; the two switch
		// tests below turn it on.
		Assert.False(PanelMainMenu.self.btnLottery.gameObject.activeSelf);

		GameFixture.Run("click btnOption");
		Assert.True(PanelGameOption.self.gameObject.activeSelf);
		// One frame passes so the option panel's close takes effect before the next click, as the
		// options test also needs before PanelGameOption.self reads null.
		GameFixture.Run("press PanelGameOption.BtnBack", "frames 1", "click btnLogin");
		Assert.True(PanelSevenLogin.bePanelActive());
		GameFixture.CloseLogin();
		GameFixture.Run("click btnCDKey");
		Assert.True(PanelMainMenu.self.cdKeyPanel.gameObject.activeSelf);
		GameFixture.Run("press CDKeyPanel.closePanel", "click btnStartTF", "wait 1");
		Assert.True(PanelSelectTank.bePanelActive());

		GameFixture.Run("click PanelSelectTank(Clone)/btnBack", "wait 1", "click btnBackTF");
		Assert.False(PanelSelectTank.bePanelActive());
		Assert.True(EngineHost.QuitRequested);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Claiming adds 500 coins and saves a claim count of 1 with today's day of year; getting again
	/// after reopening the panel the same day changes neither.
	/// </summary>
	[Fact]
	public void SevenDayLoginGrantsTodaysRewardOnce()
	{
		GameFixture.BootToMainMenu();
		GameFixture.Run("wait 2");
		Assert.True(PanelSevenLogin.bePanelActive());

		GameFixture.Run("click PanelSevenLogin(Clone)/btnGet", "wait 2");
		Assert.Equal(500, (int)Data.self.saveCoin);
		Assert.Equal(1, PlayerPrefs.GetInt("saveGetLoginRewardNum"));
		// The day is saved as DayOfYear, which the next test uses to set the last claim to
		// yesterday by subtracting one.
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("saveGetLoginRewardDay"));
		Assert.False(PanelSevenLogin.bePanelActive());

		GameFixture.Run("click btnLogin", "wait 2", "click PanelSevenLogin(Clone)/btnGet", "wait 2");
		Assert.Equal(500, (int)Data.self.saveCoin);
		Assert.Equal(1, PanelSevenLogin.saveGetLoginRewardNum);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A VIP claim pays the day's coins twice: with two days claimed, the third day gives 2 * 1000.
	/// A second VIP claim the same day pays nothing and shows the already-claimed toast.
	/// </summary>
	[Fact]
	public void SevenDayLoginDoublesForVipAndDaySevenOfTheFirstWeekUnlocksTheTank()
	{
		// A VIP player who claimed two days, the last one yesterday.
		string prefs = GameFixture.SavedPrefs(("saveGetLoginRewardNum", 2), ("saveGetLoginRewardDay", DateTime.Now.DayOfYear - 1), ("saveVip1", 1));
		GameFixture.BootToMainMenu(prefs);
		GameFixture.Run("wait 2", "click PanelSevenLogin(Clone)/btnVipGet");
		Assert.Equal(2 * 1000, (int)Data.self.saveCoin);
		GameFixture.Run("wait 2", "click btnLogin", "wait 2", "click PanelSevenLogin(Clone)/btnVipGet");
		Assert.Equal(2000, (int)Data.self.saveCoin);
		Assert.True(GameFixture.Shown("您已领取，请明日继续！"));

		// Six days claimed in the first week: the seventh unlocks tank 2 instead of paying its coins.
		prefs = GameFixture.SavedPrefs(("saveGetLoginRewardNum", 6), ("saveGetLoginRewardDay", DateTime.Now.DayOfYear - 1));
		GameFixture.BootToMainMenu(prefs);
		GameFixture.Run("wait 2", "click PanelSevenLogin(Clone)/btnGet");
		// The seventh-day reward unlocks at level 1 the tank that _TankParm.banshee indexes, saved
		// as Player2Level, and adds no coins.
		Assert.Equal(1, (int)Data.self._savePlayers[(int)Constant._TankParm.banshee].level);
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Level"));
		Assert.Equal(0, (int)Data.self.saveCoin);
		Assert.Equal(7, PanelSevenLogin.saveGetLoginRewardNum);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OfflineRewardGrantsItsCoinsOnce()
	{
		// A device with no network: the offline reward opens instead of the seven-day login.
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs, null, GameFixture.Offline);
		Assert.False(PanelSevenLogin.bePanelActive());
		Assert.True(PanelOnlineReward.self.gameObject.activeSelf);
		GameFixture.Run("press PanelOnlineReward.BtnReward");
		// its word toast: the words rise by 100 with their part, then fade and go back to the pool
		PanelShowTips tips = UiMgr.self.panelShowTips;
		// Several pooled word toasts can sit under the tips panel; the one with text is the one
		// just shown.
		ShowWordTips word = tips.GetComponentsInChildren<ShowWordTips>().First(w => w.wordTip.text.Length > 0);
		Assert.Equal("领取成功", word.wordTip.text);
		float y = word.wordTip.transform.position.y;
		GameFixture.Run("wait 0.5");
		// Half a second later the words have risen by 100, compared to three decimal places.
		Assert.Equal(y + 100, word.wordTip.transform.position.y, 3);
		Assert.Equal(100, (int)Data.self.saveCoin);
		Assert.False(PanelOnlineReward.self.gameObject.activeSelf);
		Assert.True(PanelSevenLogin.bePanelActive());
		// After 2.5 more seconds the tips panel is inactive and the word toast has gone back to
		// the pool, inactive in the hierarchy.
		GameFixture.Run("wait 2.5");
		Assert.False(tips.gameObject.activeSelf);
		Assert.False(word.gameObject.activeInHierarchy);
		// The run is quit before booting again with the same prefs.
		GameFixture.Run("quit");

		// The next start (still offline) shows the panel again, but its coins were given.
		GameFixture.BootToMainMenu(prefs, null, GameFixture.Offline);
		// hasGetOnlineReward is read back from the save, so the second press grants nothing and
		// shows the already-claimed toast.
		Assert.True(PanelOnlineReward.hasGetOnlineReward);
		GameFixture.Run("press PanelOnlineReward.BtnReward", "frames 1");
		Assert.Equal(100, (int)Data.self.saveCoin);
		Assert.True(GameFixture.Shown("在线奖励已领取"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OptionsSwitchTheSoundAndShowTheSdkTexts()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnOption");
		PanelGameOption option = PanelGameOption.self;
		Assert.True(option.musicOn.gameObject.activeSelf);

		// Music off clears beAllSoundPlay, sets the background source's volume to 0 and swaps the
		// on and off icons.
		GameFixture.Run("press PanelGameOption.BtnMusic");
		Assert.False(SoundEffectMgr.self.beAllSoundPlay);
		Assert.Equal(0f, SoundEffectMgr.self.bgAS.volume);
		Assert.True(option.musicOff.gameObject.activeSelf);
		Assert.False(option.musicOn.gameObject.activeSelf);
		GameFixture.Run("press PanelGameOption.BtnMusic");
		Assert.True(SoundEffectMgr.self.beAllSoundPlay);
		Assert.True(option.musicOn.gameObject.activeSelf);

		Assert.False(option.panelHelp.gameObject.activeSelf);
		GameFixture.Run("press PanelGameOption.BtnHelp");
		Assert.NotEmpty(option.panelHelp.helpTF.text);
		// The help and about texts come from Payment.self, so the panel shows exactly what Payment
		// returns.
		Assert.Equal(Payment.self.GetHelp(), option.panelHelp.helpTF.text);
		// the back key closes the page, not the options
		GameFixture.Run("key Escape", "wait 1", "press PanelGameOption.BtnAbout");
		Assert.False(option.panelHelp.gameObject.activeSelf);
		Assert.True(option.gameObject.activeSelf);
		Assert.Equal(Payment.self.GetAbout(), option.panelAbout.aboutText.text);
		GameFixture.Run("key Escape", "wait 1");
		Assert.False(option.panelAbout.gameObject.activeSelf);

		GameFixture.Run("press PanelGameOption.BtnBack", "frames 1");
		// After back and one frame the static self reads null, and the options button builds the
		// panel anew.
		Assert.Null(PanelGameOption.self);
		GameFixture.Run("click btnOption");
		Assert.True(PanelGameOption.self.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelAndTheGameRunsOn()
	{
		GameFixture.BootToMainMenu();
		// Escape closes the topmost panel: first the seven-day login over the menu, later the
		// plane garage back to the tank garage, with no quit requested.
		GameFixture.Run("wait 2", "key Escape", "wait 1");
		Assert.False(PanelSevenLogin.bePanelActive());

		GameFixture.Run("click btnStartTF", "wait 1", "click btnStart", "wait 1");
		Assert.True(PanelSelectPlane.bePanelActive());
		GameFixture.Run("key Escape", "wait 1");
		Assert.False(PanelSelectPlane.bePanelActive());
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(EngineHost.QuitRequested);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CdKeysAreRefusedByTheServerAndAnAcceptedAnswerGrantsItsItems()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		CDKeyPanel panel = PanelMainMenu.self.cdKeyPanel;
		// Pressing the callback with no key typed answers as a refused key: the error toast shows
		// and the panel closes.
		GameFixture.Run("click btnCDKey", "press CDKeyPanel.getCdKeyBack");
		Assert.True(GameFixture.Shown("兑换码错误！"));
		Assert.False(panel.gameObject.activeSelf);
		GameFixture.Run("click btnCDKey", "type cdkeyInput TANK2024", "press CDKeyPanel.getCdKeyBack");
		// The typed key goes out with the name of the callback, getCdkeyBack, that the answer
		// comes back to.
		Assert.Contains(SdkAPI.JavaName + ".getCDKeyT(\"TANK2024\", \"getCdkeyBack\")", SdkAPI.Calls);
		// The device answers this key as refused too, so the error toast has been shown twice and
		// no coins are added.
		Assert.Equal(2, GameFixture.ShownCount("兑换码错误！"));
		Assert.Equal(0, (int)Data.self.saveCoin);

		// The server's accepting answer: 500 coins, tank 1 (code 12) and the chapters up to 5.
		EngineHost.SendMessage("AldeniaManager", "getCdkeyBack", AcceptedKey);
		Assert.Equal(500, (int)Data.self.saveCoin);
		Assert.Equal(1, (int)Data.self._savePlayers[1].level);
		// Unlocking up to chapter 5 saves savePassChapterI as 3, the zero-based index of chapter
		// 4, the last one passed.
		Assert.Equal(3, Data.self.savePassChapterI);
		Assert.True(GameFixture.Shown("恭喜您获得金币X500," + Constant.self.tankNamesStr[1] + ",解锁到第5关"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePlatformGrantsItemsOnlyWithStatusOneAndItsDiscountOfferOnlyWhenPaid()
	{
		GameFixture.BootToMainMenu();
		// The platform's messages, as the device sends them: a status other than 1 grants nothing; of a list granted,
		// only the item entries (type 1) count, not a chapter unlock (type 3).
		EngineHost.SendMessage("AldeniaManager", "addUserItem", "{\"status\":0,\"data\":[\"1_2_500\"]}");
		EngineHost.SendMessage("AldeniaManager", "giveUserReward", "{\"status\":2,\"data\":[\"1_1_30\"]}");
		Assert.Equal(0, (int)Data.self.saveCoin);
		Assert.Equal(0, (int)Data.self.saveDiamond);
		EngineHost.SendMessage("AldeniaManager", "addUserItem", "{\"status\":1,\"data\":[\"1_2_500\",\"3_1_5\"]}");
		EngineHost.SendMessage("AldeniaManager", "giveUserReward", "{\"status\":1,\"data\":[\"1_1_30\"]}");
		Assert.Equal(500, (int)Data.self.saveCoin);
		Assert.Equal(30, (int)Data.self.saveDiamond);
		// The type 3 entry was skipped, so savePassChapterI keeps -1, its value when no chapter is
		// passed.
		Assert.Equal(-1, Data.self.savePassChapterI);

		// A discount offer is charged at its charge point: unpaid it grants nothing, paid its goods.
		const string offer = "{\"chargeId\":13,\"data\":\"1_2_1000,1_1_5\"}";
		EngineHost.SendMessage("AldeniaManager", "discount", offer);
		// Unpaid, billing answers "2" and no goods are added; with BuyPaid billing answers "1" and
		// both entries are granted, 1000 coins and 5 diamonds.
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(13) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.Equal(500, (int)Data.self.saveCoin);
		GameFixture.BuyPaid(() => EngineHost.SendMessage("AldeniaManager", "discount", offer));
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(13) -> \"1\"", PaymentJoy.Calls.Last());
		Assert.Equal(1500, (int)Data.self.saveCoin);
		Assert.Equal(35, (int)Data.self.saveDiamond);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlatformPagesReachTheirSdkCallsAndTheMenuStays()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		SdkAPI.Calls.Clear();
		GameFixture.Run("click btnEmail", "click btnService", "click btnActivity");
		Assert.Contains(SdkAPI.JavaName + ".getMailPage()", SdkAPI.Calls);
		Assert.Contains(SdkAPI.JavaName + ".showKefu()", SdkAPI.Calls);
		Assert.Contains(SdkAPI.JavaName + ".getActivityPage()", SdkAPI.Calls);
		Assert.True(GameFixture.Shown("暂无活动，敬请期待！"));
		// After the three page calls the menu is still active and clickable.
		Assert.True(PanelMainMenu.bePanelActive() && PanelMainMenu.self.canClick);

		// The 360 build, whose SDK component sits with the other SDK objects: its button logs in.
		GameFixture.BootToMainMenu(GameFixture.NewPrefs(), () =>
		{
			InitSet.self.buildChannel = BuildChannnel.QH_360;
			// The setup action runs before the menu starts, so the channel and the SanLiuLing
			// component are in place when it builds its buttons.
			AldeniaManager.self.gameObject.AddComponent<SanLiuLing>();
		});
		SDK360API.Calls.Clear();
		GameFixture.CloseLogin();
		GameFixture.Run("click btn360TF");
		Assert.Contains(SDK360API.JavaName + ".isLandScapeLogin(true)", SDK360API.Calls);
		// LoginQHSuccess, sent with no argument, hides the login button and saves beLogin360 as 1.
		EngineHost.SendMessage("AldeniaManager", "LoginQHSuccess", null);
		Assert.False(PanelMainMenu.self.btn360TF.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("beLogin360"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ProgressWrittenInARunIsThereAfterExitAndANewStart()
	{
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs);
		GameFixture.Run("wait 2", "click PanelSevenLogin(Clone)/btnGet", "wait 2");
		EngineHost.SendMessage("AldeniaManager", "getCdkeyBack", AcceptedKey);
		GameFixture.Run("click btnBackTF");
		Assert.True(EngineHost.QuitRequested);

		GameFixture.BootToMainMenu(prefs);
		Assert.False(InitSet.self.beClearAllData);
		// The coins are 500 from the day-one login plus 500 from the accepted key.
		Assert.Equal(500 + 500, (int)Data.self.saveCoin);
		Assert.Equal(1, (int)Data.self._savePlayers[1].level);
		// After the reload the tank unlocked by the key has Hp equal to its MaxHp.
		Assert.Equal(Data.self._savePlayers[1].MaxHp, Data.self._savePlayers[1].Hp);
		Assert.Equal(3, Data.self.savePassChapterI);
		Assert.Equal(1, PanelSevenLogin.saveGetLoginRewardNum);
		Assert.False(PanelSevenLogin.bePanelActive());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ServerSwitchesAreSetByThePacksListAndThenByTheChannelRules()
	{
		// The server's answer to getPacksListT (the device setting), in the 4399 build.
		string answer = "{\"param\":{\"RandomControl\":\"1\",\"is4399\":\"1\",\"bePopTwice\":\"0\",\"ShowBigGold\":\"1\","
			+ "\"LimitPass\":\"1\",\"SmallBtUI\":\"2\",\"datetime\":\"2024-05-01 10:00:00\"}}";
		// The channel and the packs list answer are set in the boot's setup action, before
		// AldeniaManager reads them.
		GameFixture.BootToMainMenu(GameFixture.NewPrefs(), () =>
		{
			InitSet.self.buildChannel = BuildChannnel.V_4399;
			SdkAPI.PacksList = answer;
		});
		AldeniaManager am = AldeniaManager.self;
		Assert.True(am.RandomControl && am.is4399 && am.ShowBigGold);
		Assert.False(am.bePopTwice || am.ShowBtUI || am.beLaborDay);
		Assert.Equal(2, am.SmallBtUI);
		Assert.Equal("2024-05-01 10:00:00", am.dataTime);
		// initPusePaymentData: no CM SIM on the device stand-in, so no pass limit.
		Assert.False(am.LimitPass);

		// With these switches set, the lottery and btn4399 buttons show; btn4399 opens the sign
		// page and the lottery button opens its panel.
		Assert.True(PanelMainMenu.self.btnLottery.gameObject.activeSelf);
		Assert.True(PanelMainMenu.self.btn4399.gameObject.activeSelf);
		SdkAPI.Calls.Clear();
		GameFixture.CloseLogin();
		GameFixture.Run("click btn4399", "click btnLottery");
		Assert.Contains(SdkAPI.JavaName + ".getSignPage()", SdkAPI.Calls);
		Assert.True(PanelLotteryModule.bePanelActive());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BuildSwitchesOfInitSetTakeEffect()
	{
		// beClearAllData: the save is wiped at the start
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("Coin", 500)), () => InitSet.self.beClearAllData = true);
		Assert.Equal(0, (int)Data.self.saveCoin);

		// popUpPayment turns the sales switches on, beTestBWC the special offers, passAllChapter shows the endless
		// button, LimitLuckNum sets the finds a day
		GameFixture.BootToMainMenu(null, () =>
		{
			InitSet.self.popUpPayment = true;
			InitSet.self.beTestBWC = true;
			InitSet.self.passAllChapter = true;
			InitSet.self.LimitLuckNum = 2;
		});
		AldeniaManager am = AldeniaManager.self;
		// popUpPayment and beTestBWC turn on all of these switches together.
		Assert.True(am.RandomControl && am.bePopRole && am.beStationBuy && am.beGetBWC && PanelBuyMonth.BeShowBuyMonthGift);
		Assert.True(PanelMainMenu.self.btnLottery.gameObject.activeSelf);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click PanelSelectTank(Clone)/btnFindTreasure", "wait 1");
		// LimitLuckNum 2 shows as the day's count of normal finds.
		Assert.Equal("今日还可普通寻宝2次", PanelLucky.self.nomalLimitNum.text);
		GameFixture.Run("click Lucky(Clone)/btnBack", "click PanelSelectTank(Clone)/btnStart", "wait 2",
			"click PanelSelectPlane(Clone)/btnStart", "wait 5");
		Assert.True(PanelSelectChapter.self.btnWuJin.gameObject.activeSelf);

		// beCloseBWC wins over beTestBWC
		GameFixture.BootToMainMenu(null, () =>
		{
			InitSet.self.beTestBWC = true;
			InitSet.self.beCloseBWC = true;
		});
		Assert.False(AldeniaManager.self.beGetBWC);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Press commands that name payment results, CD-key answers or save updates rather than button
	/// bindings reach nothing: no charge is recorded and no coins, diamonds or tank levels change.
	/// </summary>
	[Fact]
	public void TypedCommandsReachOnlyTheButtonBindingsAndGrantNothing()
	{
		GameFixture.BootToMainMenu();
		PaymentJoy.Calls.Clear();
		GameFixture.Run("press PaymentData.BuyPaymentItem 13", "press Payment.handleResult 1", "press PanelGiftQGLW.BuyBack",
			"press AldeniaManager.getCdkeyBack " + AcceptedKey, "press Data.upateGameSaveData Coins 20000");
		Assert.Empty(PaymentJoy.Calls);
		Assert.Equal(0, (int)Data.self.saveCoin);
		Assert.Equal(0, (int)Data.self.saveDiamond);
		Assert.Equal(0, (int)Data.self._savePlayers[1].level);
		Assert.Empty(EngineHost.Exceptions);
	}
}
