/*
 * Checks how cubots move on a swipe: each colour's step rule, blocking by walls and cubots,
 * falling off edges, swipes read relative to the turned camera, and undo, including when it is
 * refused. Each test builds level 1 in scene "T", lets it settle for ten frames, plays words such
 * as "right" or "undo" through TestWorld and asserts cubot colours at x and z on y 0 with the
 * game's move count.
 */
using System;
using UnityEngine;
using Xunit;

public class MoveTests
{
	// A level scene "T" (level 1, no tutorial panel) holding what _build makes, loaded and settled
	static Game Level(Action _build)
	{
		TestWorld.Reset(name => { if (name == "T") { Scenes.Level(1); _build(); } });
		TestWorld.Load("T");
		TestWorld.Frames(10);
		return TestWorld.Game();
	}

	static void Area(int _toX, int _toZ)
	{
		// Floor rows z 0 to _toZ, each from x 0 to _toX; Area(14, 14) makes a 15 by 15 square.
		for (int z = 0; z <= _toZ; z++) TestWorld.Floor(0, _toX, z);
	}

	static void Wall(int _x, int _z)
	{
		Scenes.Entity("Wall", new Vector3(_x, 0, _z), entityType.Case, entitySubtype.None, colorType.None, true, false, false, null);
	}

	static void AssertCubot(colorType _color, int _x, int _z)
	{
		EntityCubot cubot = TestWorld.CubotAt(_x, 0, _z);
		// Fails with the expected colour and place when no cubot stands there, before the colour
		// check could dereference null.
		Assert.True(cubot != null, _color + " cubot expected at " + _x + "," + _z);
		Assert.Equal(_color, cubot.getColor());
	}

	[Fact]
	public void TwoFingerDoubleTapTakesTheLastMoveBack()
	{
		Game game = Level(() => { TestWorld.Floor(0, 4, 0); TestWorld.Cubot(colorType.Blue, 1, 0); });
		// Two moves then undo leave the cubot where the first move put it, at x 2, with one move
		// counted.
		TestWorld.Play("right", "right", "undo");
		AssertCubot(colorType.Blue, 2, 0);
		Assert.Equal(1, game.getNbrMove());
	}

	[Fact]
	public void EachColourMovesByItsRuleAndOrangeAsTheCubotItFollows()
	{
		Game game = Level(() =>
		{
			Area(14, 14);
			TestWorld.Cubot(colorType.Blue, 1, 1);
			TestWorld.Cubot(colorType.Green, 13, 1);
			TestWorld.Cubot(colorType.Red, 1, 8);
			TestWorld.Cubot(colorType.Purple, 13, 13);
			TestWorld.Cubot(colorType.Red, 6, 4);
			TestWorld.Cubot(colorType.Orange, 6, 3);
			TestWorld.Cubot(colorType.Orange, 13, 7);
		});
		// Blue steps 1 and green 1 the other way, red jumps 2 and purple 2 the other way; the
		// orange at x 6, z 3 moves 2 like the red beside it, and the lone orange at x 13, z 7
		// stays.
		TestWorld.Play("right");
		AssertCubot(colorType.Blue, 2, 1);
		AssertCubot(colorType.Green, 12, 1);
		AssertCubot(colorType.Red, 3, 8);
		AssertCubot(colorType.Purple, 11, 13);
		AssertCubot(colorType.Red, 8, 4);
		AssertCubot(colorType.Orange, 8, 3);
		AssertCubot(colorType.Orange, 13, 7);
		// Up is +z under the same rules, so green and purple go toward -z.
		TestWorld.Play("up");
		AssertCubot(colorType.Blue, 2, 2);
		AssertCubot(colorType.Green, 12, 0);
		AssertCubot(colorType.Red, 3, 10);
		AssertCubot(colorType.Purple, 11, 11);
		AssertCubot(colorType.Red, 8, 6);
		AssertCubot(colorType.Orange, 8, 5);
		AssertCubot(colorType.Orange, 13, 7);
		Assert.Equal(2, game.getNbrMove());
	}

	[Fact]
	public void WallsAndCubotsStopACubotAndOnlyMovesThatMoveACubotCount()
	{
		Game game = Level(() =>
		{
			TestWorld.Floor(0, 3, 0); Wall(4, 0); TestWorld.Cubot(colorType.Blue, 3, 0);
			TestWorld.Floor(0, 3, 2); Wall(4, 2); TestWorld.Cubot(colorType.Blue, 2, 2); TestWorld.Cubot(colorType.Blue, 3, 2);
			TestWorld.Floor(0, 3, 4); TestWorld.Cubot(colorType.Blue, 1, 4); TestWorld.Cubot(colorType.Green, 2, 4);
			Wall(0, 6); TestWorld.Floor(1, 2, 6); Wall(3, 6); TestWorld.Cubot(colorType.Red, 2, 6);
		});
		// Nothing moves: walls stop the front blues, the blue at x 2, z 2 is stopped by the cubot
		// ahead, the pair at z 4 head into each other, and the wall at x 3 stops the red's jump.
		TestWorld.Play("right");
		AssertCubot(colorType.Blue, 3, 0);
		AssertCubot(colorType.Blue, 2, 2);
		AssertCubot(colorType.Blue, 3, 2);
		AssertCubot(colorType.Blue, 1, 4);
		AssertCubot(colorType.Green, 2, 4);
		AssertCubot(colorType.Red, 2, 6);
		// A gesture that moves no cubot adds no move.
		Assert.Equal(0, game.getNbrMove());
		// Every cubot moves; the red, whose landing case x 0 is a wall, stops one case short at x
		// 1.
		TestWorld.Play("left");
		AssertCubot(colorType.Blue, 2, 0);
		AssertCubot(colorType.Blue, 1, 2);
		AssertCubot(colorType.Blue, 2, 2);
		AssertCubot(colorType.Blue, 0, 4);
		AssertCubot(colorType.Green, 3, 4);
		AssertCubot(colorType.Red, 1, 6);
		Assert.Equal(1, game.getNbrMove());
	}

