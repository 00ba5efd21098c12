/*
 * Checks the main menu through the host: layout fitted to 1080x1920, looping button and mountain
 * animations, Escape quitting, and the links Share, More and Rate hand on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BackgroundAndTitleFitTheScreen()
	{
		string output = Host.Run("show\n");
		Assert.Contains("BG pos=(0, 0, 0) size=(1080, 1920) ", output);
		// These are 0.8 × 1080 and 0.12 × 1920 in size, and y is -0.22 × 1920.
		Assert.Contains("Title pos=(0, -422.4, 0) size=(864, 230.4) ", output);
	}

	[Fact]
	public void ButtonsAndMountainsAnimateWithoutEnd()
	{
		// Tweens start on the second frame, so each leg ends 0.02 s late: shows at 0.52, 1.02,
		// 3.02, 4.02, 6.02, 8.02 and 9.02 s.
		string output = Host.Run("wait 0.52\nshow\nwait 0.5\nshow\nwait 2\nshow\nwait 1\nshow\nwait 2\nshow\nwait 2\nshow\nwait 1\nshow\n");
		// Summed float frame times may end a long leg a frame late.
		void Near(float[] expected, IEnumerable<float> actual) =>
			Assert.Equal(expected, actual, (a, b) => Math.Abs(a - b) < 0.025f);

		Near(new[] { 20f, -20f }, Host.Track(output, "Play", "angle").Take(2));
		foreach (var button in new[] { "Share", "More", "Rate" })
			Near(new[] { 1.03f, 1f }, Host.Track(output, button, "scale").Take(2));
		// Axis 2 is z, and the Where index is the show number counted from 0.
		Near(new[] { 96f, 0f, 96f }, Host.Track(output, "Mountain1", "pos", 2).Where((z, show) => show == 2 || show == 4 || show == 6));
		Near(new[] { 76.8f, 0f }, Host.Track(output, "Mountain2", "pos", 2).Where((z, show) => show == 2 || show == 4));
		Near(new[] { 57.6f, 0f }, Host.Track(output, "Mountain3", "pos", 2).Where((z, show) => show == 3 || show == 5));
	}

	[Fact]
	public void EscapeQuitsOnce()
	{
		string output = Host.Run("wait 0.02\nkey Escape\nkey Escape\nshow\n");
		// After the first Escape quits, the loop reads no more lines, so the second key and show
		// never run.
		Assert.EndsWith("[ads] video ad (zone '')\nQuit\n[quit]\n", output);
	}

	[Fact]
	public void PlayShowsTheIndicatorAndLoadsLevelSelection()
	{
		string output = Host.Run("wait 0.02\nclick Play\nshow\n");
		Assert.Contains("[indicator] started (Large)\n[load] LevelSelection\nscene: LevelSelection\n", output);
	}

	[Fact]
	public void ShareMoreAndRateHandOnTheStoreLinks()
	{
		string output = Host.Run("click Share\nclick More\nclick Rate\n");
		// Groups 1 and 2 are the shared title and link, and groups 3 and 4 are the More and Rate
		// URLs.
		var links = Regex.Match(output, @"\[share\] (.+) (\S+)\n\[url\] (\S+)\n\[url\] (\S+)\n");
		Assert.True(links.Success, output);
		Assert.StartsWith("https://play.google.com/store/search?q=", links.Groups[3].Value);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", links.Groups[4].Value);
		// The shared link is the store page that Rate opens.
		Assert.Equal(links.Groups[4].Value, links.Groups[2].Value);
	}
}
