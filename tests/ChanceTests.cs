using System;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using com.joym.gamecenter.sdk.offline.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Chance and exchange: the lucky treasure, the lottery wheel and the flower exchange, driven by the host's
// commands. The rolls are read from what the panels show, or seeded through UnityEngine.Random.
public class ChanceTests
{
	// The platform server's answer to getPacksListT, as the device setting gives it: the wheel's switch and the server day.
	static Action ServerDay(string day)
	{
		return () => SdkAPI.PacksList = "{\"param\":{\"RandomControl\":\"1\",\"datetime\":\"" + day + "\"}}";
	}

	/// <summary> The login closed, the tank garage's treasure button. </summary>
	static void ToTreasure()
	{
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click PanelSelectTank(Clone)/btnFindTreasure", "wait 1");
	}

	[Fact]
	public void LuckyFindPaysItsCostAndCreditsTheRolledReward()
	{
		GameFixture.BootToMainMenu();
		ToTreasure();
		GameFixture.Run("click Lucky(Clone)/btnFind");
		// A new player has no coins: refused, with the top-up prompt; paid, it gives 6000 coins.
		Assert.True(PanelRMBTips.bePanelActive());
		Assert.Equal(0, PanelLucky.curNomalLuckLimitNum);
		GameFixture.BuyPaid("click PanelRMBTips(Clone)/btnBuy");
		Assert.Equal(6000, (int)Data.self.saveCoin);

		// The first normal find ever pays 2000 and gives the first reward, 500 coins.
		GameFixture.Run("click Lucky(Clone)/btnFind", "wait 2");
		PanelLuckyGet get = PanelLuckyGet.self;
		Assert.Equal("X500", get.rewardItemNum[0].text);
		Assert.Equal(4500, (int)Data.self.saveCoin);

		// Again: 2000 more, and the rolled reward it shows is the one credited.
		GameFixture.Run("click PanelLuckyGet(Clone)/btnFindAgain", "wait 2");
		RewardDatas got = LuckyData.self.nomalRewardDatas.Single(r => "X" + r.rewardNums == get.rewardItemNum[0].text
			&& Constant.getItemImg(r.rewardType) == get.rewardItemImg[0].sprite);
		Assert.Equal(2500 + Of(got.rewardType, got.rewardNums, Constant.T_IitemType.Coins), (int)Data.self.saveCoin);
		Assert.Equal(Of(got.rewardType, got.rewardNums, Constant.T_IitemType.Diamonds), (int)Data.self.saveDiamond);
		Assert.Equal(Of(got.rewardType, got.rewardNums, Constant.T_IitemType.Debris_Role1_3_TTC), Data.self.tankDebris[2]);
		Assert.Equal("今日还可普通寻宝3次", PanelLucky.self.nomalLimitNum.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LuckyFindsStopAtTheDailyLimitUntilANewDay()
	{
		string prefs = GameFixture.SavedPrefs(("Coin", 2000), ("Diamond", 100), ("curNomalLuckLimitNum", 5), ("curSpeicalLuckLimitNum", 5));
		PlayerPrefs.SetFloat("lastNomalLuckDayTm", DateTime.Now.DayOfYear);
		GameFixture.BootToMainMenu(prefs);
		ToTreasure();
		GameFixture.Run("click Lucky(Clone)/btnFind", "click Lucky(Clone)/btnSpecialFind");
		Assert.Equal("今日普通寻宝次数已达上限", PanelLucky.self.nomalLimitNum.text);
		Assert.True(GameFixture.Shown("今日神秘夺宝次数已达上限"));
		Assert.False(PanelLuckyGet.bePanelActive());
		Assert.Equal(2000, (int)Data.self.saveCoin);

		// Another day saved: both counts start again; a special find pays 100 diamonds for 10 rewards.
		PlayerPrefs.SetFloat("lastNomalLuckDayTm", DateTime.Now.DayOfYear - 1);
		GameFixture.Run("click Lucky(Clone)/btnBack", "click PanelSelectTank(Clone)/btnFindTreasure",
			"click Lucky(Clone)/btnSpecialFind", "wait 5");
		Assert.Equal(0, PanelLucky.curNomalLuckLimitNum);
		Assert.Equal(1, PanelLucky.curSpeicalLuckLimitNum);
		PanelLuckyGet get = PanelLuckyGet.self;
		Assert.Equal(10, get.rewardItems.Count(t => t.gameObject.activeSelf));
		Assert.Equal(Shown(get, Constant.T_IitemType.Diamonds), (int)Data.self.saveDiamond);
		Assert.Equal(2000 + Shown(get, Constant.T_IitemType.Coins), (int)Data.self.saveCoin);
	}

	[Fact]
	public void LotteryFirstSpinIsFreeAndTheNextPaysItsTier()
	{
		GameFixture.BootToMainMenu(null, ServerDay("2024-12-14"));
		GameFixture.CloseLogin();
		GameFixture.Run("click btnLottery", "wait 2");
		PanelLotteryModule wheel = PanelLotteryModule.self;
		Assert.Equal("本次免费", wheel.costBtnTF.costTX.text);
		// The first spin ever stops on slot 4: 2000 coins.
		Assert.Equal("X2000", Spin());
		Assert.Equal(2000, (int)Data.self.saveCoin);

		// The second costs 1000 coins, paid before it turns; the slot it stops on is credited.
		GameFixture.Run("wait 3");
		Assert.Equal("1000", wheel.costBtnTF.costCoinsNum.text);
		GameFixture.Run("click PanelLotteryModule(Clone)/btnStart");
		Assert.Equal(1000, (int)Data.self.saveCoin);
		string shown = Reward();
		LotteryModuleRewardItem got = wheel.rewardShown.Single(r => "X" + r.getNum == shown
			&& Constant.getItemImg(r.itemType) == PanelLotteryGet.self.rewardItemIMG.sprite);
		Assert.Equal(1000 + Of(got.itemType, got.getNum, Constant.T_IitemType.Coins), (int)Data.self.saveCoin);
		Assert.Equal(Of(got.itemType, got.getNum, Constant.T_IitemType.Diamonds), (int)Data.self.saveDiamond);
		Assert.Equal(Of(got.itemType, got.getNum, Constant.T_IitemType.Debris_Role1_4_ZDC), Data.self.tankDebris[3]);
		Assert.Equal(2, PlayerPrefs.GetInt("getHasLotteryNum"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LotteryRefusesWhenShortOrCappedAndANewServerDayIsFreeAgain()
	{
		// Three spins taken on server day 2024-12-14 (the fourth costs 50 diamonds); four of today's five.
		string prefs = GameFixture.SavedPrefs(("getHasLotteryNum", 3), ("allGetLotteryNumSum", 3), ("beHasGetFirstLottery", 1), ("lotteryLimitNum", 4));
		PlayerPrefs.SetString("curDataTime_Lottery", "2024-12-14");
		PlayerPrefs.SetFloat("lastLotteryDayTm", DateTime.Now.DayOfYear);
		GameFixture.BootToMainMenu(prefs, ServerDay("2024-12-14"));
		GameFixture.CloseLogin();
		GameFixture.Run("click btnLottery", "wait 2", "click PanelLotteryModule(Clone)/btnStart");
		// Short: the top-up prompt, nothing spun; unpaid, it closes.
		Assert.True(PanelRMBTips.bePanelActive());
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy", "wait 8");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(13) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.False(PanelLotteryGet.bePanelActive());
		Assert.Equal(3, PlayerPrefs.GetInt("getHasLotteryNum"));

		// The next start on the server's next day: the day's spins start again, so this one is free.
		GameFixture.BootToMainMenu(prefs, ServerDay("2024-12-15"));
		GameFixture.CloseLogin();
		GameFixture.Run("click btnLottery", "wait 2");
		Assert.Equal("本次免费", PanelLotteryModule.self.costBtnTF.costTX.text);
		Spin();
		Assert.Equal("2024-12-15", PlayerPrefs.GetString("curDataTime_Lottery"));
		Assert.Equal(1, PlayerPrefs.GetInt("getHasLotteryNum"));

		// That was today's fifth: the next is refused by the daily cap, before any cost.
		GameFixture.Run("wait 3", "click PanelLotteryModule(Clone)/btnStart");
		Assert.True(GameFixture.Shown("今日抽奖次数已达上限"));
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(1, PlayerPrefs.GetInt("getHasLotteryNum"));
	}

	[Fact]
	public void AFailedPaymentOpensTheWheelOnlyWithTheServerSwitchAndALowRoll()
	{
		GameFixture.BootToMainMenu();
		// A release build with no server switch: no wheel button on the menu.
		Assert.False(PanelMainMenu.self.btnLottery.gameObject.activeSelf);
		ToTreasure();
		int low = SeedRolling(r => r < 50);
		int high = SeedRolling(r => r >= 50);
		Assert.False(FailedPaymentOpensWheel(low));
		GameFixture.BootToMainMenu(null, ServerDay("2024-12-14"));
		ToTreasure();
		Assert.False(FailedPaymentOpensWheel(high));
		Assert.True(FailedPaymentOpensWheel(low));
	}

	[Fact]
	public void FlowersUnlockATankOrBuyACard()
	{
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("Item140_Count", 120)), Holiday);
		OpenFlowerExchange();
		PanelFlowerExchange panel = PanelFlowerExchange.self;
		Assert.Equal("120", panel.flowerExchangeNum.text);
		// Tanks tab, first slot: its flowers unlock that tank (level 0 -> 1), which the reward panel shows.
		FlowerExchangeData tank = panel.flowerExchangeLists[0].flowerExchangeDataList[0];
		Role role = LogmentMgr.self.GetLogmentItemRole(tank.itemEnum);
		GameFixture.Run("click PanelFlowerExchange(Clone)/btnExchange1", "wait 0.5");
		Assert.Equal(1, (int)Data.self._savePlayers[role.roleI].level);
		Assert.True(PanelFlowerGet.bePanelActive());
		Assert.Equal((120 - tank.needNum).ToString(), panel.flowerExchangeNum.text);

		// Items tab, first slot: one card for its flowers (once the reward panel has closed by itself).
		FlowerExchangeData card = panel.flowerExchangeLists[2].flowerExchangeDataList[0];
		GameFixture.Run("wait 4", "click PanelFlowerExchange(Clone)/btnExchangeType3", "click PanelFlowerExchange(Clone)/btnExchange1");
		Assert.Equal(1, ItemManager.GetInstance.GetItem(card.itemEnum).Count);
		Assert.Equal(120 - tank.needNum - card.needNum, ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Prop_Flower).Count);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FlowerExchangeRefusesWhenShortOrOwnedAndLevelPayoutsShrink()
	{
		// 120 flowers; the tank of the first slot is owned already, the second costs 150.
		string prefs = GameFixture.SavedPrefs(("Item140_Count", 120), ("Player4Level", 1));
		GameFixture.BootToMainMenu(prefs);
		// Out of the holiday a level pays no flowers.
		Assert.Equal(0, PanelFlowerExchange.GetFlowerForEndLevel(7, false));
		GameFixture.BootToMainMenu(prefs, Holiday);
		OpenFlowerExchange();
		GameFixture.Run("click PanelFlowerExchange(Clone)/btnExchange1");
		Assert.True(GameFixture.Shown("您已拥有解锁坦克5，请兑换其他物品！"));
		GameFixture.Run("click PanelFlowerExchange(Clone)/btnExchange2");
		Assert.True(GameFixture.Shown("您拥有的小红花不足，请继续收集！"));
		Assert.Equal(0, (int)Data.self._savePlayers[5].level);
		Assert.Equal(120, ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Prop_Flower).Count);

		// In the holiday chapter 7 pays 2-3 flowers, half of that past 50 paid out, a third past 100; the day's count
		// grows by what was paid.
		foreach (var (paid, min, max) in new[] { (0, 2, 3), (60, 1, 1), (120, 0, 1) })
		{
			PlayerPrefs.SetInt("getFlowerNumInDay", paid);
			int got = PanelFlowerExchange.GetFlowerForEndLevel(7, false);
			Assert.InRange(got, min, max);
			Assert.Equal(paid + got, PlayerPrefs.GetInt("getFlowerNumInDay"));
		}
	}

	// The platform server's holiday switch, as the device setting gives it.
	static void Holiday()
	{
		SdkAPI.PacksList = "{\"param\":{\"beLaborDay\":\"1\"}}";
	}

	static void OpenFlowerExchange()
	{
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2",
			"click PanelSelectTank(Clone)/btnStart", "wait 2", "click PanelSelectPlane(Clone)/btnStart", "wait 5",
			"click PanelSelectChapter(Clone)/btnFlowerExchange", "wait 1");
	}

	static int Of(Constant.T_IitemType type, int num, Constant.T_IitemType kind)
	{
		return type == kind ? num : 0;
	}

	// The sum of the shown rewards of that kind.
	static int Shown(PanelLuckyGet get, Constant.T_IitemType kind)
	{
		return Enumerable.Range(0, get.rewardItems.Length).Where(i => get.rewardItems[i].gameObject.activeSelf
			&& get.rewardItemImg[i].sprite == Constant.getItemImg(kind)).Sum(i => int.Parse(get.rewardItemNum[i].text.Substring(1)));
	}

	static string Spin()
	{
		GameFixture.Run("click PanelLotteryModule(Clone)/btnStart");
		return Reward();
	}

	// Waits for the wheel to stop and returns the reward it shows.
	static string Reward()
	{
		GameFixture.RunUntil(PanelLotteryGet.bePanelActive, 30);
		return PanelLotteryGet.self.rewardNumTX.text;
	}

	// A seed whose first 1-99 roll passes.
	static int SeedRolling(Func<int, bool> ok)
	{
		int seed = 0;
		for (; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			if (ok(UnityEngine.Random.Range(1, 100)))
			{
				return seed;
			}
		}
	}

	// A normal find with no coins opens the top-up prompt; its unpaid answer rolls (seeded) for the wheel.
	static bool FailedPaymentOpensWheel(int seed)
	{
		GameFixture.Run("click Lucky(Clone)/btnFind");
		Assert.True(PanelRMBTips.bePanelActive());
		UnityEngine.Random.InitState(seed);
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy");
		return PanelLotteryModule.bePanelActive();
	}
}
