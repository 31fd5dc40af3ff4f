using UnityEngine;
using Xunit;

// The start (J1): the loader plays, loads UIScene and Clear, wires the pools and opens the main menu.
public class StartTests
{
	[Fact]
	public void BootReachesTheMainMenuWithNoException()
	{
		GameFixture.BootToMainMenu();
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal("Clear", Host.GameStart.SceneName);
		Assert.NotNull(Data.self.uiPool);
		Assert.NotNull(PanelTeach.self);
		Assert.True(PanelMainMenu.bePanelActive());
		// StepLoggerManager.ReadConfig saved the app's config that Awake reads on the next start
		Assert.Equal("1", PlayerPrefs.GetString("version"));
		Assert.Equal("269", PlayerPrefs.GetString("appId"));
		Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("imei")));
	}
}
