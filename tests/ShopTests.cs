using System.Linq;
using com.dorteza.PaymentSdkV2;
using com.joym.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;
using ChargeCalls = com.dorteza.gamecenter.sdk.offline.api.LogAPI;

// The shop and the offers: billing answers unpaid; a paid answer only inside a test's own call.
public class ShopTests
{
	[Fact]
	public void ShopSellsCoinsForDiamondsAndSendsTopUpsToBilling()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click coinsBtn", "wait 1");
		Assert.True(PanelGameShop.bePanelActive());
		Assert.True(PanelGameShop.self.shopItemScrollView[0].gameObject.activeSelf);

		// 6000 coins for 60 diamonds: a new player has none, so the diamond top-up (sdk 13) is offered; unpaid
		GameFixture.Run("click goldView/btnBuy2");
		Assert.True(PanelRMBTips.bePanelActive());
		GameFixture.Run("click PanelRMBTips(Clone)/btnBuy", "wait 1");
		Assert.Equal(PaymentJoy.JavaName + ".doCharge(13) -> \"2\"", PaymentJoy.Calls.Last());
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(0, (int)Data.self.saveDiamond);
		Assert.Equal(0, (int)Data.self.saveCoin);

		// the diamond tab: 180 diamonds (sdk 13) unpaid, then paid
		GameFixture.Run("press PanelGameShop.BtnShopItem 1");
		Assert.False(PanelGameShop.self.shopItemScrollView[0].gameObject.activeSelf);
		Assert.True(PanelGameShop.self.shopItemScrollView[1].gameObject.activeSelf);
		GameFixture.Run("click diamondView/btnBuy2", "wait 1");
		Assert.Equal(0, (int)Data.self.saveDiamond);
		Assert.False(Payment.beBillingUsers);
		GameFixture.BuyPaid("click diamondView/btnBuy2");
		Assert.Equal(180, (int)Data.self.saveDiamond);
		Assert.True(Payment.beBillingUsers);
		Assert.Equal(1, PlayerPrefs.GetInt("beBillingUsers"));

