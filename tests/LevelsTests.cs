/*
 * Checks the level manager: how the 80 levels are numbered into ten groups of eight, unlocking and
 * purchase blocking of groups, cubot counts, cumulated scores, clearing progress, scene order when
 * a level starts, and what survives a restart. Each test resets the world first; Reset returns a
 * save string that Restart reloads to check persistence. Progress is mostly faked by marking
 * levels finished rather than playing them.
 */
using UnityEngine;
using Xunit;

public class LevelsTests
{
	static LevelsManager Manager() { return LevelsManager.DefaultLevelsManager(); }

	static void FinishInGroup(int _group, int _count)
	{
		// Group g holds levels (g - 1) * 8 + 1 to g * 8; FinishInGroup(2, 6) marks levels 9 to 14
		// as finished in 3 moves.
		for (int num = (_group - 1) * 8 + 1; num <= (_group - 1) * 8 + _count; num++) Manager().getLevel(num).setIsFinishNbrMove(3);
	}

	[Fact]
	public void AFinishedLevelAndItsCubotAreKeptForTheNextRun()
	{
		string save = TestWorld.Reset(PanelTests.Tiny);
		PanelTests.Start(10);
		TestWorld.Play("left", "right", "right");
		// Reloads the saved state to show that the finish, the level's cubot and the cubot count
		// were stored.
		TestWorld.Restart(save);
		Assert.Equal(3, Manager().getLevel(10).getIsFinishNbrMove());
		Assert.True(Manager().getLevel(10).getCubot());
		Assert.Equal(1, Manager().getCubot());
	}

	[Fact]
	public void StartLevelPlaysTheCinematicSceneFirstThenTheLevel()
	{
		TestWorld.Reset();
		Manager().startLevel(1);
		// One frame is enough for the scene change to show.
		Host.Frame();
		Assert.Equal("Level_1_Cinematic", Application.loadedLevelName);
		// Waits up to 2000 frames for the cinematic to hand on to the level scene.
		for (int i = 0; i < 2000 && Application.loadedLevelName == "Level_1_Cinematic"; i++) Host.Frame();
		Assert.Equal("01_Beginning_Level", Application.loadedLevelName);
		Manager().startLevel(8);
		Host.Frame();
		Assert.Equal("Level_8_Cinematic", Application.loadedLevelName);
		// Started a second time, level 8 skips its cinematic.
		Manager().startLevel(8);
		Host.Frame();
		Assert.Equal("08_Crossing_Level", Application.loadedLevelName);
		// Level 2 goes straight to its scene.
		Manager().startLevel(2);
		Host.Frame();
		Assert.Equal("02_ZoomRotation_Level", Application.loadedLevelName);
		// Level 81 does not exist and 0 is not a level; neither call changes the loaded scene.
		Manager().startLevel(81);
		Manager().startLevelNoCinematic(0);
		Host.Frame();
		Assert.Equal("02_ZoomRotation_Level", Application.loadedLevelName);
	}

	[Fact]
	public void EightyLevelsMakeTenEpisodesOfEight()
	{
		TestWorld.Reset();
		Assert.Equal(80, Manager().getLevels().Length);
		Assert.Equal(10, Manager().getLevelGroups().Length);
		for (int group = 1; group <= 10; group++)
		{
			Level[] levels = Manager().getLevelsInGroup(group);
			for (int i = 0; i < 8; i++)
			{
				// Levels are numbered from 1 across all groups and from 1 within each group.
				Assert.Equal((group - 1) * 8 + i + 1, levels[i].getNum());
				Assert.Equal(i + 1, levels[i].getNumGroup());
			}
		}
		Assert.True(Manager().levelExist(80));
		Assert.False(Manager().levelExist(81));
		Assert.False(Manager().levelExist(0));
	}

