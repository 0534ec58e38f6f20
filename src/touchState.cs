using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// States of the touch gestures
public enum touchState
{
	WaitingFirstTouch,
	WaitingSecondTouch,
	WaitingOneFingerMovement,
	WaitingTwoFingerMovement,
	WaitingNoFinger,
	TapOneFinger,
	SwipeOneFinger,
	TapTwoFinger,
	SwipeTwoFinger,
	PinchTwoFinger,
	RotateTwoFinger
}