		// now the coins are bought for diamonds
		GameFixture.Run("press PanelGameShop.BtnShopItem 0", "click goldView/btnBuy2");
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(120, (int)Data.self.saveDiamond);
		Assert.Equal(6000, (int)Data.self.saveCoin);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TopUpPromptAsksTwiceOrBuysAtOnceAndBwcGoesToTheSpecialOffer()
	{
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click coinsBtn", "wait 1");
		int charges = ChargeCount(13);

		// bePopTwice: the prompt asks; paid, it grants sdk 13's 180 diamonds and logs the charge
		GameFixture.Run("click goldView/btnBuy2");
		Assert.True(PanelRMBTips.bePanelActive());
		Assert.Equal("您的钻石不足，\n是否花费30元购买180钻石", PanelRMBTips.self.promptText.text);
		GameFixture.BuyPaid("click PanelRMBTips(Clone)/btnBuy");
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(180, (int)Data.self.saveDiamond);
		Assert.Equal(charges + 1, ChargeCount(13));

		// the server's bePopTwice "0" at the next start: short again (180 spent), billing is asked at once, with no prompt
		GameFixture.Run("click goldView/btnBuy3");
		Assert.Equal(0, (int)Data.self.saveDiamond);
		GameFixture.BootToMainMenu(prefs, () => SdkAPI.PacksList = "{\"param\":{\"bePopTwice\":\"0\"}}");
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click coinsBtn", "wait 1");
		GameFixture.BuyPaid("click goldView/btnBuy2");
		Assert.False(PanelRMBTips.bePanelActive());
		Assert.Equal(180, (int)Data.self.saveDiamond);

		// BWC (a test build's InitSet.beTestBWC): the special offer of the same sdk comes instead, and its buy grants the same
		GameFixture.Run("click goldView/btnBuy3");
		GameFixture.BootToMainMenu(prefs, () => InitSet.self.beTestBWC = true);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click coinsBtn", "wait 1", "click goldView/btnBuy2");
		Assert.True(PanelGiftNoNormal.bePanelActive());
		Assert.Equal("点击即为确认花费30元购买180钻石", PanelGiftNoNormal.self.buyText.text);
		GameFixture.BuyPaid("click PanelGiftNoNormal(Clone)/btnBuyObj");
		Assert.False(PanelGiftNoNormal.bePanelActive());
		Assert.Equal(180, (int)Data.self.saveDiamond);
		Assert.Equal(charges + 3, ChargeCount(13));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void VipFromTheGarageGrantsItsPlaneAndDiamondsOnlyWhenPaidAndDoublesTheLoginReward()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click btnVip", "wait 1");
		Assert.True(PanelVip.self.gameObject.activeSelf);
		Assert.Equal(0, (int)Data.self._saveFollowC[1].level);

		GameFixture.Run("click btnHVip1", "wait 1");
		Assert.False(Data.self.saveVip1);
		Assert.Equal(0, (int)Data.self.saveDiamond);

		GameFixture.BuyPaid("click btnHVip1");
		Assert.True(Data.self.saveVip1);
		Assert.Equal(1, PlayerPrefs.GetInt("saveVip1"));
		Assert.Equal(1, (int)Data.self._saveFollowC[1].level);
		Assert.Equal(20, (int)Data.self.saveDiamond);
		Assert.False(PanelVip.self.btnHVip1.gameObject.activeSelf);
		Assert.True(PanelVip.self.hVip1Already.gameObject.activeSelf);

		// a VIP takes the seven-day login reward doubled: day 1's 500 coins twice
		PanelSevenLogin.OpenPanel();
		PanelSevenLogin.self.BtnVip();
		Assert.Equal(1000, (int)Data.self.saveCoin);

		// VIP3 from its pop-up panel: tank 6 and 300 diamonds, and the panel closes
		PanelVip_ZhiZun.OpenPanel(false);
		GameFixture.BuyPaid("click PanelVip_ZhiZun(Clone)/btnVIP_YG");
		Assert.Equal(1, PlayerPrefs.GetInt("saveVip3"));
		Assert.Equal(1, (int)Data.self._savePlayers[5].level);
		Assert.Equal(320, (int)Data.self.saveDiamond);
		Assert.False(PanelVip_ZhiZun.self.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MonthCardBoughtFromTheGaragePaysOnceADayForThirtyDays()
	{
		// no SIM card: no month card in the garage
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2");
		Assert.False(PanelSelectTank.self.btnMonth.gameObject.activeSelf);

		// a CU SIM card shows it (AldeniaManager.initPusePaymentData)
		GameFixture.BootToMainMenu(null, () => PaymentJoy.PcardType = PaymentSDK.CU);
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click btnMonth", "wait 1");
		Assert.True(PanelBuyMonth.self.buyMonthTF.gameObject.activeSelf);
		PaymentJoy.Calls.Clear();
		GameFixture.Run("click btnBuy_YG", "wait 1");
		Assert.Equal(new[] { PaymentJoy.JavaName + ".doCharge(100) -> \"2\"" }, PaymentJoy.Calls);
		Assert.False(PanelBuyMonth.beBuyMonthGift);

		GameFixture.BuyPaid("click btnBuy_YG");
		Assert.True(PanelBuyMonth.self.rewardMonthTF.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("beBuyMonthGift"));
		System.DateTime bought = System.DateTime.Now;
		Assert.Equal(bought.DayOfYear, PlayerPrefs.GetInt("InitBuyMonthDay"));

		// day 1: 5 diamonds and 1000 coins, plus 5000 the first time; once
		GameFixture.Run("click btnGet", "wait 1");
		Assert.Equal(5, (int)Data.self.saveDiamond);
		Assert.Equal(6000, (int)Data.self.saveCoin);
		Assert.False(PanelBuyMonth.self.btnGet.gameObject.activeSelf);

		// the save read on a later day, with the server's day: day 2 can be claimed, without the first bonus
		AldeniaManager.self.dataTime = bought.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
		PanelBuyMonth.SetReadData();
		GameFixture.Run("click btnBack2", "click btnMonth", "wait 1", "click btnGet", "wait 1");
		Assert.Equal(10, (int)Data.self.saveDiamond);
		Assert.Equal(7000, (int)Data.self.saveCoin);

		// day 31: the card is over
		AldeniaManager.self.dataTime = bought.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss");
		PanelBuyMonth.SetReadData();
		Assert.False(PanelBuyMonth.beBuyMonthGift);
		Assert.Equal(0, PlayerPrefs.GetInt("beBuyMonthGift"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RolePacksUnlockTheirRolesWhenPaidAndAreNotOfferedAgain()
	{
		GameFixture.BootToMainMenu();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click diamondBtn", "wait 1", "press PanelGameShop.BtnShopItem 2");
		GiftScrollView packs = PanelGameShop.self.shopItemScrollView[2].GetComponent<GiftScrollView>();

		// the shop's first pack is the tank pack (sdk 3): every locked tank but the 7th
		GameFixture.Run("click giftView/item0/btnBuy", "wait 1");
		Assert.False(Data.self.saveBuyGiftCJX_30);
		Assert.Equal(0, (int)Data.self._savePlayers[1].level);
		GameFixture.BuyPaid("click giftView/item0/btnBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("saveBuyGiftCJX_30"));
		Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(1, (int)Data.self._savePlayers[i].level));
		Assert.Equal(0, (int)Data.self._savePlayers[6].level);
		// it moved to the bought side of the tab
		Assert.True(packs.alreadyBuyTF[8].gameObject.activeSelf);
		Assert.False(packs.btnBuyTF[8].gameObject.activeSelf);

		// the plane pack through its own panel (as the gift button and the pop-ups open it): it also asks for the best plane
		GameFixture.Run("press PanelGameShop.BtnBack");
		PanelGiftRole2WD.OpenPanel(false);
		GameFixture.BuyPaid("click PanelGiftRole2WD_30(Clone)/btnBuy_YG");
		Assert.False(PanelGiftRole2WD.self.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("saveBuyGiftWDX_30"));
		Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, (int)Data.self._saveFollowC[i].level));
		Assert.Equal(0, (int)Data.self._saveFollowC[5].level);
		GameFixture.Run("click PanelSelectTank(Clone)/btnStart", "wait 3");
		Assert.Equal(Data.self.GetBestRole(RoleType.T_Plane), Data.self.curFollowCI);
		Assert.False(Data.self.beChangeRole2);

		// both flags stop the pop-ups that offer them
		ShowGiftBox.self.GetShowGiftBoxData("4_3_99_1,5_3_99_1");
		Assert.False(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectPlane));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OtherPacksGrantWhatTheirBuyBackListsAndQglwOnlyOnce()
	{
		// a player at chapter 12, whose platform server sends the red packet (type 11 on path 4) in its gift-box table
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("savePassChapterI", 11), ("selectChapterI", 11)),
			() => SdkAPI.PacksList = "{\"param\":{\"ShowGiftsbox\":\"11_4_100_1\"}}");
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2", "click PanelSelectTank(Clone)/btnStart", "wait 3",
			"click PanelSelectPlane(Clone)/btnStart", "wait 8");

		// YSQ, from the red packet that its tutorial step shows over the map: the free claim first, then the paid offer
		GameFixture.Run("click btnYSQTF", "wait 3", "click PanelGifYSQ_20(Clone)/btnGet", "wait 1");
		Assert.Equal(20, (int)Data.self.saveDiamond);
		Assert.Equal(2000, (int)Data.self.saveCoin);
		Assert.True(PanelGiftYSQ.self.btnBuy.gameObject.activeSelf);
		GameFixture.BuyPaid("click PanelGifYSQ_20(Clone)/btnBuy");
		Assert.Equal(320, (int)Data.self.saveDiamond);
		Assert.Equal(22000, (int)Data.self.saveCoin);
		Assert.Equal(50, (int)Data.self.tankDebris[3]);
		Assert.Equal(50, (int)Data.self.planeDebris[3]);

		GameFixture.Run("click btnGift", "wait 1");
		Assert.True(PanelGiftQGLW.self.gameObject.activeSelf);
		GameFixture.Run("click btnBuy_YG", "wait 1");
		Assert.False(Data.self.saveBuyGiftQGLW);

		GameFixture.BuyPaid("click btnBuy_YG");
		Assert.False(PanelGiftQGLW.self.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("saveBuyGiftQGLW"));
		Assert.Equal(330, (int)Data.self.saveDiamond);
		Assert.Equal(27000, (int)Data.self.saveCoin);
		Assert.Equal(10, (int)Data.self.tankDebris[2]);
		// once only: a second grant adds nothing, and the gift button offers the next pack
		PanelGiftQGLW.BuyBack();
		Assert.Equal(330, (int)Data.self.saveDiamond);
		GameFixture.Run("click btnGift", "wait 1");
		Assert.True(PanelGiftRole1CJ.self.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheChapterMapsGiftButtonHidesOnceItsThreePacksAreBought()
	{
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("saveBuyGiftQGLW", 1), ("saveBuyGiftCJX_30", 1),
			("saveBuyGiftWDX_30", 1), ("savePassChapterI", 2)));
		GameFixture.ToChapterMap();
		Assert.False(PanelSelectChapter.self.btnGift.gameObject.activeSelf);
	}

