/*
 * Turns Unity touches into gesture states through a per-frame state machine and posts each
 * recognised gesture through NotificationCenter. In one frame Update can record the first finger,
 * pick the one- or two-finger path from a second finger or elapsed time, and track those fingers
 * to a tap, swipe, pinch or rotation. Waiting states are not posted, and a frame without touches
 * resets all tracking.
 */
using System;
using System.Collections;
using UnityEngine;

public class TouchControlsManager : MonoBehaviour
{
	[NonSerializedAttribute]
	static TouchControlsManager defaultTouchControlsManager;
	[NonSerializedAttribute()]
	static GameObject TouchControlsManagerObject;
	/// <summary>
	/// Seconds after the first touch: a release before this counts as a tap, while a single finger
	/// held past it may become a swipe.
	/// </summary>
	protected float minimumTimeUntilMove = 0.05f;
	/// <summary>
	/// Weights for the midpoint shift in pixels, the change in finger distance and the rotation in
	/// degrees before the three scores are compared.
	/// </summary>
	protected float swipeDelta = 1.0f;
	protected float pinchDelta = 1.0f;
	protected float rotateDelta = 5.0f;
	protected touchState state = touchState.WaitingFirstTouch;
	protected int[] fingerDown= new int[2];
	protected Vector2[] fingerDownPosition= new Vector2[2];
	/// <summary>
	/// Frame in which each finger was recorded, so a touch still in its Began phase is accepted
	/// only during that frame.
	/// </summary>
	protected int[] fingerDownFrame= new int[2];
	protected float firstTouchTime;
	protected Touch[] fingerTouch= new Touch[2];
	/// <summary>
	/// Finger-to-finger vector and midpoint from the previous two-finger frame; Vector2.zero means
	/// none is stored yet.
	/// </summary>
	protected Vector2 saveLastVector= Vector2.zero;
	protected Vector2 saveLastPosition= Vector2.zero;
	/// <summary>
	/// Set once the two-finger path is entered, so that lifting all fingers soon enough reports
	/// TapTwoFinger.
	/// </summary>
	protected bool doubleTapAvailable = false;
	// DefaultTouchControlsManager has to be initialized before playing
	public static TouchControlsManager DefaultTouchControlsManager()
	{
		if (!defaultTouchControlsManager)
		{
			TouchControlsManagerObject = new GameObject("Default TouchControls Manager");
			defaultTouchControlsManager = (TouchControlsManager)TouchControlsManagerObject.AddComponent(typeof(TouchControlsManager));
		}

		// Make it not be destroyed automatically when loading new scenes
		DontDestroyOnLoad(defaultTouchControlsManager);
		return defaultTouchControlsManager;
	}

	public virtual void AddObserver(object _observer)
	{
		NotificationCenter.DefaultCenter().AddObserver(_observer, "NotificationTouchState");
	}

	/// <summary>
	/// New arrays are allocated, not cleared, so an array already posted in a notification keeps
	/// its contents.
	/// </summary>
	public virtual void ResetTouchState()
	{
		state = touchState.WaitingFirstTouch;
		fingerDown = new int[2];
		fingerDownPosition = new Vector2[2];
		fingerDownFrame = new int[2];
		firstTouchTime = 0;
		fingerTouch = new Touch[2];
		saveLastVector = Vector2.zero;
		saveLastPosition = Vector2.zero;
		doubleTapAvailable = false;
	}

	public virtual void Start()
	{
		ResetTouchState();
	}

