/*
 * Tests of the level panels: pausing by double tap, buying a level's solution, restarting, leaving
 * to the menus, going to the next level or the credits, unlocking an episode and asking for
 * interstitial ads. Most tests reset the world with Tiny, so a numbered level becomes a one-move
 * level that a single "right" swipe wins. Level 1 is left to the example's own build. Start loads
 * a level, Pause double-taps, and Leave clicks a button and waits for the scene to change. Each
 * test chains loads, gestures, clicks and runs of frames, then checks the shown texts, the
 * LevelsManager save and the loaded scene's name.
 */
using UnityEngine;
using Xunit;

public class PanelTests
{
	// Builds any level file "NN_..." (but the example's level 1) as a tiny level: floor at x -1 and 0, a blue cubot at 0, its arrival at 1
	internal static void Tiny(string _name)
	{
		int num;
		// Only names like "10_TwoRedCubes_Level" pass: two digits, then an underscore, and not
		// level 1. "Menus" fails at its third letter 'n' and "Level_8_Cinematic" at 'v', so menus
		// and cinematics keep their usual build.
		if (_name.Length < 3 || _name[2] != '_' || !int.TryParse(_name.Substring(0, 2), out num) || num == 1) return;
		Scenes.Level(num);
		TestWorld.Floor(-1, 0, 0);
		// The arrival sits one step right of the cubot, past the floor row. One "right" swipe from
		// 0 wins in 1 move, while "left" moves the cubot to -1 without winning.
		Scenes.Entity("Case", new Vector3(1, 0, 0), entityType.Case, entitySubtype.None, colorType.Blue, false, true, true, null);
		TestWorld.Cubot(colorType.Blue, 0, 0);
	}

	// Loads the tiny level of that number
	internal static GameObject Start(int _num)
	{
		// The number goes through the manager's level file name, which Tiny builds on load. The 30
		// frames let the level settle before the first gesture.
		TestWorld.Load(LevelsManager.DefaultLevelsManager().getLevelFile(_num));
		TestWorld.Frames(30);
		return TestWorld.Game().gameObject;
	}

	static GameObject Pause()
	{
		// Two taps in a row make the double tap that opens the pause panel. The 80 frames let it
		// show, and the panel is then a component of the returned Game object.
		Gestures.Play(Gestures.Tap(1));
		Gestures.Play(Gestures.Tap(1));
		TestWorld.Frames(80);
		return TestWorld.Game().gameObject;
	}

	// Clicks the button and runs frames until another scene is loaded; its name
	static string Leave(GameObject _game, string _button)
	{
		string from = Application.loadedLevelName;
		Assert.True(TestWorld.Click(_game, _button));
		// The wait stops after 300 frames. A click that loads nothing then returns the unchanged
		// name, so the caller's comparison fails instead of hanging.
		for (int i = 0; i < 300 && Application.loadedLevelName == from; i++) Host.Frame();
		return Application.loadedLevelName;
	}

	static void Key(KeyCode _key)
	{
		// One frame takes the key press, then 100 frames let the panel change.
		Host.SetInput(null, new[] { _key }, null);
		Host.Frame();
		TestWorld.Frames(100);
	}

	static void Shows(GameObject _game, params string[] _texts)
	{
		// Each text must equal an enabled text under the object exactly, so "Level 2" would not
		// match "Level 20".
		foreach (string text in _texts) Assert.Contains(text, TestWorld.Texts(_game));
	}

	[Fact]
	public void DoubleTapPausesTheLevelTakingNoSwipeUntilResume()
	{
		TestWorld.Reset(Tiny);
		// A stored best of 7 is what the pause panel shows as "Your Best Score".
		LevelsManager.DefaultLevelsManager().getLevel(10).setIsFinishNbrMove(7);
		Start(10);
		TestWorld.Play("left");
		GameObject game = Pause();
		Assert.NotNull(game.GetComponent("PausePanel"));
		Shows(game, "Level 2", "\"Red Cubes are Cool\"", "Currently 1 moves", "Your Best Score : 7", "Best score : 4", "Resume");
		// While paused the swipe is not taken: the count stays 1 and the cubot stays at -1.
		TestWorld.Play("right");
		Assert.Equal(1, TestWorld.Game().getNbrMove());
		Assert.NotNull(TestWorld.CubotAt(-1, 0, 0));
		TestWorld.Click(game, "Resume");
		TestWorld.Frames(80);
		Assert.Null(game.GetComponent("PausePanel"));
		Assert.DoesNotContain("Resume", TestWorld.Texts(game));
		// After Resume a swipe counts again: right from -1 back to 0 is move 2, not yet a win.
		TestWorld.Play("right");
		Assert.Equal(2, TestWorld.Game().getNbrMove());
	}