	[Fact]
	public void GiftPopUpsOpenTheCheapestUnboughtPackOfTheirPathWhileItsCountLasts()
	{
		GameFixture.BootToMainMenu();
		// no server table: no pop-up (the code's default)
		Assert.False(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));

		// the server's table: CJ (30) and QGLW (6, twice) on the tank garage, WD on the plane garage, VIP1 never rolls
		EngineHost.SendMessage("AldeniaManager", "getPacksListBack", "{\"param\":{\"ShowGiftsbox\":\"4_2_99_1,6_2_99_2,5_3_99_1,1_2_0_5\"}}");
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2");
		Assert.True(PanelGiftQGLW.self.gameObject.activeSelf);
		GameFixture.Run("click PanelGiftQGLW_0.1(Clone)/btnBack");
		Assert.True(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));
		Assert.True(PanelGiftQGLW.self.gameObject.activeSelf);
		GameFixture.Run("click PanelGiftQGLW_0.1(Clone)/btnBack");
		// QGLW's count is spent: CJ comes, once
		Assert.True(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));
		Assert.True(PanelGiftRole1CJ.self.gameObject.activeSelf);
		Assert.True(PanelGiftRole2WD.self == null || !PanelGiftRole2WD.self.gameObject.activeSelf);
		Assert.False(ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank));
		Assert.Empty(EngineHost.Exceptions);
	}

	static int ChargeCount(int sdkId)
	{
		lock (ChargeCalls.Calls)
		{
			return ChargeCalls.Calls.Count(c => c.EndsWith(".setChargeId(" + sdkId + ")"));
		}
	}
}
