/*
 * Drives the Game scene through the host and checks the clock, targets, win and loss panels,
 * pause, delayed scene loads and level progression from printed output. Every test starts its own
 * host process except BoardSizeIsOneOfTheTenPairs, which builds the scene in this process.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Returns the quoted text of every printed line that starts with the object's name followed by
	/// a space, in show order.
	/// </summary>
	static string[] Texts(string output, string name) =>
		Regex.Matches(output, $"^{name} .* text=\"(.*)\"", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

	[Fact]
	public void FirstLevelIsSetUp()
	{
		string output = Host.Run("select Level 1\nwait 0.02\nshow\n");
		Assert.Contains("[load] Game\n[ads] banner hidden\n[ads] AdMob interstitial\n", output);
		// The level 1 clock starts at 01:01.
		Assert.Contains("text=\"01:01\" font=90", output);
		Assert.Contains("text=\"Target: 500\" font=49", output);
		Assert.Contains("text=\"Level:1\" font=49", output);
		Assert.Contains("\nPausedButton pos=", output);
		foreach (var hidden in new[] { "Resume", "NextLevel", "Restart", "MainMenu" })
			Assert.DoesNotContain($"\n{hidden} pos=", output);
	}

	[Fact]
	public void BoardSizeIsOneOfTheTenPairs()
	{
		// Load runs at once here because no frame is in progress, so Awake has already run when
		// the assertion reads Constants.
		Program.Setup();
		PlayerPrefs.SetInt("CurrLevel", 1);
		Engine.Load("Game");
		var pairs = new[] { (6, 5), (6, 6), (7, 5), (7, 6), (7, 7), (8, 6), (8, 7), (9, 6), (9, 7), (10, 7) };
		Assert.Contains((Constants.Rows, Constants.Columns), pairs);
	}

	[Fact]
	public void TargetAndTimeFollowTheLevelBands()
	{
		var levels = new[] { 5, 6, 10, 11, 12, 15, 16, 20, 21, 25, 26, 30 };
		string output = Host.Run(string.Concat(levels.Select(l => $"pref CurrLevel {l}\nload Game\nwait 0.02\nshow\n")));
		// Target grows by 430 a level from 500: level 5 gives 2220, and level 30 gives 12970.
		Assert.Equal(levels.Select(l => $"Target: {(l - 1) * 430 + 500}"), Texts(output, "TargetScore"));
		// Times go in pairs that straddle each band edge (5/6, 10/11, and so on), so a jump shows
		// at every edge.
		Assert.Equal(new[] { "04:36", "04:24", "07:16", "06:39", "07:14", "09:02", "07:42", "09:37", "08:24", "10:00", "08:54", "10:16" },
			Texts(output, "Time"));
	}

	[Fact]
	public void ClockCountsDownAndStops()
	{
		// 10.3 s is 515 frames, and 01:01 less 10 s shows 00:51. By the later shows time has run
		// out, and the clock stays where it stopped.
		string output = Host.Run("select Level 1\nwait 10.3\nshow\nwait 55\nshow\nwait 5\nshow\n");
		var clock = Texts(output, "Time");
		Assert.Equal("00:51", clock[0]);
		Assert.Contains("game loser", output);
		Assert.Equal(clock[1], clock[2]);
	}

	[Fact]
	public void ReachingTheTargetWinsOnce()
	{
		// 500 meets level 1's target. The win must print once and the clock must freeze at 01:00.
		string output = Host.Run("select Level 1\nwait 1\nscore 500\nwait 2.54\nshow\nwait 0.5\nshow\nwait 0.5\nshow\n");
		Assert.Single(Regex.Matches(output, "Winer\\.\\.\\.\\.\n"));
		Assert.Contains("[level] Level 1 completed\n", output);
		Assert.Equal(new[] { "01:00", "01:00", "01:00" }, Texts(output, "Time"));
		// Axis 1 is the y of pos. The win panel has come down to -960 at every show.
		Assert.Equal(new[] { -960f, -960f, -960f }, Host.Track(output, "GameWinDB", "pos", 1));
		Assert.Equal(new[] { 1f, 1f, 1f }, Host.Track(output, "Restart", "scale"));
		// NextLevel blinks: grown, back, grown again.
		Assert.Equal(new[] { 1.2f, 1f, 1.2f }, Host.Track(output, "NextLevel", "scale"));
		Assert.DoesNotContain("\nMainMenu pos=", output);
	}

	[Theory]
	[InlineData(249, 49, "GameOverDB", "GameOverDB1")]
	[InlineData(250, 50, "GameOverDB1", "GameOverDB")]
	public void RunningOutOfTimeLoses(int score, int percent, string panel, string otherPanel)
	{
		// 249 / 500 is 49.8%, printed as 49, and 250 gives 50. The two scores pick opposite loss
		// panels, while the other panel stays at 960.
		string output = Host.Run($"select Level 1\nscore {score}\nwait 64.04\nshow\nwait 0.5\nshow\nwait 10\nshow\n");
		Assert.Contains($"game loser\n[ads] AdMob interstitial\n percentaage value{percent}\n", output);
		Assert.Equal(new[] { -960f, -960f, -960f }, Host.Track(output, panel, "pos", 1));
		Assert.Equal(new[] { 960f, 960f, 960f }, Host.Track(output, otherPanel, "pos", 1));
		Assert.DoesNotContain("\nPausedButton pos=", output);
		// Restart and MainMenu blink to 1.5 and back, then stop.
		Assert.Equal(new[] { 1f, 1.5f, 1f }, Host.Track(output, "Restart", "scale"));
		Assert.Equal(new[] { 1f, 1.5f, 1f }, Host.Track(output, "MainMenu", "scale"));
	}

	[Fact]
	public void PauseFreezesTheClockAndResumeRunsIt()
	{
		// 1 s runs, then 5 s paused leaves 01:00, and 2.02 s after Resume the clock shows 00:58.
		// The paused buttons appear in the two paused shows only.
		string output = Host.Run("select Level 1\nwait 1\nclick PausedButton\nwait 2.02\nshow\nwait 3\nshow\nclick Resume\nwait 2.02\nshow\n");
		Assert.Contains("PauseBtn\n[ads] Heyzap interstitial\n[ads] AdMob interstitial\n", output);
		Assert.Equal(new[] { -960f, -960f, 960f }, Host.Track(output, "PauseDB", "pos", 1));
		Assert.Equal(new[] { "01:00", "01:00", "00:58" }, Texts(output, "Time"));
		foreach (var button in new[] { "Resume", "Restart", "MainMenu" })
			Assert.Equal(2, Host.Track(output, button, "pos").Length);
	}

	[Theory]
	[InlineData("score 100\nwait 1\nclick PausedButton\nwait 2.02\n", "Restart", "Game")]
	[InlineData("wait 64.04\n", "Restart", "Game")]
	[InlineData("score 500\nwait 2.6\n", "Restart", "Game")]
	[InlineData("wait 1\nclick PausedButton\nwait 2.02\n", "MainMenu", "MainMenu")]
	[InlineData("wait 64.04\n", "MainMenu", "MainMenu")]
	public void ButtonLoadsItsSceneTwoSecondsLater(string before, string button, string scene)
	{
		// The load must land between 1.9 s and 2.1 s after the click. shows[1] is still Game but
		// holds the [load] line, and shows[2] begins with the new scene.
		string output = Host.Run($"select Level 1\n{before}click {button}\nwait 1.9\nshow\nwait 0.2\nshow\nwait 1\n");
		var shows = output.Split("scene: ");
		Assert.StartsWith("Game\n", shows[1]);
		Assert.Contains($"[load] {scene}\n", shows[1]);
		Assert.StartsWith(scene + "\n", shows[2]);
		if (scene != "Game") return;
		// A fresh level: full clock, and the new board's score of 0 wins nothing.
		Assert.Contains("text=\"01:01\"", shows[2]);
		Assert.DoesNotContain("Winer", shows[2]);
	}

	[Fact]
	public void NextLevelPlaysTheNextLevelAndTheMenuAfterThirty()
	{
		// 12970 is level 30's target and so also beats level 29's 12540. It is set again after the
		// load because the new board starts at 0.
		const string win = "score 12970\nwait 2.6\nclick NextLevel\nwait 1.9\nshow\nwait 0.2\nshow\nscore 12970\nwait 0.02\n";
		var shows = Host.Run("pref CurrLevel 29\nselect Level 29\n" + win).Split("scene: ");
		Assert.Contains("text=\"Level:29\"", shows[1]);
		Assert.Contains("text=\"Level:30\"", shows[2]);
		Assert.Contains("text=\"Target: 12970\"", shows[2]);
		Assert.Contains("[level] Level 30 completed", shows[2]);
		Assert.Contains("scene: MainMenu\n", Host.Run("pref CurrLevel 30\nselect Level 30\n" + win));
	}

	[Fact]
	public void SavedLevelOutsideOneToThirtyGoesToTheMenu()
	{
		string output = Host.Run("pref CurrLevel 40\nselect Level 1\nshow\n");
		// A saved level of 40 makes Game hand straight over to MainMenu.
		Assert.Contains("[load] Game\n[load] MainMenu\nscene: MainMenu\n", output);
	}
}
