/*
 * Starts the host through dotnet run and checks it opens on MainMenu with its ads.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsOnTheMainMenuWithItsAds()
	{
		string output = Host.Run("wait 0.02\nshow\n", dotnetRun: true);
		Assert.Contains("[load] MainMenu\nMainMenu\n[ads] banner shown\n[ads] AdMob interstitial\n[ads] video ad (zone '')\n", output);
		Assert.Contains("scene: MainMenu\n", output);
	}
}
