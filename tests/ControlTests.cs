/*
 * Checks touch input: how one- and two-finger touches are classed as taps, swipes, pinches and
 * turns and posted to observers, how two-finger gestures zoom, turn and tilt the camera within
 * bounds, and how tutorial panels hold the camera still and close on their own gesture. Gestures
 * feed synthetic Touch frames, mostly followed by frames for the game to react, and a recorder
 * collects the touchState of each notification. Each test loads scene "T": a level with one row of
 * floor and a blue cubot, plus any chosen tutorial panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Records the touch states posted to its object
public class ControlTestsRecorder : MonoBehaviour
{
	/// <summary>
	/// One entry per notification, in order; tests clear it between gestures.
	/// </summary>
	public List<touchState> states = new List<touchState>();

	public void NotificationTouchState(Notification _notification)
	{
		// The touch state arrives as the first item of the notification's ArrayList data; anything
		// else there raises a cast error.
		states.Add((touchState)((ArrayList)_notification.data)[0]);
	}
}

public class ControlTests
{
	/// <summary>
	/// Screen point around which the gesture helpers are built.
	/// </summary>
	static readonly Vector2 c = Gestures.center;

	// A level with a floor row and a blue cubot at x 1, opening those tutorial panels
	static Game Level(params string[] _panels)
	{
		// Panels are passed to Scenes.Level in the order given.
		TestWorld.Reset(name => { if (name == "T") { Scenes.Level(1, _panels); TestWorld.Floor(0, 4, 0); TestWorld.Cubot(colorType.Blue, 1, 0); } });
		TestWorld.Load("T");
		return TestWorld.Game();
	}

	static ControlTestsRecorder Recorder()
	{
		// A fresh object on each call; registering it with the default touch manager routes
		// notifications to it.
		ControlTestsRecorder recorder = (ControlTestsRecorder)new GameObject("Recorder").AddComponent(typeof(ControlTestsRecorder));
		TouchControlsManager.DefaultTouchControlsManager().AddObserver(recorder);
		return recorder;
	}

	// Two fingers dragged from a0, b0 to a1, b1, then a pause
	static void Two(Vector2 _a0, Vector2 _b0, Vector2 _a1, Vector2 _b1)
	{
		// Drag takes matching arrays of start and end points, one per finger.
		Gestures.Play(Gestures.Drag(new Vector2[] { _a0, _b0 }, new Vector2[] { _a1, _b1 }));
		TestWorld.Frames(30);
	}

	/// <summary>
	/// Both fingers sit on a horizontal line through the centre, _from px each side, and end _to px
	/// each side; Pinch(100, 300) spreads them from 200 to 600 px apart.
	/// </summary>
	static void Pinch(float _from, float _to) { Two(c - new Vector2(_from, 0), c + new Vector2(_from, 0), c - new Vector2(_to, 0), c + new Vector2(_to, 0)); }

	/// <summary>
	/// Fingers 200 px apart, both moved by _move, so their spacing stays the same.
	/// </summary>
	static void Swipe2(Vector2 _move) { Two(c - new Vector2(100, 0), c + new Vector2(100, 0), c - new Vector2(100, 0) + _move, c + new Vector2(100, 0) + _move); }

	static void Swipe1() { Gestures.Play(Gestures.Word("right")); TestWorld.Frames(30); }

	// Two fingers put down at _at(0), moved to _at(1) .. _at(_steps - 1) and lifted at _at(_steps), then a pause
	static void Glide(int _steps, System.Func<int, Vector2[]> _at)
	{
		// For _steps 2 this gives Began, Moved and Ended frames for both fingers, then the empty
		// frame.
		List<Touch[]> frames = new List<Touch[]>();
		for (int step = 0; step <= _steps; step++)
		{
			Vector2[] at = _at(step);
			TouchPhase phase = (step == 0) ? TouchPhase.Began : (step == _steps) ? TouchPhase.Ended : TouchPhase.Moved;
			frames.Add(new Touch[] { new Touch { fingerId = 0, position = at[0], phase = phase }, new Touch { fingerId = 1, position = at[1], phase = phase } });
		}
		// An empty frame: no finger left on the screen.
		frames.Add(new Touch[0]);
		Gestures.Play(frames);
		TestWorld.Frames(30);
	}

	// Two fingers 200 px apart turning about the centre by 10 degrees a frame
	static void Turn()
	{
		// Over six steps the pair turns by 60 degrees in all while its spacing stays fixed, so
		// only the angle changes.
		Glide(6, step => { Vector2 arm = new Vector2(100 * Mathf.Cos(step * Mathf.PI / 18), 100 * Mathf.Sin(step * Mathf.PI / 18)); return new Vector2[] { c - arm, c + arm }; });
	}

	static Transform Camera() { return GameObject.Find("Camera").transform; }

	/// <summary>
	/// Looks up a tutorial panel component by its type name on the Game object.
	/// </summary>
	static bool Has(Game _game, string _panel) { return _game.GetComponent(_panel) != null; }

	[Fact]
	public void OneFingerTapAndDragAreNotifiedToAnObserver()
	{
		Level();
		ControlTestsRecorder recorder = Recorder();
		Gestures.Play(Gestures.Tap(1));
		// A single tap is posted exactly once.
		Assert.Equal(new List<touchState> { touchState.TapOneFinger }, recorder.states);
		recorder.states.Clear();
		Swipe1();
		Assert.NotEmpty(recorder.states);
		Assert.All(recorder.states, state => Assert.Equal(touchState.SwipeOneFinger, state));
	}

	[Fact]
	public void AOneFingerTouchHeldStillIsATapAndMovedAfterwardsASwipe()
	{
		Level();
		ControlTestsRecorder recorder = Recorder();
		List<Touch[]> frames = new List<Touch[]>();
		// Four stationary frames between Began and Ended make a touch that is held without moving.
		foreach (TouchPhase phase in new TouchPhase[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended })
			frames.Add(new Touch[] { new Touch { fingerId = 0, position = c, phase = phase } });
		frames.Add(new Touch[0]);
		Gestures.Play(frames);
		Assert.Equal(new List<touchState> { touchState.TapOneFinger }, recorder.states);
		recorder.states.Clear();
		// Inserts a Moved frame 50 px to the right before the Ended frame, which shifts to index 6
		// and is moved there too, so the same held touch now ends as a swipe.
		frames.Insert(5, new Touch[] { new Touch { fingerId = 0, position = c + new Vector2(50, 0), phase = TouchPhase.Moved } });
		frames[6][0].position = c + new Vector2(50, 0);
		Gestures.Play(frames);
		Assert.NotEmpty(recorder.states);
		Assert.All(recorder.states, state => Assert.Equal(touchState.SwipeOneFinger, state));
	}

	[Fact]
	public void TwoFingerGesturesAreToldApartAndEndWithNoTapOnRelease()
	{
		Level();
		ControlTestsRecorder recorder = Recorder();
		// Each pair holds a gesture and the only state the recorder may see for it; a stray tap on
		// release would fail the All check.
		foreach (var gesture in new (System.Action, touchState)[] { (() => Swipe2(new Vector2(120, 60)), touchState.SwipeTwoFinger), (() => Pinch(100, 300), touchState.PinchTwoFinger), (Turn, touchState.RotateTwoFinger) })
		{
			recorder.states.Clear();
			gesture.Item1();
			Assert.NotEmpty(recorder.states);
			Assert.All(recorder.states, state => Assert.Equal(gesture.Item2, state));
		}
		recorder.states.Clear();
		Gestures.Play(Gestures.Tap(2));
		Assert.Equal(new List<touchState> { touchState.TapTwoFinger }, recorder.states);
	}

	[Fact]
	public void AnObserverIsNotifiedOnceAndOnceDestroyedIsDroppedWithNothingMoreToItsObject()
	{
		Level();
		ControlTestsRecorder recorder = Recorder();
		// Added a second time; the single entry after the tap shows it is still notified only
		// once.
		TouchControlsManager.DefaultTouchControlsManager().AddObserver(recorder);
		// A second recorder on the same object, never registered, also gets the notification,
		// which goes to the observer's whole object.
		ControlTestsRecorder mate = (ControlTestsRecorder)recorder.gameObject.AddComponent(typeof(ControlTestsRecorder));
		Gestures.Play(Gestures.Tap(1));
		Assert.Single(recorder.states);
		Assert.Single(mate.states);
		// Destroy takes effect at the end of a frame, hence the frames before the next tap.
		Object.Destroy(recorder);
		TestWorld.Frames(30);
		Gestures.Play(Gestures.Tap(1));
		// Neither recorder gains an entry: the destroyed observer is dropped and nothing more
		// reaches its object.
		Assert.Single(recorder.states);
		Assert.Single(mate.states);
	}

	[Fact]
	public void PinchZoomsAndTwoFingerSwipeTurnsTheCameraInALevelWithoutTutorial()
	{
		Game game = Level();
		// With no tutorial the lock is true and the camera follows gestures.
		Assert.True(game.getPanels().getLockTouchToPanel());
		// Fingers closing from 320 to 200 px apart zoom in to a scale of 1.5.
		Pinch(160, 100);
		Assert.Equal(1.5, Camera().localScale.x, 3);
		// A 120 px horizontal swipe turns the camera by 25 degrees about y and leaves its tilt at
		// 0.
		Swipe2(new Vector2(120, 0));
		Assert.Equal(25, Camera().localEulerAngles.y, 3);
		Assert.Equal(0, Camera().localEulerAngles.x, 3);
	}

	[Fact]
	public void CameraZoomStaysBetween075And2()
	{
		Level();
		// Spreading the fingers from 200 to 1000 px would zoom out past 0.75; the scale stops
		// there.
		Pinch(100, 500);
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), Camera().localScale);
		// Two strong closing pinches would push the scale past 2, where it is held.
		Pinch(600, 100);
		Pinch(600, 100);
		Assert.Equal(new Vector3(2, 2, 2), Camera().localScale);
	}

	[Fact]
	public void CameraTiltFollowsTheVerticalMoveWithin0And50()
	{
		Level();
		// A downward move tilts the camera; 120 px give 25 degrees about x.
		Swipe2(new Vector2(0, -120));
		Assert.Equal(25, Camera().localEulerAngles.x, 3);
		Assert.Equal(0, Camera().localEulerAngles.y, 3);
		// Two more such swipes would pass 50 degrees, so the tilt ends between 45 and 50.
		Swipe2(new Vector2(0, -120));
		Swipe2(new Vector2(0, -120));
		Assert.InRange(Camera().localEulerAngles.x, 45, 50);
		// A large upward move tilts back but not below 0; localEulerAngles would report a negative
		// tilt as a value near 360, which InRange rejects.
		Swipe2(new Vector2(0, 480));
		Assert.InRange(Camera().localEulerAngles.x, 0, 25);
		Swipe2(new Vector2(0, 480));
		Assert.InRange(Camera().localEulerAngles.x, 0, 25);
	}

	[Fact]
	public void CameraDoesNotMoveWhileATutorialIsOpen()
	{
		// The open camera tutorial clears the lock.
		Game game = Level("TutoCamMovePanel");
		TestWorld.Frames(30);
		Assert.False(game.getPanels().getLockTouchToPanel());
		Swipe2(new Vector2(120, -120));
		Pinch(300, 100);
		// Neither the swipe nor the pinch changed the camera.
		Assert.Equal(Vector3.zero, Camera().localEulerAngles);
		Assert.Equal(new Vector3(1, 1, 1), Camera().localScale);
	}

	[Fact]
	public void TutorialsOpenInOrderAndHandOnWhenTheirGestureComes()
	{
		Game game = Level("TutoBasicMovePanel", "TutoCamMovePanel");
		Assert.True(Has(game, "TutoBasicMovePanel"));
		// Frames let the basic-move tutorial get past its first wait, during which a swipe is
		// ignored.
		TestWorld.Frames(30);
		Swipe1();
		TestWorld.Frames(120);
		Assert.False(Has(game, "TutoBasicMovePanel"));
		Assert.True(Has(game, "TutoCamMovePanel"));
		Assert.False(game.getPanels().getLockTouchToPanel());
		// The camera tutorial needs a pinch, then a horizontal and a vertical two-finger swipe,
		// each given time to register.
		Pinch(300, 100);
		TestWorld.Frames(100);
		Swipe2(new Vector2(120, 0));
		TestWorld.Frames(100);
		Swipe2(new Vector2(0, -120));
		TestWorld.Frames(120);
		Assert.False(Has(game, "TutoCamMovePanel"));
		// With every tutorial closed, the lock is true again.
		Assert.True(game.getPanels().getLockTouchToPanel());
	}

	[Fact]
	public void BasicMoveTutorialIgnoresASwipeDuringItsFirstWait()
	{
		Game game = Level("TutoBasicMovePanel");
		// Sent straight after loading, inside the tutorial's first wait.
		Swipe1();
		TestWorld.Frames(150);
		Assert.True(Has(game, "TutoBasicMovePanel"));
		// The finger's move and fade has ended: it is hidden, not shown see-through
		Assert.All(game.gameObject.GetComponentsInChildren(typeof(GUITexture)), texture => Assert.False(((GUITexture)texture).enabled));
		// Past the wait, the same swipe closes the panel.
		Swipe1();
		TestWorld.Frames(150);
		Assert.False(Has(game, "TutoBasicMovePanel"));
		Assert.True(game.getPanels().getLockTouchToPanel());
	}

	[Fact]
	public void CameraTutorialWantsAPinchFirstThenTwoSeparateSwipes()
	{
		Game game = Level("TutoCamMovePanel");
		TestWorld.Frames(30);
		// Swipes before the pinch do not count
		Swipe2(new Vector2(120, 0));
		Swipe2(new Vector2(120, 0));
		TestWorld.Frames(100);
		Pinch(300, 100);
		TestWorld.Frames(100);
		// One swipe held past the tutorial's switch counts once
		Glide(200, step => new Vector2[] { c + new Vector2(step - 300, 0), c + new Vector2(step - 100, 0) });
		TestWorld.Frames(150);
		Assert.True(Has(game, "TutoCamMovePanel"));
		// A second, separate swipe completes the tutorial.
		Swipe2(new Vector2(0, -120));
		TestWorld.Frames(150);
		Assert.False(Has(game, "TutoCamMovePanel"));
		Assert.True(game.getPanels().getLockTouchToPanel());
	}

	[Fact]
	public void PauseMenuTutorialEndsOnADoubleTapOnly()
	{
		Game game = Level("TutoPauseMenuPanel");
		TestWorld.Frames(30);
		// Single taps 30 frames apart are too slow to count as a double tap.
		Gestures.Play(Gestures.Tap(1));
		TestWorld.Frames(30);
		Gestures.Play(Gestures.Tap(1));
		TestWorld.Frames(30);
		Assert.True(Has(game, "TutoPauseMenuPanel"));
		// Two taps with no frames between them make a double tap, which closes the panel within
		// two frames.
		Gestures.Play(Gestures.Tap(1));
		Gestures.Play(Gestures.Tap(1));
		TestWorld.Frames(2);
		Assert.False(Has(game, "TutoPauseMenuPanel"));
		Assert.True(game.getPanels().getLockTouchToPanel());
	}

	[Fact]
	public void UndoTutorialEndsOnATwoFingerDoubleTapThatUndoesTheMove()
	{
		Game game = Level("TutoUndoPanel");
		TestWorld.Play("right");
		Assert.Equal(1, game.getNbrMove());
		TestWorld.Frames(30);
		Assert.True(Has(game, "TutoUndoPanel"));
		// Undo is played as a two-finger double tap; it closes the panel and takes back the move.
		TestWorld.Play("undo");
		TestWorld.Frames(2);
		Assert.False(Has(game, "TutoUndoPanel"));
		Assert.Equal(0, game.getNbrMove());
		Assert.True(game.getPanels().getLockTouchToPanel());
	}
}
