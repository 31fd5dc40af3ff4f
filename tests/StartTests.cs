using Host;
using UnityEngine;
using Xunit;

// The start: the loader plays, loads UIScene and Clear, wires the pools and opens the main menu.
public class StartTests
{
	[Fact]
	public void BootReachesTheMainMenuWithNoException()
	{
		GameFixture.BootToMainMenu();
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal("Clear", GameStart.SceneName);
		Assert.NotNull(Data.self.uiPool);
		Assert.NotNull(PanelTeach.self);
		Assert.True(PanelMainMenu.bePanelActive());
		// StepLoggerManager.ReadConfig saved the app's config that Awake reads on the next start
		Assert.Equal("1", PlayerPrefs.GetString("version"));
		Assert.Equal("269", PlayerPrefs.GetString("appId"));
		Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("imei")));
	}

	[Fact]
	public void TheIntroPlaysOnlyOnTheFirstStartAndItsSkipButtonWorksAfterTwoSeconds()
	{
		// The first start: the intro's two parts (1 s each here, a loop of their clips), saved as seen at once.
		string prefs = GameFixture.NewPrefs();
		GameFixture.BootToMainMenu(prefs, () =>
		{
			InitGame loader = GameStart.Loader;
			GameFixture.Run("frames 1");
			Assert.True(loader.animation1TF.gameObject.activeSelf);
			Assert.Contains("btnBack [click]", Commands.Screen());
			Assert.False(loader.progress.gameObject.activeSelf);
			Assert.Equal("1", PlayerPrefs.GetString("beShowAnimation"));
			// The skip button is refused for its first 2 s; then it ends the intro at once and goes away.
			GameFixture.Run("wait 1.5", "click btnBack", "frames 1");
			Assert.True(loader.animation2TF.gameObject.activeSelf);
			GameFixture.Run("wait 0.5", "click btnBack", "frames 1");
			Assert.False(loader.animation2TF.gameObject.activeSelf);
			Assert.True(loader.progress.gameObject.activeSelf);
			Assert.False(loader.btnBack.gameObject.activeSelf);
		});

		// The next start goes straight to the progress bar.
		GameFixture.BootToMainMenu(prefs, () =>
		{
			GameFixture.Run("frames 1");
			Assert.False(GameStart.Loader.animation1TF.gameObject.activeSelf);
			Assert.True(GameStart.Loader.progress.gameObject.activeSelf);
		});
	}
}
