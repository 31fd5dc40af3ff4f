/*
 * Drives the game through GameFixture to check its guide and reporting paths: story dialogs that
 * pause the game and type their lines, the endless-mode tutorial, the toast panel, the log SDK
 * calls and page counts, the start-step posts, and the SDK components a scene carries. Each test
 * boots to the main menu and acts through clicks, key presses or direct panel calls. It then reads
 * saved prefs, panel state, Time.timeScale or the recorded call lists. Tests that compare whole
 * call lists clear them first, and the start-step test counts only the entries added after a
 * length taken before its boot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs that guide and report: tutorials, story dialogs, toasts, logs and the SDK start.
public class GuideTests
{
	/// <summary>
	/// Walks chapter 1's opening dialog and then its win dialog. A touch while a line is still
	/// typing completes it at once, the next touch moves to the next speaker, and the last touch
	/// closes the panel and puts timeScale back to 1.
	/// </summary>
	[Fact]
	public void StoryDialogsPauseTypeAdvanceAndGoOnToTheSuccessScreen()
	{
		GameFixture.BootToMainMenu();
		StartChapterOne();
		Assert.Equal(0f, Time.timeScale);
		Text line = Words(DialogRole.Role_GTQ);
		// Three frames in, the line is still being typed, so its text differs from the full
		// sentence.
		GameFixture.Run("frames 3");
		Assert.NotEqual("熊大熊二，这片森林归我光头强了！", line.text);
		// The first touch finishes the current line instead of advancing.
		PanelStoryDialog.self.BtnTouch();
		Assert.Equal("熊大熊二，这片森林归我光头强了！", line.text);
		// The second touch advances; 5.2 seconds gives the next speaker's line time to type out in
		// full, and the third speaker's slot is shown as well.
		PanelStoryDialog.self.BtnTouch();
		GameFixture.Run("wait 5.2");
		Assert.Equal("想得美！我们开着坦克来了！", Words(DialogRole.Role_XD).text);
		Assert.True(Words(DialogRole.Role_XR).gameObject.activeSelf);
		GameFixture.Run("wait 1");
		PanelStoryDialog.self.BtnTouch();
		Assert.False(PanelStoryDialog.bePanelActive());
		Assert.Equal(1f, Time.timeScale);
		// Once this dialog has played, asking again for chapter 0's start dialog opens nothing.
		Assert.False(PanelStoryDialog.OpenPanel(0, DialogPath.Path_ChapterStart));

		// The log list is cleared here so the final check sees only the calls the win path makes.
		var log = com.dorteza.gamecenter.sdk.offline.api.LogAPI.Calls;
		log.Clear();
		// The win leads first to the chapter's closing dialog and only after it to the success
		// screen.
		GamePanel.self.showGameWin();
		GameFixture.RunUntil(PanelStoryDialog.bePanelActive, 10);
		GameFixture.Run("wait 2");
		Assert.Equal("小动物们都得救了！", Words(DialogRole.Role_XD).text);
		PanelStoryDialog.self.BtnTouch();
		GameFixture.Run("wait 2");
		PanelStoryDialog.self.BtnTouch();
		Assert.True(PanelGameSuccess.bePanelActive());
		// Both saved dialog flags are 1 once the opening and the closing dialogs have played.
		Assert.Equal(1, PlayerPrefs.GetInt("beShowDialogFlag0"));
		Assert.Equal(1, PlayerPrefs.GetInt("beShowDialogFlag1"));
		// The success screen logs the run: a death log with result 1.
		Assert.Equal(new[] { "initLogT(1)", "setDeathResult(1)", "sendLogT(1, \"\")" },
			Methods(log).Where(c => c.Contains("LogT(") || c.StartsWith("setDeathResult")));
	}

	/// <summary>
	/// The endless step depends on savePassChapterI. At 3 there is no step and no button. At 4 the
	/// step shows and pauses the game. The click saves teachTimes19 as 1, so a later boot shows the
	/// button without the step.
	/// </summary>
	[Fact]
	public void EndlessTutorialShowsInItsChapterOnceAndIsSavedWhenDone()
	{
		// Not before its chapter: a player who has passed chapter 4 sees no step and no endless button.
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(("savePassChapterI", 3), ("selectChapterI", 3)));
		GameFixture.ToChapterMap();
		Assert.False(PanelTeach.bePanelActive());
		Assert.False(PanelSelectChapter.self.btnWuJin.gameObject.activeSelf);

		string prefs = GameFixture.SavedPrefs(("savePassChapterI", 4), ("selectChapterI", 4));
		GameFixture.BootToMainMenu(prefs);
		GameFixture.ToChapterMap();
		Assert.True(PanelTeach.bePanelActive());
		Assert.Equal(TeachEnum.Teach_EndLess, PanelTeach.self.teachEnum);
		Assert.Equal("无尽模式开启了，快来挑战！", PanelTeach.self.teachWordDaTX.text);
		Assert.True(PanelTeach.self.teachFingerTX.gameObject.activeSelf);
		// While the step shows, the endless button is reparented under the teach panel's
		// teachParent; the click moves it back under the chapter panel's own transform.
		Assert.Same(PanelTeach.self.teachParent, PanelSelectChapter.self.btnWuJin.transform.parent);
		Assert.Equal(0f, Time.timeScale);

		GameFixture.Run("click btnWuJin");
		Assert.False(PanelTeach.bePanelActive());
		Assert.Same(PanelSelectChapter.self.transform, PanelSelectChapter.self.btnWuJin.transform.parent);
		Assert.Equal(1, PlayerPrefs.GetInt("teachTimes19"));
		Assert.Equal(1f, Time.timeScale);

		GameFixture.BootToMainMenu(prefs);
		GameFixture.ToChapterMap();
		Assert.False(PanelTeach.bePanelActive());
		Assert.True(PanelSelectChapter.self.btnWuJin.gameObject.activeSelf);
	}

	/// <summary>
	/// Exchanging flowers for a prop shows a toast named after its animation, and two seconds later
	/// the toast panel is inactive again.
	/// </summary>
	[Fact]
	public void FlowerToastShowsAndGoes()
	{
		// the word toast: MainMenuTests' offline reward
		GameFixture.BootToMainMenu();
		PanelShowTips tips = UiMgr.self.panelShowTips;
		ItemManager.GetInstance.AddItem(LogmentItemEnum.Item_Prop_Flower, 10);
		PanelFlowerExchange.OpenPanel();
		PanelFlowerExchange.self.BtnExchangeType(ExchangeType.兑换道具);
		PanelFlowerExchange.self.BtnExchange(0);
		ShowTips flower = tips.GetComponentInChildren<ShowTips>();
		Assert.StartsWith("flowerChangePropAni", flower.name);
		GameFixture.Run("wait 2");
		Assert.False(tips.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Opening the garage sends one page log of type 8. Buying tank 3 sends a charge log. Leaving
	/// with the back key flushes the page counts as one JSON log to the second LogAPI before the
	/// quit request.
	/// </summary>
	[Fact]
	public void LogsReachTheLogSdkAndThePageCountsFlushAsJson()
	{
		GameFixture.BootToMainMenu();
		var log = com.dorteza.gamecenter.sdk.offline.api.LogAPI.Calls;
		log.Clear();
		GameFixture.CloseLogin();
		GameFixture.Run("click btnStartTF", "wait 2");
		// Methods drops the class names, so only each method and its arguments are compared, in
		// order.
		Assert.Equal(new[] { "initLogT(8)", "setPageType(2)", "setPageFrom(\"主菜单界面\")", "setPageTo(\"开始\")",
			"setPageRemark(\"选择章节界面-坦克\")", "sendLogT(8, \"\")" }, Methods(log));

		// Tank 3 bought at its RMB price (sdk 16): a charge log (a spend of coins logs a consume log: GarageTests).
		GameFixture.Run("click btnRight", "wait 1.5", "click btnRight", "wait 1.5");
		log.Clear();
		GameFixture.BuyPaid("click btnUnLockTF");
		Assert.Equal("initLogT(3)", Methods(log).First());
		Assert.Contains("setChargeId(16)", Methods(log));
		Assert.Equal("sendLogT(3, \"\")", Methods(log).Last());

		// The page counts go through a different LogAPI class; clearing it leaves only the flush
		// made while leaving.
		var pages = com.joym.gamecenter.sdk.offline.api.LogAPI.Calls;
		pages.Clear();
		// Back from the garage to the menu, then Escape on the menu, which is what requests the
		// quit checked below.
		GameFixture.Run("click PanelSelectTank(Clone)/btnBack", "wait 2", "key Escape");
		Assert.Equal(new[] { "com.joym.gamecenter.sdk.offline.api.LogAPI.sendPageLogT(10, \"{\"logid\":10,\"data\":\"1_1,20_1,2_1\"}\", \"\")" }, pages);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void EachStartStepReachesTheServerOnceAndIsNotSentAgain()
	{
		// no network: each post fails, nothing is saved as sent
		string prefs = GameFixture.NewPrefs();
		// forms outlives each boot; before records its length so that only this test's posts are
		// counted.
		var forms = Host.GameStart.StartStepLog().Forms;
		int before = forms.Count;
		GameFixture.BootToMainMenu(prefs, null, GameFixture.Offline);
		GameFixture.Run("wait 2");
		// Offline, no post is added and no Step_Logger_ key is saved, so nothing counts as sent.
		Assert.Equal(before, forms.Count);
		Assert.DoesNotContain(EngineHost.PrefsKeys, k => k.StartsWith("Step_Logger_"));

		// the next start with a network sends them
		GameFixture.BootToMainMenu(prefs);
		// Ordering by type keeps the check independent of the order in which the five posts
		// finished.
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, forms.Skip(before).Select(f => f["type"]).OrderBy(t => t));
		Assert.All(forms.Skip(before), f => Assert.Equal("269", f["app_id"]));

		GameFixture.BootToMainMenu(prefs);
		GameFixture.Run("wait 2");
		// A third boot adds no post, so the count stays at before plus five.
		Assert.Equal(before + 5, forms.Count);
	}

	/// <summary>
	/// A settings copy whose InitSet entry also lists three SDK components makes the first scene
	/// carry them; starting each component calls its SDK's init exactly once with the player
	/// activity.
	/// </summary>
	[Fact]
	public void SdkComponentsPlacedInASceneStartTheirSdks()
	{
		// a build whose first scene carries the SDK object: placed by a scene entry of a settings copy, as the host does
		string settings = GameFixture.SettingsWith("\"InitSet\": {",
			"\"InitSet\": {\"SDK:BaiduInit\": {}, \"SDK:SanLiuLing\": {}, \"SDK:AnZhi\": {}, ");
		com.dorteza.baidusdk.api.BaiDuSDKAPI.Calls.Clear();
		com.dorteza.sdk360.api.SDK360API.Calls.Clear();
		com.dorteza.anzhisdk.AnZhiSDK.Calls.Clear();
		GameFixture.BootToMainMenu(null, null, settings);
		Assert.Equal(new[] { "com.dorteza.baidusdk.api.BaiDuSDKAPI.init(com.unity3d.player.UnityPlayerActivity, true)" },
			com.dorteza.baidusdk.api.BaiDuSDKAPI.Calls);
		Assert.Equal(new[] { "com.dorteza.sdk360.api.SDK360API.init(com.unity3d.player.UnityPlayerActivity)" },
			com.dorteza.sdk360.api.SDK360API.Calls);
		Assert.Equal(new[] { "com.dorteza.anzhisdk.AnZhiSDK.init(com.unity3d.player.UnityPlayerActivity)" },
			com.dorteza.anzhisdk.AnZhiSDK.Calls);
	}

	/// <summary> The calls without their class name ("method(args)"). </summary>
	static string[] Methods(System.Collections.Generic.List<string> calls)
	{
		// It searches backward from the first '(' for the last '.' before it, so dots inside the
		// arguments are kept; "x.LogAPI.initLogT(8)" gives "initLogT(8)".
		return calls.Select(c => c.Substring(c.LastIndexOf('.', c.IndexOf('(')) + 1)).ToArray();
	}

	/// <summary> Chapter 1 from the chapter select, run until its opening dialog shows. </summary>
	static void StartChapterOne()
	{
		// The scene builder is registered before the map opens, so loading Chapter1 builds the
		// fixture's level scene.
		EngineHost.RegisterScene("Chapter1", GameFixture.BuildLevelScene);
		GameFixture.ToChapterMap();
		GameFixture.Run("click PanelSelectChapter(Clone)/btnStart", "wait 2", "click Panellevelgoal(Clone)/btnStart");
		GameFixture.RunUntil(PanelStoryDialog.bePanelActive, 10);
	}

	static Text Words(DialogRole role)
	{
		// Each DialogRole value indexes its speaker slot in dialogDetailsTF.
		return PanelStoryDialog.self.dialogDetailsTF[(int)role].dialogText.GetComponent<Text>();
	}
}