	[Fact]
	public void AnEdgeMakesACubotFallAndBeDestroyedButATwoStepCubotStopsOnTheLastCase()
	{
		Game game = Level(() =>
		{
			TestWorld.Floor(0, 2, 0); TestWorld.Cubot(colorType.Blue, 2, 0);
			TestWorld.Floor(0, 2, 2); TestWorld.Cubot(colorType.Purple, 1, 2);
		});
		// Blue steps past the floor's end at x 2 and is destroyed; purple goes left and, with no
		// floor at x -1, stops at x 0.
		TestWorld.Play("right");
		Assert.Single(TestWorld.Cubots());
		Assert.Null(GameObject.Find("CubotBlue"));
		AssertCubot(colorType.Purple, 0, 2);
		Assert.Equal(1, game.getNbrMove());
	}

	[Fact]
	public void SwipesFollowTheTurnedCameraRig()
	{
		Level(() => { Area(4, 4); TestWorld.Cubot(colorType.Blue, 2, 2); });
		// Turned a quarter about y, the screen's right is -z and its up is +x
		GameObject.Find("Camera").transform.localEulerAngles = new Vector3(0, 90, 0);
		TestWorld.Play("right");
		AssertCubot(colorType.Blue, 2, 1);
		TestWorld.Play("up");
		AssertCubot(colorType.Blue, 3, 1);
	}

	[Fact]
	public void UndoRestoresColoursAndTheFollowedColourOfOrange()
	{
		Game game = Level(() =>
		{
			TestWorld.Floor(0, 3, 0); TestWorld.Floor(0, 1, 1); Wall(2, 1); TestWorld.Floor(0, 3, 2);
			TestWorld.Cubot(colorType.Blue, 0, 0); TestWorld.Cubot(colorType.Orange, 0, 1); TestWorld.Cubot(colorType.Red, 0, 2);
			TestWorld.Floor(0, 1, 5); TestWorld.Floor(3, 3, 5);
			Scenes.Entity("Swap", new Vector3(2, 0, 5), entityType.Case, entitySubtype.CaseSwap, colorType.Red, false, true, false, null);
			TestWorld.Cubot(colorType.Green, 3, 5);
		});
		EntityCubotOrange orange = (EntityCubotOrange)TestWorld.CubotAt(0, 0, 1);
		Assert.Equal(colorType.Red, orange.getColorFollow());
		// Green moves left onto the red swap case at x 2, z 5 and turns red; orange moves one
		// case, as blue does, and now follows blue.
		TestWorld.Play("right");
		Assert.Equal(1, game.getNbrMove());
		AssertCubot(colorType.Blue, 1, 0);
		AssertCubot(colorType.Orange, 1, 1);
		AssertCubot(colorType.Red, 2, 2);
		AssertCubot(colorType.Red, 2, 5);
		Assert.Equal(colorType.Blue, orange.getColorFollow());
		// Undo restores every colour and place, all four cubots and the orange's followed colour.
		TestWorld.Play("undo");
		Assert.Equal(0, game.getNbrMove());
		AssertCubot(colorType.Blue, 0, 0);
		AssertCubot(colorType.Orange, 0, 1);
		AssertCubot(colorType.Red, 0, 2);
		AssertCubot(colorType.Green, 3, 5);
		Assert.Equal(4, TestWorld.Cubots().Count);
		Assert.Equal(colorType.Red, orange.getColorFollow());
	}

	[Fact]
	public void UndoIsRefusedAtNoMovesDuringAMoveAndOnSingleOrSlowTapsAndSkipsStillSwipes()
	{
		Game game = Level(() => { TestWorld.Floor(0, 3, 0); Wall(4, 0); TestWorld.Cubot(colorType.Blue, 1, 0); });
		// Undo with no moves does nothing.
		TestWorld.Play("undo");
		AssertCubot(colorType.Blue, 1, 0);
		Assert.Equal(0, game.getNbrMove());
		TestWorld.Play("right");
		// A swipe with no frames after it, so the undo arrives while this second move still runs
		// and is refused.
		Gestures.Play(Gestures.Word("right"));
		TestWorld.Play("undo");
		AssertCubot(colorType.Blue, 3, 0);
		Assert.Equal(2, game.getNbrMove());
		// The wall at x 4 stops this move, so it is not counted and the later undo skips it.
		TestWorld.Play("right");
		// Two separate two-finger taps 30 frames apart are not a double tap and undo nothing.
		Gestures.Play(Gestures.Tap(2));
		TestWorld.Frames(30);
		Gestures.Play(Gestures.Tap(2));
		TestWorld.Frames(30);
		AssertCubot(colorType.Blue, 3, 0);
		Assert.Equal(2, game.getNbrMove());
		// Takes back the last counted move, from x 3 to x 2.
		TestWorld.Play("undo");
		AssertCubot(colorType.Blue, 2, 0);
		Assert.Equal(1, game.getNbrMove());
	}
}
