/*
 * Checks the special cases of a level: buttons driving doors, swap cases, teleport pads and
 * blocks. Each test builds scene "T" through Level, lays floors, cases and cubots by x and z,
 * plays moves or undos through TestWorld, then asserts where cubots stand, their types, the move
 * count and whether a door or block collides. The helpers wrap Scenes.Entity, and a driver object
 * links a door to its button or a pad to its partner.
 */
using System;
using UnityEngine;
using Xunit;

public class CaseTests
{
	// Builds the level scene "T" with Game, Stage and Camera, then the entities, and loads it
	static void Level(Action _entities)
	{
		TestWorld.Reset(name => { if (name == "T") { Scenes.Level(2); _entities(); } });
		TestWorld.Load("T");
	}

	/// <summary>
	/// Places a case at y 0 named after its subtype; _driver, when given, is the entity that drives
	/// it, as a button drives its door. Its three flags are false, true, false, which Wall and
	/// CubotAbove vary.
	/// </summary>
	static GameObject Case(entitySubtype _subtype, colorType _color, float _x, float _z, GameObject _driver = null)
	{
		return Scenes.Entity("Case" + _subtype, new Vector3(_x, 0, _z), entityType.Case, _subtype, _color, false, true, false, _driver);
	}

	/// <summary>
	/// A case with no subtype or colour whose first flag is true; unlike Case it takes a height, so
	/// a wall can stand at y 1 to stop a stacked cubot.
	/// </summary>
	static void Wall(float _x, float _y, float _z)
	{
		Scenes.Entity("Wall", new Vector3(_x, _y, _z), entityType.Case, entitySubtype.None, colorType.None, true, true, false, null);
	}

	/// <summary>
	/// Unlike TestWorld.Cubot this takes a y, so a cubot can be placed standing on another one.
	/// </summary>
	static GameObject CubotAbove(colorType _color, float _x, float _y, float _z)
	{
		return Scenes.Entity("Cubot" + _color, new Vector3(_x, _y, _z), entityType.Cubot, entitySubtype.None, _color, false, false, false, null);
	}

	// Two teleport pads driving each other
	static void Pads(colorType _color, float _x1, float _x2, float _z)
	{
		// The first pad gets no partner yet because the other does not exist; the second is built
		// with the first as driver, then the link is closed on the first.
		GameObject pad = Case(entitySubtype.CaseTeleport, _color, _x1, _z);
		GameObject other = Case(entitySubtype.CaseTeleport, _color, _x2, _z, pad);
		((EntityObject)pad.GetComponent(typeof(EntityObject))).driver = other;
	}

	static EntityInteractive Entity(GameObject _gameObject)
	{
		// Throws an InvalidCastException if the entity behind that object is not an
		// EntityInteractive.
		return (EntityInteractive)((EntityObject)_gameObject.GetComponent(typeof(EntityObject))).getEntity();
	}

