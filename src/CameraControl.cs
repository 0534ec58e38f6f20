/*
 * Turns two-finger touch notifications into camera zoom and rotation by scaling and rotating the
 * object this component is on. Start registers with the touch manager, which then calls
 * NotificationTouchState. A pinch compares the current finger spread with the spread saved from
 * the previous notification, and a swipe does the same with the midpoint. A 0.1 second saveReset
 * invoke clears both saved values once notifications stop, so each new gesture begins with a zero
 * delta.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraControl : MonoBehaviour
{
	/// <summary>
	/// This is the scale change per pixel of finger-distance change. For example, pinching inward
	/// by 100 pixels gives 100 * 0.005 = 0.5 more scale.
	/// </summary>
	protected float 	zoomEpsilon = 0.005f;
	protected float 	rotateEpsilon = 0.25f;
	protected float 	rotateKeyboardEpsilon = 1.5f;
	protected float		ScrollWheelEpsilon = 2f;
	protected float 	zoomKeyboardEpsilon = 0.015f;
	protected float 	rotateXAxisEpsilon = 1f;
	protected float 	rotateYAxisEpsilon = 0.75f;
	protected float		PadZoomEpsilon = 0.15f;
	protected float 	Ps3PadZoomEpsilon = 0.05f;

	protected Game 		game;
	protected GameObject cameraObject;
	/// <summary>
	/// These hold the finger vector and midpoint from the previous gesture notification;
	/// Vector2.zero means no previous sample.
	/// </summary>
	protected Vector2 	saveLastVector;
	protected Vector2 	saveLastPosition;

	// Start.
	public virtual void Start()
	{
		game = GameObject.Find("Game").GetComponent("Game") as Game;
		
		cameraObject = gameObject;

		TouchControlsManager.DefaultTouchControlsManager().AddObserver(this);
		saveLastVector = Vector2.zero;
		saveLastPosition = Vector2.zero;
	}
	
	// Update.
	public virtual void Update(){}
	
	// Notification Touch State.
	public virtual void NotificationTouchState(Notification notification)
	{
		if(notification.data != null)
		{
			ArrayList data = (ArrayList)notification.data;
			touchState state = (touchState)data[0];
			Touch[] touches = (Touch[])data[1];
			
			// Pinch - 2fingers.
			if(state == touchState.PinchTwoFinger && game.getPanels().getLockTouchToPanel())
			{
				Vector2 lastPositionForVector = saveLastVector;
				// On the first sample of a gesture the last vector equals the current one, so the
				// zoom delta is zero.
				if(lastPositionForVector == Vector2.zero) lastPositionForVector = touches[1].position - touches[0].position;
				
				Vector2 currentPositionForVector = touches[1].position - touches[0].position;
				
				if(saveLastVector != currentPositionForVector) saveLastVector = currentPositionForVector;
				
				// The spread shrinking from 300 to 200 pixels gives (300 - 200) * 0.005 = 0.5,
				// which enlarges the scale; spreading the fingers shrinks it.
				float zoomFactor = (lastPositionForVector.magnitude - currentPositionForVector.magnitude);
				zoomFactor = zoomFactor * zoomEpsilon;
				ZoomCamera(zoomFactor);
				
				// Restarting the timer on each notification keeps the saved vector while samples
				// keep arriving less than 0.1 seconds apart.
				CancelInvoke("saveReset");
				Invoke("saveReset", 0.1f);
			}

			// Swipe two finger.
			if(state == touchState.SwipeTwoFinger && game.getPanels().getLockTouchToPanel())
			{
				Vector2 lastPositionForVector = saveLastPosition;
				if(lastPositionForVector == Vector2.zero) lastPositionForVector = (touches[0].position + touches[1].position) / 2;
				
				Vector2 currentPositionForVector = (touches[0].position + touches[1].position) / 2;
				
				if(saveLastPosition != currentPositionForVector) saveLastPosition = currentPositionForVector;
				
				// Moving both fingers 10 pixels right gives forVector.x = -10, so xValue = 10 *
				// 0.25 = 2.5 degrees of yaw. Vertical motion maps to pitch the same way.
				Vector2 forVector = lastPositionForVector - currentPositionForVector;
				float xValue = -forVector.x;
				xValue = xValue * rotateEpsilon;
				float yValue = forVector.y;
				yValue = yValue * rotateEpsilon;
				RotationCamera(xValue, yValue);
				
				CancelInvoke("saveReset");
				Invoke("saveReset", 0.1f);
			}
		}
	}

	// Zoom camera.
	public virtual void ZoomCamera(float _value)
	{
		cameraObject.transform.localScale += new Vector3(_value, _value, _value);
		// Keeps the uniform scale within 0.75..2. Only x is tested because all three axes always
		// change together.
		if(cameraObject.transform.localScale.x <= 0.75f) { cameraObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f); return; }
		if(cameraObject.transform.localScale.x >= 2f) { cameraObject.transform.localScale = new Vector3(2f, 2f, 2f); return; }
	}
	
	// Rotation camera.
	public virtual void RotationCamera(float _xValue, float _yValue)
	{
		// Y.
		if(cameraObject.transform.localEulerAngles.x + _yValue >= 0)
		{
			// Pitch changes only when the result stays within 0..50; a step that would leave that
			// range is dropped, not clamped. Yaw has no limit.
			if(cameraObject.transform.localEulerAngles.x + _yValue <= 50)
			{
				cameraObject.transform.localEulerAngles = new Vector3(cameraObject.transform.localEulerAngles.x + _yValue, cameraObject.transform.localEulerAngles.y, cameraObject.transform.localEulerAngles.z);
			}
		}
		
		// X.
		cameraObject.transform.localEulerAngles = new Vector3(cameraObject.transform.localEulerAngles.x, cameraObject.transform.localEulerAngles.y + _xValue, cameraObject.transform.localEulerAngles.z);
	}
	
	// Save reset.
	public virtual void saveReset()
	{
		// Clearing both saved values makes the next pinch or swipe start from a zero delta.
		saveLastVector = Vector2.zero;
		saveLastPosition = Vector2.zero;
	}
}
