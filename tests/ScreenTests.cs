/*
 * Tests of the options menu, the music manager, the splash, a quote cinematic and BlinkOutline.
 * The options tests cover the music and sound arrows, screen modes, clearing progress and ways
 * out. OpenOptions sets the menu before loading the Menus scene. ClickRow picks an arrow by its
 * row, because TestWorld.Click would take the first matching text. Sources reads the music
 * manager's audio sources; the first is the loop and later ones are sounds. The splash test checks
 * how an old save is upgraded, row by row, before the splash moves on to the menus.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// Heights of the music, sound and screen mode rows as fractions of the screen. The same "&lt;"
	/// and "&gt;" texts appear on each row.
	/// </summary>
	const float music = 0.85f, sound = 0.7f, screenMode = 0.4f;

	// The Menus scene opened on the options menu, its buttons ready
	static GameObject OpenOptions()
	{
		// Set before the load so the Menus scene opens straight on the options.
		MenuManager.DefaultMenuManager().setMenu(menuType.OptionsDesktopMenu);
		TestWorld.Load("Menus");
		TestWorld.Frames(80);
		return GameObject.Find("Menus");
	}

	// Clicks the shown element with that text on that row, then waits out the 0.1 s between clicks
	static void ClickRow(string _text, float _y)
	{
		foreach (GUIText text in GameObject.Find("Menus").GetComponentsInChildren(typeof(GUIText)))
		{
			// Text and row must both match, the row within 0.01 of the height, since the arrows
			// repeat on every row.
			if (text.text != _text || Mathf.Abs(text.transform.position.y - _y) > 0.01f) continue;
			GUITexture texture = (GUITexture)text.GetComponent(typeof(GUITexture));
			// The point is the element's screen fraction times the screen size, plus the middle of
			// its texture inset. For x 0.5 on an 800-wide screen and an inset at -20 of width 40,
			// it is 400 - 20 + 20 = 400.
			Vector2 at = new Vector2(text.transform.position.x * Screen.width + texture.pixelInset.x + texture.pixelInset.width / 2, _y * Screen.height + texture.pixelInset.y + texture.pixelInset.height / 2);
			Host.SetInput(null, null, at);
			TestWorld.Frames(7);
			return;
		}
		// No match fails the test with the text and row it looked for.
		Assert.Fail("no " + _text + " at " + _y);
	}

	static AudioSource[] Sources()
	{
		// Fetched first so the manager's object exists for Find.
		MusicManager.DefaultMusicManager();
		Component[] found = GameObject.Find("Default Music Manager").GetComponentsInChildren(typeof(AudioSource));
		return System.Array.ConvertAll(found, component => (AudioSource)component);
	}

	static Level Level(int _num) { return LevelsManager.DefaultLevelsManager().getLevel(_num); }

	[Fact]
	public void OptionsArrowsMoveMusicAndSoundByTenWithinZeroToHundred()
	{
		TestWorld.Reset();
		MusicManager.DefaultMusicManager().setActivateSound(10);
		GameObject menus = OpenOptions();
		Assert.Contains("Music Volume : ", TestWorld.Texts(menus));
		// Music starts at 100: ">" keeps it at 100, and two "<" make 80. The loop then plays at 80
		// / 100 = 0.8.
		ClickRow(">", music);
		Assert.Equal(100, PlayerPrefs.GetInt("music_activate", -1));
		ClickRow("<", music);
		ClickRow("<", music);
		Assert.Equal(80, PlayerPrefs.GetInt("music_activate", -1));
		Assert.Equal(0.8f, Sources()[0].volume, 3);
		Assert.Contains("80", TestWorld.Texts(menus));
		// Sound starts at 10: two "<" stop at 0 rather than going below, and one ">" gives 10
		// again. Music keeps its 80.
		ClickRow("<", sound);
		ClickRow("<", sound);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_activate", -1));
		ClickRow(">", sound);
		Assert.Equal(10, PlayerPrefs.GetInt("sound_activate", -1));
		Assert.Contains("10", TestWorld.Texts(menus));
		Assert.Equal(80, MusicManager.DefaultMusicManager().getActivateMusic());
	}

	[Fact]
	public void OptionsArrowClicksAreOnlyTakenATenthOfASecondApart()
	{
		TestWorld.Reset();
		GameObject menus = OpenOptions();
		// Click takes the first "<", the music row, on three frames in a row. Only the first click
		// is taken, so 100 becomes 90.
		for (int i = 0; i < 3; i++) TestWorld.Click(menus, "<");
		Assert.Equal(90, MusicManager.DefaultMusicManager().getActivateMusic());
	}

	[Fact]
	public void ScreenModeButtonsCycleFullScreenAndResolutionsAndReopenTheOptions()
	{
		string save = TestWorld.Reset();
		GameObject menus = OpenOptions();
		Assert.Contains("FullScreen", TestWorld.Texts(menus));
		// "<" from full screen, mode 0, gives mode 1 at 800x600 in a window. The options are
		// opened again, so Menus is looked up afresh.
		ClickRow("<", screenMode);
		Assert.Equal(1, PlayerPrefs.GetInt("ScreenModeType", -1));
		Assert.Equal(800, Screen.width);
		Assert.Equal(600, Screen.height);
		Assert.False(Screen.fullScreen);
		menus = GameObject.Find("Menus");
		Assert.NotNull(menus.GetComponent("OptionsDesktopMenu"));
		TestWorld.Frames(80);
		Assert.Contains("800x600", TestWorld.Texts(menus));
		// ">" from mode 1 goes back to 0 at 1920 in full screen, and ">" from 0 wraps to 3,
		// 1920x1080 in a window. "<" from 3 wraps back to 0.
		ClickRow(">", screenMode);
		Assert.Equal(0, PlayerPrefs.GetInt("ScreenModeType", -1));
		Assert.Equal(1920, Screen.width);
		Assert.True(Screen.fullScreen);
		TestWorld.Frames(80);
		ClickRow(">", screenMode);
		Assert.Equal(3, PlayerPrefs.GetInt("ScreenModeType", -1));
		Assert.Equal(1920, Screen.width);
		Assert.False(Screen.fullScreen);
		TestWorld.Frames(80);
		Assert.Contains("1920x1080", TestWorld.Texts(GameObject.Find("Menus")));
		ClickRow("<", screenMode);
		Assert.Equal(0, PlayerPrefs.GetInt("ScreenModeType", -1));
		Assert.True(Screen.fullScreen);

		// Restart keeps the save file, so a stored mode is what the reopened options show. Mode 2
		// reads as 1280x720, and 4, outside 0 to 3, as FullScreen.
		TestWorld.Restart(save);
		PlayerPrefs.SetInt("ScreenModeType", 2);
		Assert.Contains("1280x720", TestWorld.Texts(OpenOptions()));
		TestWorld.Restart(save);
		PlayerPrefs.SetInt("ScreenModeType", 4);
		Assert.Contains("FullScreen", TestWorld.Texts(OpenOptions()));
	}

	[Fact]
	public void ClearAsksYesOrNoAndOnlyYesClearsTheProgress()
	{
		TestWorld.Reset();
		Level(1).setIsFinishNbrMove(2);
		// With level 1's best saved and group 2 unlocked, level 9 is open before the clear.
		LevelsManager.DefaultLevelsManager().setUnlockGroup(2);
		GameObject menus = OpenOptions();
		Assert.DoesNotContain("Yes", TestWorld.Texts(menus));
		// Clear is swapped for Yes and No; No brings Clear back and keeps the progress.
		TestWorld.Click(menus, "Clear");
		TestWorld.Frames(60);
		Assert.Contains("Yes", TestWorld.Texts(menus));
		Assert.Contains("No", TestWorld.Texts(menus));
		Assert.DoesNotContain("Clear", TestWorld.Texts(menus));
		TestWorld.Click(menus, "No");
		TestWorld.Frames(60);
		Assert.Contains("Clear", TestWorld.Texts(menus));
		Assert.DoesNotContain("No", TestWorld.Texts(menus));
		Assert.Equal(2, Level(1).getIsFinishNbrMove());
		Assert.True(Level(9).getIsUnlocked());
		TestWorld.Click(menus, "Clear");
		TestWorld.Frames(60);
		// Yes clears the bests and locks level 9, while level 1 stays unlocked.
		TestWorld.Click(menus, "Yes");
		TestWorld.Frames(60);
		Assert.Equal(0, Level(1).getIsFinishNbrMove());
		Assert.False(Level(9).getIsUnlocked());
		Assert.True(Level(1).getIsUnlocked());
		Assert.Contains("Clear", TestWorld.Texts(menus));
	}

	[Fact]
	public void BackEscapeAndChooseLeaveTheOptionsMenu()
	{
		foreach (string leave in new[] { "Back", "Escape", "Choose" })
		{
			// A fresh world for each way out.
			TestWorld.Reset();
			GameObject menus = OpenOptions();
			if (leave == "Escape")
			{
				Host.SetInput(null, new[] { KeyCode.Escape }, null);
				Host.Frame();
			}
			else TestWorld.Click(menus, leave);
			// Each way keeps the options for 30 frames. By 70 frames it has removed them, their
			// menu and Gui components and every text.
			TestWorld.Frames(30);
			Assert.NotNull(menus.GetComponent("OptionsDesktopMenu"));
			TestWorld.Frames(40);
			Assert.Null(menus.GetComponent("OptionsDesktopMenu"));
			Assert.Null(menus.GetComponent(typeof(MenuType)));
			Assert.Null(menus.GetComponent(typeof(Gui)));
			Assert.Empty(menus.GetComponentsInChildren(typeof(GUIText)));
		}
	}

	[Fact]
	public void LoopPlaysWhenMusicIsOnAndPausesAtZero()
	{
		TestWorld.Reset();
		AudioSource loop = Sources()[0];
		TestWorld.Frames(2);
		// The loop does not start by itself, only on playLoop.
		Assert.False(loop.isPlaying);
		MusicManager.DefaultMusicManager().playLoop();
		Host.Frame();
		Assert.True(loop.isPlaying);
		Assert.Equal("Sounds/Music_Loop_Wisps_Of_Whorls", loop.clip.name);
		TestWorld.Frames(60);
		Assert.True(loop.isPlaying);
		// Music at 0 stops the loop. Raising it to 50 plays the loop again at 0.5, even right
		// after pauseLoop; pauseLoop at a nonzero volume stops it.
		MusicManager.DefaultMusicManager().setActivateMusic(0);
		Host.Frame();
		Assert.False(loop.isPlaying);
		MusicManager.DefaultMusicManager().pauseLoop();
		MusicManager.DefaultMusicManager().setActivateMusic(50);
		Host.Frame();
		Assert.True(loop.isPlaying);
		Assert.Equal(0.5f, loop.volume, 3);
		MusicManager.DefaultMusicManager().pauseLoop();
		Host.Frame();
		Assert.False(loop.isPlaying);
	}

	[Fact]
	public void SoundsPlayAtTheSoundVolumeOnceAtATimeAndAreCleanedUp()
	{
		TestWorld.Reset();
		MusicManager manager = MusicManager.DefaultMusicManager();
		AudioClip door = Resources.Load("Sounds/Sound_Door_Open") as AudioClip;
		manager.setActivateSound(40);
		// The second door in the same frame adds no source: the three sources are the loop, one
		// door and the teleport.
		manager.playMusic(door);
		manager.playMusic(door);
		manager.playMusic(Resources.Load("Sounds/Sound_Teleport") as AudioClip);
		Host.Frame();
		AudioSource[] sources = Sources();
		Assert.Equal(3, sources.Length);
		Assert.True(sources[1].isPlaying);
		Assert.Same(door, sources[1].clip);
		// Sound level 40 plays at 0.4.
		Assert.Equal(0.4f, sources[1].volume, 3);
		TestWorld.Frames(10);
		// Ten frames later the same clip adds a fourth source.
		manager.playMusic(door);
		Assert.Equal(4, Sources().Length);
		// Finished sounds are removed: two sources remain after 45 more frames, and only the loop
		// after 15 more.
		TestWorld.Frames(45);
		Assert.Equal(2, Sources().Length);
		TestWorld.Frames(15);
		Assert.Single(Sources());

		manager.playMusic(door);
		Host.Frame();
		AudioSource last = Sources()[1];
		// Sound at 0 stops and removes the playing sound.
		manager.setActivateSound(0);
		Host.Frame();
		Assert.False(last.isPlaying);
		Assert.Single(Sources());
	}

	[Fact]
	public void SplashPlaysMusicUpgradesOldSaveAnimatesLogoThenLoadsMenus()
	{
		TestWorld.Reset();
		// An old 1.1.0 save: level 1's best of 1 becomes 2, the other bests stay, and the version
		// is set to 1.4.0.
		PlayerPrefs.SetString("AppVersion", "1.1.0");
		Level(1).setIsFinishNbrMove(1);
		Level(2).setIsFinishNbrMove(5);
		TestWorld.Load("Splash");
		Host.Frame();
		Assert.True(Sources()[0].isPlaying);
		Assert.Equal(2, Level(1).getIsFinishNbrMove());
		Assert.Equal(5, Level(2).getIsFinishNbrMove());
		Assert.Equal(0, Level(3).getIsFinishNbrMove());
		Assert.Equal("1.4.0", PlayerPrefs.GetString("AppVersion", ""));

		GameObject camera = GameObject.Find("Main Camera");
		Component[] sprites = camera.GetComponentsInChildren(typeof(GUITexture));
		Assert.Equal(2, sprites.Length);
		// The first of the two logo sprites moves right to 0.425 within 60 frames and fades below
		// half opacity by 125. Menus loads by 155.
		float start = sprites[0].transform.position.x;
		TestWorld.Frames(60);
		Assert.True(((GUITexture)sprites[0]).enabled && ((GUITexture)sprites[1]).enabled);
		Assert.True(sprites[0].transform.position.x > start);
		Assert.Equal(0.425f, sprites[0].transform.position.x, 3);
		TestWorld.Frames(65);
		Assert.True(((GUITexture)sprites[0]).color.a < 0.5f);
		Assert.Equal("Splash", Application.loadedLevelName);
		TestWorld.Frames(30);
		Assert.Equal("Menus", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Menus"));
	}

	[Fact]
	public void SplashUpgradesOnlyTheStepsTheSavedVersionMissed()
	{
		// With no saved version (the first entry is never written) or 1.0.8, music and sound go
		// back to 100, level 1's best rises from 1 to 2 and level 9 opens. 1.2.0 only raises the
		// best, and 1.3.0 and later change nothing. A newer 2.0.0 is kept; every other version is
		// saved as 1.4.0.
		string[] versions = { "0.0.0", "1.0.8", "1.2.0", "1.3.0", "2.0.0", "1.4.0" };
		int[] musics = { 100, 100, 30, 30, 30, 30 };
		int[] bests = { 2, 2, 2, 1, 1, 1 };
		bool[] unlocked = { true, true, false, false, false, false };
		for (int i = 0; i < versions.Length; i++)
		{
			TestWorld.Reset();
			if (i > 0) PlayerPrefs.SetString("AppVersion", versions[i]);
			MusicManager.DefaultMusicManager().setActivateMusic(30);
			MusicManager.DefaultMusicManager().setActivateSound(30);
			for (int num = 1; num <= 6; num++) Level(num).setIsFinishNbrMove(1);
			TestWorld.Load("Splash");
			Assert.Equal(musics[i], MusicManager.DefaultMusicManager().getActivateMusic());
			Assert.Equal(musics[i], MusicManager.DefaultMusicManager().getActivateSound());
			Assert.Equal(bests[i], Level(1).getIsFinishNbrMove());
			Assert.Equal(unlocked[i], Level(9).getIsUnlocked());
			Assert.Equal(i == 4 ? "2.0.0" : "1.4.0", PlayerPrefs.GetString("AppVersion", ""));
		}
	}

	[Fact]
	public void QuoteShowsTextAndPictureForAboutSixSecondsThenLoadsLevelOne()
	{
		TestWorld.Reset();
		TestWorld.Load("Level_1_Cinematic");
		TestWorld.Frames(30);
		GameObject quotes = GameObject.Find("Quotes");
		List<string> texts = TestWorld.Texts(quotes);
		Assert.Contains("\"Our whole life is solving puzzles\"", texts);
		Assert.Contains("_Erno_Rubik", texts);
		GUITexture picture = (GUITexture)quotes.GetComponentsInChildren(typeof(GUITexture))[0];
		Assert.True(picture.enabled);
		Assert.Equal("Textures/Quotes/1", picture.texture.name);
		// The quote stays through 270 frames, and level 1 is loaded by 310.
		TestWorld.Frames(240);
		Assert.Equal("Level_1_Cinematic", Application.loadedLevelName);
		TestWorld.Frames(40);
		Assert.Equal("01_Beginning_Level", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Game"));
	}

	[Fact]
	public void BlinkOutlineAddsTheOutlineForTwoSecondsThenRestoresTheMaterials()
	{
		TestWorld.Reset();
		GameObject cube = new GameObject("Cube");
		Renderer renderer = (Renderer)cube.AddComponent(typeof(Renderer));
		Material[] own = renderer.materials;
		cube.AddComponent(typeof(BlinkOutline));
		Host.Frame();
		// The outline is added as a second material after the cube's own, which stays first.
		Assert.Equal(2, renderer.materials.Length);
		Assert.Same(own[0], renderer.materials[0]);
		Assert.Equal("Materials/highlight_none", renderer.materials[1].name);
		// Still outlined after 96 frames. By 101 the renderer has its own array back, the very
		// same object.
		TestWorld.Frames(95);
		Assert.Equal(2, renderer.materials.Length);
		TestWorld.Frames(5);
		Assert.Same(own, renderer.materials);
	}
}