	[Fact]
	public void ButtonOpensItsDoorWhilePressedAndTheClosingDoorLiftsTheCubotOnIt()
	{
		// Set inside the build callback so the asserts can reach the door after loading.
		GameObject door = null;
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			GameObject button = Case(entitySubtype.CaseButton, colorType.None, 1, 0);
			Wall(2, 0, 0);
			TestWorld.Floor(1, 1, -1);
			TestWorld.Floor(1, 1, 2);
			// The door at x 2, z 2 is driven by the button at x 1, z 0, where the first cubot will
			// land.
			door = Case(entitySubtype.CaseDoor, colorType.None, 2, 2, button);
			Wall(2, 0, 1);
			TestWorld.Cubot(colorType.Blue, 0, 0);
			TestWorld.Cubot(colorType.Blue, 1, 2);
		});
		// Right puts the first cubot on the button; the second, at x 1, z 2, stays because the
		// door was still colliding when it tried.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(1, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(1, 0, 2)); // the door was closed when it tried
		Assert.False(Entity(door).getCollide());
		// With the door open the second cubot steps onto it, while the first is stopped by the
		// wall at x 2, z 0.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(2, 0, 2));
		// Down takes the first cubot off the button to z -1; the door closes and lifts the second
		// cubot, which the wall at x 2, z 1 kept in place, to y 1.
		TestWorld.Play("down");
		Assert.NotNull(TestWorld.CubotAt(1, 0, -1));
		Assert.True(Entity(door).getCollide());
		Assert.NotNull(TestWorld.CubotAt(2, 1, 2));
		// Each of the three gestures moved at least one cubot, so each counts.
		Assert.Equal(3, TestWorld.Game().getNbrMove());
	}

	[Fact]
	public void ColouredButtonOpensItsDoorOnlyForACubotOfItsColour()
	{
		GameObject blueDoor = null, redDoor = null;
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			// The inner Case call builds the button first so it can be passed as the door's
			// driver.
			blueDoor = Case(entitySubtype.CaseDoor, colorType.None, 5, 0, Case(entitySubtype.CaseButton, colorType.Blue, 1, 0));
			TestWorld.Floor(0, 0, 2);
			redDoor = Case(entitySubtype.CaseDoor, colorType.None, 5, 2, Case(entitySubtype.CaseButton, colorType.Red, 1, 2));
			TestWorld.Cubot(colorType.Blue, 0, 0);
			TestWorld.Cubot(colorType.Blue, 0, 2);
		});
		// Both blue cubots land on their buttons, but only the blue button opens its door; the red
		// door keeps colliding.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(1, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(1, 0, 2));
		Assert.False(Entity(blueDoor).getCollide());
		Assert.True(Entity(redDoor).getCollide());
	}

	[Fact]
	public void ClosingDoorLiftsTheWholeStackStandingOnIt()
	{
		Level(() =>
		{
			// There is no floor under the button; the cubot at x 0 stands on the button case
			// itself.
			GameObject button = Case(entitySubtype.CaseButton, colorType.None, 0, 0);
			TestWorld.Floor(0, 0, -1);
			Case(entitySubtype.CaseDoor, colorType.None, 3, 2, button);
			Wall(3, 0, 1);
			Wall(3, 1, 1);
			TestWorld.Cubot(colorType.Blue, 0, 0);
			TestWorld.Cubot(colorType.Blue, 3, 2);
			// Stacked on the cubot at x 3, z 2, which stands on the door.
			CubotAbove(colorType.Blue, 3, 1, 2);
		});
		// Lets the scene settle with the button held, so the door is open before the move.
		TestWorld.Frames(20);
		// Down takes the lower cubot off the button; the stacked pair, blocked by the walls at x
		// 3, z 1 on y 0 and y 1, stays and is raised by one as the door closes.
		TestWorld.Play("down");
		Assert.NotNull(TestWorld.CubotAt(0, 0, -1));
		Assert.NotNull(TestWorld.CubotAt(3, 1, 2));
		Assert.NotNull(TestWorld.CubotAt(3, 2, 2));
	}

	[Fact]
	public void SwapCaseTurnsTheCubotIntoItsColourAndUndoBringsTheOldColourBack()
	{
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			Case(entitySubtype.CaseSwap, colorType.Red, 1, 0);
			TestWorld.Floor(2, 3, 0);
			TestWorld.Cubot(colorType.Blue, 0, 0);
		});
		// On the red swap case the blue cubot is replaced by a red one rather than joined by it,
		// so a single cubot remains.
		TestWorld.Play("right");
		Assert.Single(TestWorld.Cubots());
		Assert.IsType<EntityCubotRed>(TestWorld.CubotAt(1, 0, 0));
		Assert.Equal(1, TestWorld.Game().getNbrMove());
		// Undo brings a blue cubot back to the start and the move count back to 0.
		TestWorld.Play("undo");
		Assert.Single(TestWorld.Cubots());
		Assert.IsType<EntityCubotBlue>(TestWorld.CubotAt(0, 0, 0));
		Assert.Equal(0, TestWorld.Game().getNbrMove());
	}

	[Fact]
	public void SwappedCubotsKeepTheirWholeHistoryAndTheSwapCaseServesAgain()
	{
		Level(() =>
		{
			TestWorld.Floor(-1, 0, 0);
			Case(entitySubtype.CaseSwap, colorType.Red, 1, 0);
			TestWorld.Floor(2, 3, 0);
			TestWorld.Cubot(colorType.Blue, -1, 0);
			TestWorld.Cubot(colorType.Blue, 0, 0);
		});
		// First move: the cubot at x 0 turns red on the swap case and the one at x -1 follows to x
		// 0.
		TestWorld.Play("right", "right");
		// the first one is a real red (it jumps two cases), the second one swapped on the same case after it
		Assert.IsType<EntityCubotRed>(TestWorld.CubotAt(3, 0, 0));
		Assert.IsType<EntityCubotRed>(TestWorld.CubotAt(1, 0, 0));
		Assert.Equal(2, TestWorld.Cubots().Count);
		// The first undo takes back only the second swap; the cubot swapped earlier stays red at x
		// 1.
		TestWorld.Play("undo");
		Assert.IsType<EntityCubotRed>(TestWorld.CubotAt(1, 0, 0));
		Assert.IsType<EntityCubotBlue>(TestWorld.CubotAt(0, 0, 0));
		// The second undo turns that cubot blue again at x 0, so undo reaches moves it made before
		// its colour changed.
		TestWorld.Play("undo");
		Assert.IsType<EntityCubotBlue>(TestWorld.CubotAt(0, 0, 0));
		Assert.IsType<EntityCubotBlue>(TestWorld.CubotAt(-1, 0, 0));
		Assert.Equal(2, TestWorld.Cubots().Count);
	}

	[Fact]
	public void TeleportCarriesTheCubotToTheOtherPadAndUndoPutsItBack()
	{
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			// Pads of no colour at x 1 and x 5; the floor at x 6 and wall at x 7 allow exactly one
			// more step after arriving.
			Pads(colorType.None, 1, 5, 0);
			TestWorld.Floor(6, 6, 0);
			Wall(7, 0, 0);
			TestWorld.Cubot(colorType.Blue, 0, 0);
		});
		// Stepping on the pad at x 1 ends the move on the pad at x 5.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(5, 0, 0));
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(6, 0, 0));
		// undone onto the pad it arrived on, the cubot is not sent again
		TestWorld.Play("undo");
		TestWorld.Frames(50);
		Assert.NotNull(TestWorld.CubotAt(5, 0, 0));
		TestWorld.Play("undo");
		// The second undo goes back past the teleport to the start and to 0 moves.
		Assert.NotNull(TestWorld.CubotAt(0, 0, 0));
		Assert.Equal(0, TestWorld.Game().getNbrMove());
	}

	[Fact]
	public void TeleportKeepsTheCubotWhenTheOtherPadIsTakenOrTheColourDiffers()
	{
		Level(() =>
		{
			TestWorld.Floor(-1, 0, 0);
			Pads(colorType.Blue, 1, 5, 0);
			Wall(6, 0, 0);
			TestWorld.Floor(0, 0, 2);
			Pads(colorType.Red, 1, 5, 2);
			Wall(2, 0, 2);
			// The cubot at x -1 follows the first one, so on the second move it reaches the blue
			// pad while the pad at x 5 is taken.
			TestWorld.Cubot(colorType.Blue, -1, 0);
			TestWorld.Cubot(colorType.Blue, 0, 0);
			TestWorld.Cubot(colorType.Blue, 0, 2);
		});
		// The cubot at x 0, z 0 is sent to x 5 and the one behind moves up to x 0.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(5, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(0, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(1, 0, 2)); // a red pad does not send a blue cubot
		// The cubot at x 5 is held by the wall at x 6, and the one at z 2 by the wall at x 2.
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(1, 0, 0)); // the other pad is taken
		Assert.NotNull(TestWorld.CubotAt(5, 0, 0));
		// Frames give any delayed teleport time to happen; none does.
		TestWorld.Frames(50);
		Assert.NotNull(TestWorld.CubotAt(1, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(1, 0, 2));
	}

	[Fact]
	public void RedJumpingOverABlockRaisesItAndUndoLowersIt()
	{
		GameObject block = null;
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			block = Case(entitySubtype.CaseBlock, colorType.None, 1, 0);
			TestWorld.Floor(2, 2, 0);
			TestWorld.Cubot(colorType.Red, 0, 0);
		});
		// The block starts without colliding, so the red cubot's two-case jump from x 0 to x 2
		// passes over it and raises it.
		Assert.False(Entity(block).getCollide());
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(2, 0, 0));
		Assert.True(Entity(block).getCollide());
		TestWorld.Play("undo");
		Assert.NotNull(TestWorld.CubotAt(0, 0, 0));
		Assert.False(Entity(block).getCollide());
	}

	[Fact]
	public void PurpleJumpRaisesABlockOfNoColourButNotOneOfAnotherColour()
	{
		GameObject block = null, redBlock = null;
		Level(() =>
		{
			TestWorld.Floor(0, 0, 0);
			block = Case(entitySubtype.CaseBlock, colorType.None, 1, 0);
			TestWorld.Floor(2, 2, 0);
			TestWorld.Floor(0, 0, 2);
			redBlock = Case(entitySubtype.CaseBlock, colorType.Red, 1, 2);
			TestWorld.Floor(2, 2, 2);
			// Purple moves two cases against the swipe, so right takes both cubots from x 2 over
			// the blocks at x 1 to x 0.
			TestWorld.Cubot(colorType.Purple, 2, 0);
			TestWorld.Cubot(colorType.Purple, 2, 2);
		});
		TestWorld.Play("right");
		Assert.NotNull(TestWorld.CubotAt(0, 0, 0));
		Assert.NotNull(TestWorld.CubotAt(0, 0, 2));
		Assert.True(Entity(block).getCollide());
		Assert.False(Entity(redBlock).getCollide());
	}

	[Fact]
	public void CubotAboveABlockGoesDownWithItWhenUndoLowersIt()
	{
		GameObject block = null;
		Level(() =>
		{
			// No floor here: the block holds the lower cubot, and the wall at x 2, y 1 keeps the
			// upper one from following right.
			block = Case(entitySubtype.CaseBlock, colorType.None, 1, 0);
			Wall(2, 1, 0);
			TestWorld.Cubot(colorType.Blue, 1, 0);
			CubotAbove(colorType.Blue, 1, 1, 0);
		});
		// the lower cubot walks off the edge: the block it left rises under the upper one, blocked by the wall
		TestWorld.Play("right");
		// Only the upper cubot remains, now held at y 1 by the raised block.
		Assert.Single(TestWorld.Cubots());
		Assert.True(Entity(block).getCollide());
		Assert.NotNull(TestWorld.CubotAt(1, 1, 0));
		// Undo lowers the block and brings the upper cubot down to y 0, where it ends at rest.
		TestWorld.Play("undo");
		Assert.False(Entity(block).getCollide());
		Assert.NotNull(TestWorld.CubotAt(1, 0, 0));
		Assert.False(TestWorld.Cubots()[0].getIsMoving());
	}
}