	[Fact]
	public void WithoutEnoughCubotsTheSolutionCannotBeBoughtAndEscapeStepsBackThenCloses()
	{
		TestWorld.Reset(Tiny);
		// One cubot short of the solution's cost.
		LevelsManager.DefaultLevelsManager().addCubot(GlobalVariables.costForUnlockHelp - 1);
		GameObject game = Start(10);
		Pause();
		TestWorld.Click(game, "Level Solution");
		TestWorld.Frames(100);
		Assert.Contains("You have not enough Cubots :(", TestWorld.Texts(game));
		Assert.DoesNotContain("Yes, I give up", TestWorld.Texts(game));
		Assert.DoesNotContain("Resume", TestWorld.Texts(game));
		// Click also hits hidden texts. This checks that the hidden confirm button neither pays
		// nor leaves the level.
		TestWorld.Click(game, "Yes, I give up");
		TestWorld.Frames(80);
		Assert.Equal(GlobalVariables.costForUnlockHelp - 1, LevelsManager.DefaultLevelsManager().getCubot());
		Assert.False(LevelsManager.DefaultLevelsManager().getLevel(10).getBuySolution());
		Assert.Equal("10_TwoRedCubes_Level", Application.loadedLevelName);
		// The first Escape steps back from the message to the pause panel and the second closes
		// it. After that, a right swipe wins.
		Key(KeyCode.Escape);
		Assert.NotNull(game.GetComponent("PausePanel"));
		Assert.Contains("Resume", TestWorld.Texts(game));
		Assert.DoesNotContain("You have not enough Cubots :(", TestWorld.Texts(game));
		Key(KeyCode.Escape);
		Assert.Null(game.GetComponent("PausePanel"));
		TestWorld.Play("right");
		Assert.NotNull(game.GetComponent("WinPanel"));
	}

	[Fact]
	public void PauseRestartReloadsTheLevelWithoutItsCinematic()
	{
		TestWorld.Reset(Tiny);
		Start(8);
		// One move to -1 gives the restart something to undo: afterwards the count is 0 and the
		// cubot is back at 0. Level 8 reloads as its level scene, not as the Level_8_Cinematic
		// that Next Level from level 7 loads.
		TestWorld.Play("left");
		GameObject game = Pause();
		TestWorld.Click(game, "Restart");
		TestWorld.Frames(80);
		Assert.Equal("08_Crossing_Level", Application.loadedLevelName);
		Assert.Equal(0, TestWorld.Game().getNbrMove());
		Assert.NotNull(TestWorld.CubotAt(0, 0, 0));
	}

	[Fact]
	public void PauseLevelSelectionAndMenuOpenTheirMenusScene()
	{
		TestWorld.Reset(Tiny);
		Start(10);
		Assert.Equal("Menus", Leave(Pause(), "Level Selection"));
		Assert.Equal(menuType.LevelSelectionMenu, MenuManager.DefaultMenuManager().getMenu());
		// Leaving from level 10 opens the selection on episode 2.
		Assert.Equal(2, LevelsManager.DefaultLevelsManager().getOpenEpisode());
		// Start loads the level again from the Menus scene.
		Start(10);
		Assert.Equal("Menus", Leave(Pause(), "Menu"));
		Assert.Equal(menuType.GiveRatingMenu, MenuManager.DefaultMenuManager().getMenu());
	}

