using System;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

// The game's singletons, the engine and PlayerPrefs make one world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game through the host's scene setup, with its own PlayerPrefs file, and drives it by the host's commands.
public static class GameFixture
{
	/// <summary> A new device: empty saved data unless keepPrefs. </summary>
	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	/// <summary> A device whose earlier sessions saved these values (ints). </summary>
	public static string SavedPrefs(params (string key, int value)[] saved)
	{
		string prefs = NewPrefs();
		EngineHost.PrefsPath = prefs;
		foreach (var kv in saved)
		{
			PlayerPrefs.SetInt(kv.key, kv.value);
		}
		return prefs;
	}

	/// <summary>
	/// Starts the game and plays the loader until the main menu is open and its intro is over; beforeFirstFrame runs
	/// once the first scene is built (a build's settings, an early answer of the server); settingsPath is another
	/// device's copy of the host's settings.
	/// </summary>
	public static void BootToMainMenu(string prefsPath = null, Action beforeFirstFrame = null, string settingsPath = null)
	{
		// a new start of the app: no pause is left over from an earlier test's game (TimeScale counts them in a static)
		while (TimeScale.GetCurIsPause())
		{
			TimeScale.SetPause(false);
		}
		GameStart.Boot(prefsPath ?? NewPrefs(), settingsPath);
		if (beforeFirstFrame != null)
		{
			beforeFirstFrame();
		}
		for (int i = 0; i < 30 * 30 && !(PanelMainMenu.bePanelActive() && PanelMainMenu.self.canClick); i++)
		{
			EngineHost.Step(GameStart.FrameStep);
		}
		Assert(PanelMainMenu.bePanelActive(), "the main menu did not open");
		Run("wait 1");
		// StepLoggerManager.Send holds a static lock across its request: on a device with a network, let the five
		// start steps reach the step-log stand-in before the test goes on, so no send is left waiting when the next
		// test boots (without one, each post fails at once).
		bool online = EngineHost.InternetReachable;
		for (int i = 0; online && i < 2000 && EngineHost.PrefsKeys.Count(k => k.StartsWith("Step_Logger_")) < 5; i++)
		{
			Thread.Sleep(2);
			EngineHost.Step(GameStart.FrameStep);
		}
		Assert(!online || EngineHost.PrefsKeys.Count(k => k.StartsWith("Step_Logger_")) == 5, "the step log did not reach its server");
	}

	/// <summary> A device with no network: the host's settings with device.internet false, as offline.txt's copy. </summary>
	public static readonly string Offline = SettingsWith("\"internet\": true", "\"internet\": false");

	/// <summary> A copy of the host's settings with one text replaced, as a command file's sed makes it. </summary>
	public static string SettingsWith(string from, string to)
	{
		string path = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".json");
		string settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"));
		Assert(settings.Contains(from), "settings.json has no " + from);
		File.WriteAllText(path, settings.Replace(from, to));
		return path;
	}

	/// <summary> The player closes the seven-day login that a start with a network opens over the menu. </summary>
	public static void CloseLogin()
	{
		Run("wait 2", "click PanelSevenLogin(Clone)/btnBack");
	}

	/// <summary> Runs host commands, one per string, as the player types them. </summary>
	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Commands.Run(line);
		}
	}

	/// <summary> Menu, tank garage, plane garage (its start loads the Data pool), chapter map. </summary>
	public static void ToChapterMap()
	{
		CloseLogin();
		Run("click btnStartTF", "wait 1", "click btnStart", "wait 1", "click btnStart", "wait 5");
		Assert(PanelSelectChapter.bePanelActive(), "the chapter map did not open");
	}

	/// <summary> Frames until done holds, at most seconds of game time; fails with the screen if it never does. </summary>
	public static void RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / GameStart.FrameStep && !done(); i++)
		{
			EngineHost.Step(GameStart.FrameStep);
		}
		Assert(done(), Commands.Screen());
	}

	/// <summary> Runs host commands while billing answers paid (only a test's own call sets it so). </summary>
	public static void BuyPaid(params string[] commands)
	{
		BuyPaid(() => Run(commands));
	}

	/// <summary> Runs buy (a message of the device, say) while billing answers paid. </summary>
	public static void BuyPaid(Action buy)
	{
		com.dorteza.PaymentSdkV2.PaymentJoy.AnswerPaid = true;
		try
		{
			buy();
		}
		finally
		{
			com.dorteza.PaymentSdkV2.PaymentJoy.AnswerPaid = false;
		}
	}

	/// <summary>
	/// What a level scene holds for the start and the jobs in it: the start point and the level camera (tagged main)
	/// looking at the tank from the side, its CameraMgr holding the room's two doors and the camera that shakes.
	/// </summary>
	public static void BuildLevelScene()
	{
		new GameObject("StartPoint");
		var cam = new GameObject("LevelCamera");
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.eulerAngles = new Vector3(0, -90, 0);
		CameraMgr mgr = cam.AddComponent<CameraMgr>();
		mgr.doorS = new GameObject("doorS").transform;
		mgr.doorS.position = new Vector3(0, 0, -10);
		mgr.doorE = new GameObject("doorE").transform;
		mgr.doorE.position = new Vector3(0, 0, 1000);
		mgr.ShakeScreenCamera = new GameObject("ShakeScreenCamera").transform;
		mgr.ShakeScreenCamera.gameObject.SetActive(false);
		mgr.Orideepth = 20;
		mgr.Oriheigh = 3;
		mgr.Oriwide = 5;
		cam.SetActive(true);
	}

	/// <summary> How many active objects show this text (a tip, a toast). </summary>
	public static int ShownCount(string text)
	{
		return Commands.AllActive().Count(g => g.GetComponents<UnityEngine.UI.Text>().Any(t => t.text == text));
	}

	public static bool Shown(string text)
	{
		return ShownCount(text) > 0;
	}

	static void Assert(bool ok, string what)
	{
		if (!ok)
		{
			throw new InvalidOperationException(what);
		}
	}
}