	[Fact]
	public void SixFinishedLevelsUnlockTheNextEpisodeOnce()
	{
		TestWorld.Reset();
		FinishInGroup(1, 5);
		// Five finished levels are not enough: unlockLevel returns -42 and group 2 stays locked.
		Assert.Equal(-42, Manager().unlockLevel());
		Assert.False(Manager().getIsUnlockGroup(2));
		FinishInGroup(1, 6);
		// At six it returns the opened group's number and unlocks all its levels.
		Assert.Equal(2, Manager().unlockLevel());
		foreach (Level level in Manager().getLevelsInGroup(2)) Assert.True(level.getIsUnlocked());
		Assert.False(Manager().getIsUnlockGroup(3));
		// A second call opens nothing more.
		Assert.Equal(-42, Manager().unlockLevel());
		FinishInGroup(2, 8);
		FinishInGroup(10, 8);
		// Only group 3 opens, the one after finished group 2; the next call opens nothing.
		Assert.Equal(3, Manager().unlockLevel());
		Assert.Equal(-42, Manager().unlockLevel());
		Manager().setUnlockGroup(10);
		Assert.Equal(10, Manager().lastUnlockedGroup());
	}

	[Fact]
	public void EpisodesFourToTenAreBlockedWithoutThePurchase()
	{
		TestWorld.Reset();
		// Groups 4 to 10 are blocked; level 24 ends group 3 and 25 starts group 4.
		for (int group = 1; group <= 10; group++) Assert.Equal(group >= 4, Manager().getIsBlockGroup(group));
		Assert.False(Manager().getLevel(24).getIsBlock());
		Assert.True(Manager().getLevel(25).getIsBlock());
		Assert.True(Manager().getLevel(80).getIsBlock());
	}

	[Fact]
	public void CubotsAreAddedRemovedAndKept()
	{
		string save = TestWorld.Reset();
		Manager().addCubot(3);
		Manager().removeCubot(1);
		Assert.Equal(2, Manager().getCubot());
		TestWorld.Restart(save);
		Assert.Equal(2, Manager().getCubot());
	}

	[Fact]
	public void CumulateScoresCountAnUnfinishedLevelAsAThousandMoves()
	{
		TestWorld.Reset();
		Manager().getLevel(1).setIsFinishNbrMove(4);
		Manager().getLevel(3).setIsFinishNbrMove(9);
		// The range (0, 3) covers levels 1 to 3, unfinished level 2 counting as 1000; (1, 2)
		// covers level 2 alone.
		Assert.Equal(4 + 1000 + 9, Manager().getCumulatePlayerScore(0, 3));
		Assert.Equal(1000, Manager().getCumulatePlayerScore(1, 2));
		// The dev scores of levels 1 to 8, summed.
		Assert.Equal(2 + 2 + 2 + 3 + 5 + 7 + 6 + 15, Manager().getCumulateDevScore(0, 8));
		Assert.Equal(95, Manager().getCumulateDevScore(79, 80));
	}

	[Fact]
	public void ClearLevelsForgetsTheProgressAndReopensTheFirstEpisode()
	{
		TestWorld.Reset();
		FinishInGroup(1, 6);
		Manager().unlockLevel();
		Manager().getLevel(2).setCubot(true);
		Manager().getLevel(2).setBuySolution(true);
		Manager().addCubot(4);
		// Clears finishes, cubots, bought solutions and unlocks, leaving group 1 open.
		Manager().clearLevels();
		Assert.Equal(0, Manager().getCountLevelsFinishedInGroup(1));
		Assert.False(Manager().getLevel(2).getCubot());
		Assert.False(Manager().getLevel(2).getBuySolution());
		Assert.Equal(0, Manager().getCubot());
		Assert.True(Manager().getIsUnlockGroup(1));
		Assert.False(Manager().getLevel(9).getIsUnlocked());
		FinishInGroup(1, 6);
		// Unlocking works again after clearing, again returning 2.
		Assert.Equal(2, Manager().unlockLevel());
	}

	[Fact]
	public void TheMenusSceneOpensTheRememberedMenuOnce()
	{
		TestWorld.Reset(PanelTests.Tiny);
		// The menu is remembered before a level runs; loading Menus afterwards opens it.
		MenuManager.DefaultMenuManager().setMenu(menuType.OptionsDesktopMenu);
		PanelTests.Start(10);
		TestWorld.Load("Menus");
		Assert.NotNull(GameObject.Find("Menus").GetComponent("OptionsDesktopMenu"));
		// Once opened, the remembered menu falls back to MainMenu.
		Assert.Equal(menuType.MainMenu, MenuManager.DefaultMenuManager().getMenu());
	}
}
