/*
 * Plays the example's level 1 by swipes: two right swipes take the cubot to x 2 and then onto its
 * arrival at 3. That shows the win panel and saves 2 as the level's best.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void SwipesMoveTheCubotToItsArrivalAndWin()
	{
		TestWorld.Reset();
		TestWorld.Load("01_Beginning_Level");
		TestWorld.Frames(30);
		TestWorld.Play("right");
		Assert.Equal(1, TestWorld.Game().getNbrMove());
		Assert.NotNull(TestWorld.CubotAt(2, 0, 0));
		TestWorld.Play("right");
		Assert.Equal(2, TestWorld.Game().getNbrMove());
		Assert.True(TestWorld.CubotAt(3, 0, 0).getIsPlaced());
		Assert.NotNull(TestWorld.Game().GetComponent("WinPanel"));
		Assert.Equal(2, LevelsManager.DefaultLevelsManager().getLevel(1).getIsFinishNbrMove());
	}
}