	[Fact]
	public void BuyingTheSolutionPaysCubotsAndTheGamePlaysItToAWinThatIsNotRecorded()
	{
		// No Tiny here: level 1 is the example's own scene, whose solution is the 42 moves checked
		// below.
		TestWorld.Reset();
		LevelsManager.DefaultLevelsManager().addCubot(GlobalVariables.costForUnlockHelp + 1);
		TestWorld.Load("01_Beginning_Level");
		TestWorld.Frames(30);
		GameObject game = Pause();
		TestWorld.Click(game, "Level Solution");
		TestWorld.Frames(100);
		Shows(game, "Do you want the Solution ?", "Yes, I give up");
		// Declining pays nothing: the count stays at cost + 1.
		TestWorld.Click(game, "No, I'm a Genius");
		TestWorld.Frames(100);
		Assert.Equal(GlobalVariables.costForUnlockHelp + 1, LevelsManager.DefaultLevelsManager().getCubot());
		TestWorld.Click(game, "Level Solution");
		TestWorld.Frames(100);
		TestWorld.Click(game, "Yes, I give up");
		TestWorld.Frames(300);
		// Paying leaves 1, that is cost + 1 minus cost. The 300 frames let the bought solution
		// play through to the win.
		Assert.Equal(1, LevelsManager.DefaultLevelsManager().getCubot());
		Assert.True(LevelsManager.DefaultLevelsManager().getLevel(1).getBuySolution());
		game = TestWorld.Game().gameObject;
		Assert.NotNull(game.GetComponent("WinPanel"));
		Assert.True(TestWorld.CubotAt(3, 0, 0).getIsPlaced());
		Assert.Contains("42 moves", TestWorld.Texts(game));
		// The solution's win stores no best score and clears the wish for the solution.
		Assert.Equal(0, LevelsManager.DefaultLevelsManager().getLevel(1).getIsFinishNbrMove());
		Assert.False(LevelsManager.DefaultLevelsManager().getLevel(1).getWantSolution());
	}

	[Fact]
	public void ABoughtSolutionIsPlayedAgainWithoutPaying()
	{
		TestWorld.Reset();
		// The solution is marked as bought while the player has no cubots at all. It still plays
		// to its 42 moves, and the count stays 0.
		LevelsManager.DefaultLevelsManager().getLevel(1).setBuySolution(true);
		TestWorld.Load("01_Beginning_Level");
		TestWorld.Frames(30);
		TestWorld.Click(Pause(), "Level Solution");
		TestWorld.Frames(300);
		Assert.Equal(0, LevelsManager.DefaultLevelsManager().getCubot());
		Assert.Contains("42 moves", TestWorld.Texts(TestWorld.Game().gameObject));
	}

	[Fact]
	public void WinningGivesACubotTheFirstTimeOnlyAndResetLevelReplaysIt()
	{
		TestWorld.Reset(Tiny);
		GameObject game = Start(10);
		TestWorld.Play("right");
		// The first win gives one cubot.
		Assert.Equal(1, LevelsManager.DefaultLevelsManager().getCubot());
		Assert.Contains("1 moves", TestWorld.Texts(game));
		Assert.Equal("10_TwoRedCubes_Level", Leave(game, "Reset Level"));
		TestWorld.Frames(30);
		Assert.Null(TestWorld.Game().GetComponent("WinPanel"));
		// Left to -1, right to 0, right onto the arrival makes a 3-move win. The shown best stays
		// 1, the lower score, and no second cubot is given.
		TestWorld.Play("left", "right", "right");
		Shows(TestWorld.Game().gameObject, "3 moves", "Your Best Score : 1");
		Assert.Equal(1, LevelsManager.DefaultLevelsManager().getCubot());
	}