	public virtual void Update()
	{
		int touchCount = Input.touchCount;
		Touch touch = default(Touch);
		bool fingerOneTouchDeclared = false;
		bool fingerTwoTouchDeclared = false;
		if (touchCount == 0)
		{
			// Both values are read before the reset clears them. A two-finger touch lifted within
			// minimumTimeUntilMove of the first touch yields TapTwoFinger, posted once; the next
			// empty frame returns to WaitingFirstTouch.
			bool _doubleTapAvailable = doubleTapAvailable;
			float _firstTouchTime = firstTouchTime;
			ResetTouchState();
			if (_doubleTapAvailable && Time.time <= _firstTouchTime + minimumTimeUntilMove)
				state = touchState.TapTwoFinger;
		}
		else
		{
			Touch[] touches = Input.touches;
			int touchIter = 0;
			// The state blocks are sequential ifs, not else-ifs, so one frame can pass through
			// several states.
			if (state == touchState.WaitingFirstTouch)
			{
				for (touchIter = 0; touchIter < touchCount; touchIter++)
				{
					touch = touches[touchIter];
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
					{
						state = touchState.WaitingSecondTouch;
						firstTouchTime = Time.time;
						fingerDown[0] = touch.fingerId;
						fingerDownPosition[0] = touch.position;
						fingerDownFrame[0] = Time.frameCount;
						break;
					}
				}
			}
			if (state == touchState.WaitingSecondTouch)
			{
				// Another active touch with a different fingerId starts the two-finger path.
				for (touchIter = 0; touchIter < touchCount; touchIter++)
				{
					touch = touches[touchIter];
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
						if (touchCount >= 2 && touch.fingerId != fingerDown[0])
						{
							state = touchState.WaitingTwoFingerMovement;
							fingerDown[1] = touch.fingerId;
							fingerDownPosition[1] = touch.position;
							fingerDownFrame[1] = Time.frameCount;
							break;
						}
				}
				// Both checks use the last touch the loop examined. Held past
				// minimumTimeUntilMove, the first finger moves to the one-finger path; if it is
				// released sooner, the result is a one-finger tap.
				if (state == touchState.WaitingSecondTouch && !(Time.time <= firstTouchTime + minimumTimeUntilMove))
					if (touch.fingerId == fingerDown[0])
						state = touchState.WaitingOneFingerMovement;
				if (state == touchState.WaitingSecondTouch && !(Time.time >= firstTouchTime + minimumTimeUntilMove))
					if (touch.fingerId == fingerDown[0])
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							state = touchState.TapOneFinger;
			}
			if (state == touchState.WaitingOneFingerMovement || state == touchState.SwipeOneFinger)
			{
				for (touchIter = 0; touchIter < touchCount; touchIter++)
				{
					touch = touches[touchIter];
					// Known fingers are matched by fingerId; a Began touch counts for its slot
					// only in its recorded frame, and an unknown new finger fills the first empty
					// slot.
					if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended)
					{
						if (touch.fingerId == fingerDown[0])
						{
							fingerTouch[0] = touch;
							fingerOneTouchDeclared = true;
						}
						else if (touch.fingerId == fingerDown[1])
						{
							fingerTouch[1] = touch;
							fingerTwoTouchDeclared = true;
						}
					}
					else
						if (touch.phase == TouchPhase.Began)
						{
							if (touch.fingerId == fingerDown[0] && fingerDownFrame[0] == Time.frameCount)
							{
								fingerTouch[0] = touch;
								fingerOneTouchDeclared = true;
							}
							if (touch.fingerId == fingerDown[1] && fingerDownFrame[1] == Time.frameCount)
							{
								fingerTouch[1] = touch;
								fingerTwoTouchDeclared = true;
							}
							else
								if (touch.fingerId != fingerDown[0] && touch.fingerId != fingerDown[1])
									if (!fingerOneTouchDeclared)
									{
										fingerDown[0] = touch.fingerId;
										fingerTouch[0] = touch;
										fingerOneTouchDeclared = true;
									}
									else
										if (!fingerTwoTouchDeclared)
										{
											fingerDown[1] = touch.fingerId;
											fingerTouch[1] = touch;
											fingerTwoTouchDeclared = true;
										}
						}
				}
				// A missing first finger or any second finger stops the gesture until all fingers
				// lift. Otherwise a swipe stays a swipe, and a waiting finger swipes when the last
				// touch moved or taps when it ended; a stationary finger keeps waiting.
				if (!fingerOneTouchDeclared || fingerTwoTouchDeclared)
					state = touchState.WaitingNoFinger;
				else
					if (state != touchState.WaitingOneFingerMovement)
						state = touchState.SwipeOneFinger;
					else
						if (touch.phase == TouchPhase.Moved)
							state = touchState.SwipeOneFinger;
						else
							if (touch.fingerId == fingerDown[0] && touch.phase == TouchPhase.Ended)
								state = touchState.TapOneFinger;
			}
			if (state == touchState.WaitingTwoFingerMovement || state == touchState.SwipeTwoFinger || state == touchState.PinchTwoFinger || state == touchState.RotateTwoFinger)
			{
				if (state == touchState.WaitingTwoFingerMovement && !doubleTapAvailable)
					doubleTapAvailable = true;
				for (touchIter = 0; touchIter < touchCount; touchIter++)
				{
					touch = touches[touchIter];
					if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended)
					{
						if (touch.fingerId == fingerDown[0])
						{
							fingerTouch[0] = touch;
							fingerOneTouchDeclared = true;
						}
						else if (touch.fingerId == fingerDown[1])
						{
							fingerTouch[1] = touch;
							fingerTwoTouchDeclared = true;
						}
					}
					else
						if (touch.phase == TouchPhase.Began)
						{
							if (touch.fingerId == fingerDown[0] && fingerDownFrame[0] == Time.frameCount)
							{
								fingerTouch[0] = touch;
								fingerOneTouchDeclared = true;
							}
							if (touch.fingerId == fingerDown[1] && fingerDownFrame[1] == Time.frameCount)
							{
								fingerTouch[1] = touch;
								fingerTwoTouchDeclared = true;
							}
							else
								if (touch.fingerId != fingerDown[0] && touch.fingerId != fingerDown[1])
									if (!fingerOneTouchDeclared)
									{
										fingerDown[0] = touch.fingerId;
										fingerTouch[0] = touch;
										fingerOneTouchDeclared = true;
									}
									else
										if (!fingerTwoTouchDeclared)
										{
											fingerDown[1] = touch.fingerId;
											fingerTouch[1] = touch;
											fingerTwoTouchDeclared = true;
										}
						}
				}
				// A missing finger after minimumTimeUntilMove stops tracking until all fingers
				// lift; sooner, losing both counts as a two-finger tap.
				if (!fingerOneTouchDeclared || !fingerTwoTouchDeclared)
				{
					if (!(Time.time <= firstTouchTime + minimumTimeUntilMove))
						state = touchState.WaitingNoFinger;
					else
						if (!fingerOneTouchDeclared && !fingerTwoTouchDeclared)
							state = touchState.TapTwoFinger;
				}
				else
				{
					// With nothing saved yet, the current vector and midpoint serve as the old
					// ones.
					Vector2 oldVector = saveLastVector;
					if (oldVector == Vector2.zero)
						oldVector = fingerTouch[1].position - fingerTouch[0].position;
					Vector2 newVector = fingerTouch[1].position - fingerTouch[0].position;
					if (saveLastVector != newVector)
						saveLastVector = newVector;
					Vector2 oldPosition = saveLastPosition;
					if (oldPosition == Vector2.zero)
						oldPosition = (fingerTouch[0].position + fingerTouch[1].position) / 2;
					Vector2 newPosition = (fingerTouch[0].position + fingerTouch[1].position) / 2;
					if (saveLastPosition != newPosition)
						saveLastPosition = newPosition;
					Vector2 oldVectorUnit = oldVector / oldVector.magnitude;
					Vector2 newVectorUnit = newVector / newVector.magnitude;
					// This is the cosine between the old and new vectors; at 1 or above no turn is
					// measured and Acos, which returns NaN above 1, is skipped.
					float angle = Vector2.Dot(newVectorUnit, oldVectorUnit);
					Vector2 directionVector = oldPosition - newPosition;
					float shiftMove = directionVector.magnitude * swipeDelta;
					float distanceChange = oldVector.magnitude - newVector.magnitude;
					float shiftPinch = Mathf.Abs(distanceChange * pinchDelta);
					float shiftRotate = 0;
					if (!(angle >= 1))
					{
						float angleInRadians = Mathf.Acos(angle);
						Vector3 vector3New = new Vector3(newVector.x, newVector.y);
						Vector3 vector3Old = new Vector3(oldVector.x, oldVector.y);
						// Both vectors lie in the XY plane, so this z is the turn's sign, dropped
						// by Mathf.Abs. A 10 degree turn gives cosine 0.985, Acos 0.1745 radians,
						// which is 10 degrees, times rotateDelta 5 for a score of 50.
						float vectorNormalizedZ = Vector3.Cross(vector3New, vector3Old).normalized.z;
						shiftRotate = Mathf.Abs(angleInRadians * 180 / Mathf.PI * vectorNormalizedZ * rotateDelta);
					}
					// The current gesture's score is doubled, so it must be clearly outscored
					// before the state changes.
					if (state == touchState.SwipeTwoFinger)
						shiftMove *= 2;
					if (state == touchState.PinchTwoFinger)
						shiftPinch *= 2;
					if (state == touchState.RotateTwoFinger)
						shiftRotate *= 2;
					// The largest score wins, ties favouring swipe and then pinch; if all three
					// are zero the state is unchanged. Scores 4, 3 and 50 choose RotateTwoFinger.
					if (shiftMove != 0 || shiftPinch != 0 || shiftRotate != 0)
						if (!(shiftMove < shiftPinch) && !(shiftMove < shiftRotate))
							state = touchState.SwipeTwoFinger;
						else
							if (!(shiftPinch < shiftMove) && !(shiftPinch < shiftRotate))
								state = touchState.PinchTwoFinger;
							else
								state = touchState.RotateTwoFinger;
				}
			}
		}
		// Settled gestures are posted as a two-item ArrayList of the state and the fingerTouch
		// array.
		if (state != touchState.WaitingFirstTouch && state != touchState.WaitingSecondTouch && state != touchState.WaitingOneFingerMovement && state != touchState.WaitingTwoFingerMovement && state != touchState.WaitingNoFinger)
		{
			ArrayList _messageToBroadcast = new ArrayList();
			_messageToBroadcast.Add(state);
			_messageToBroadcast.Add(fingerTouch);
			NotificationCenter.DefaultCenter().PostNotification(this, "NotificationTouchState", _messageToBroadcast);
		}
	}

}
