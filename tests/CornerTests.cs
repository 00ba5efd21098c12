/*
 * Checks that Corner sits at the view's top-left corner on portrait and landscape screens.
 */
using Xunit;

public class CornerTests
{
	[Fact]
	public void CornerMeetsTheViewsTopLeftCorner()
	{
		string output = Host.Run("load Game\nwait 0.02\nshow\nscreen 1920 1080\nload Game\nwait 0.02\nshow\n");
		Assert.Contains("\nCorner pos=(-1.8125, 4.5, 0) ", output);
		Assert.Contains("\nCorner pos=(-7.8889, 4.5, 0) ", output);
	}
}