	[Fact]
	public void TheSixthFinishedLevelShowsTheUnlockedEpisodeButNotABlockedOne()
	{
		TestWorld.Reset(Tiny);
		LevelsManager manager = LevelsManager.DefaultLevelsManager();
		// Levels 1 to 5 and 17 to 21 are finished, so winning level 6 or level 22 each makes six
		// finished in its run. Only level 6 shows an unlock.
		for (int num = 1; num <= 5; num++) manager.getLevel(num).setIsFinishNbrMove(9);
		for (int num = 17; num <= 21; num++) manager.getLevel(num).setIsFinishNbrMove(9);
		GameObject game = Start(6);
		TestWorld.Play("right");
		Shows(game, "You have just unlocked ...", "\"Red Cube\"", "Episode 2");
		Assert.True(manager.getIsUnlockGroup(2));
		// The unlock message goes away by itself within these frames.
		TestWorld.Frames(400);
		Assert.DoesNotContain("You have just unlocked ...", TestWorld.Texts(game));
		Assert.Equal("07_Stair_Level", Leave(game, "Next Level"));
		game = Start(22);
		TestWorld.Play("right");
		Assert.DoesNotContain("You have just unlocked ...", TestWorld.Texts(game));
		Assert.Contains("Next Level", TestWorld.Texts(game));
	}

	[Fact]
	public void NextLevelPlaysTheNextCinematicFirstAndCreditsFollowTheLastLevel()
	{
		TestWorld.Reset(Tiny);
		GameObject game = Start(7);
		TestWorld.Play("right");
		// From level 7, Next Level goes through level 8's cinematic first.
		Assert.Equal("Level_8_Cinematic", Leave(game, "Next Level"));
		game = Start(80);
		TestWorld.Play("right");
		// Level 80 offers Credits instead of Next Level.
		Assert.DoesNotContain("Next Level", TestWorld.Texts(game));
		Assert.Equal("Menus", Leave(game, "Credits"));
		Assert.Equal(menuType.CreditsMenu, MenuManager.DefaultMenuManager().getMenu());
	}

	[Fact]
	public void WinLevelSelectionAndMenuOpenTheirMenusScene()
	{
		TestWorld.Reset(Tiny);
		GameObject game = Start(20);
		TestWorld.Play("right");
		Assert.Equal("Menus", Leave(game, "Level Selection"));
		Assert.Equal(menuType.LevelSelectionMenu, MenuManager.DefaultMenuManager().getMenu());
		// Leaving from level 20 opens the selection on episode 3.
		Assert.Equal(3, LevelsManager.DefaultLevelsManager().getOpenEpisode());
		game = Start(20);
		TestWorld.Play("right");
		Assert.Equal("Menus", Leave(game, "Menu"));
		Assert.Equal(menuType.GiveRatingMenu, MenuManager.DefaultMenuManager().getMenu());
	}

	[Fact]
	public void AnAdIsAskedEveryEighthChangeOnlyWhenTheFullVersionIsGivenNotPurchased()
	{
		TestWorld.Reset(Tiny);
		// The full version is given but not purchased, and the ad counter is at 7, so the next
		// change is the eighth.
		PlayerPrefs.SetInt("FullVersionGived", 1);
		PlayerPrefs.SetInt("CurrentPubCount", 7);
		GameObject game = Start(10);
		TestWorld.Play("right");
		int asked = AdMob.Instance().interstitialsAsked;
		// Reset Level is that eighth change and asks for one interstitial.
		Leave(game, "Reset Level");
		Assert.Equal(asked + 1, AdMob.Instance().interstitialsAsked);
		// A bare WinPanel calls ShowPub directly: seven calls ask for nothing and the eighth asks
		// again.
		WinPanel panel = (WinPanel)new GameObject("P").AddComponent(typeof(WinPanel));
		for (int i = 0; i < 7; i++) panel.ShowPub();
		Assert.Equal(asked + 1, AdMob.Instance().interstitialsAsked);
		panel.ShowPub();
		Assert.Equal(asked + 2, AdMob.Instance().interstitialsAsked);
		// With the full version purchased, and then neither given nor purchased, 16 more calls ask
		// for no ad.
		PlayerPrefs.SetInt("FullVersionPurshased", 1);
		for (int i = 0; i < 8; i++) panel.ShowPub();
		PlayerPrefs.SetInt("FullVersionPurshased", 0);
		PlayerPrefs.SetInt("FullVersionGived", 0);
		for (int i = 0; i < 8; i++) panel.ShowPub();
		Assert.Equal(asked + 2, AdMob.Instance().interstitialsAsked);
	}
}
