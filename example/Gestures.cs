// Turns the player's gestures into the touches of successive frames, as a touch screen would give them.
using System.Collections.Generic;
using UnityEngine;

public static class Gestures
{
	public static readonly Vector2 center = new Vector2(640, 360);

	// The fingers go down at _from, move in 5 frames and lift at _to; one frame without touch follows
	public static List<Touch[]> Drag(Vector2[] _from, Vector2[] _to)
	{
		List<Touch[]> frames = new List<Touch[]>();
		for (int step = 0; step <= 6; step++)
		{
			Touch[] touches = new Touch[_from.Length];
			for (int finger = 0; finger < _from.Length; finger++)
			{
				touches[finger].fingerId = finger;
				touches[finger].position = _from[finger] + (_to[finger] - _from[finger]) * (step / 6f);
				touches[finger].phase = (step == 0) ? TouchPhase.Began : (step == 6) ? TouchPhase.Ended : TouchPhase.Moved;
			}
			frames.Add(touches);
		}
		frames.Add(new Touch[0]);
		return frames;
	}

	// The fingers touch the screen side by side for one frame
	public static List<Touch[]> Tap(int _fingers)
	{
		Touch[] down = new Touch[_fingers];
		Touch[] up = new Touch[_fingers];
		for (int finger = 0; finger < _fingers; finger++)
		{
			down[finger].fingerId = up[finger].fingerId = finger;
			down[finger].position = up[finger].position = center + new Vector2(80 * finger, 0);
			down[finger].phase = TouchPhase.Began;
			up[finger].phase = TouchPhase.Ended;
		}
		return new List<Touch[]> { down, up, new Touch[0], new Touch[0] };
	}

	// A word of the example: left, right, up, down (one-finger swipes) or undo (two-finger double tap)
	public static List<Touch[]> Word(string _word)
	{
		Vector2 direction;
		switch (_word)
		{
		case "left": direction = new Vector2(-120, 0); break;
		case "right": direction = new Vector2(120, 0); break;
		case "up": direction = new Vector2(0, 120); break;
		case "down": direction = new Vector2(0, -120); break;
		case "undo":
			List<Touch[]> frames = Tap(2);
			frames.AddRange(Tap(2));
			return frames;
		default: return new List<Touch[]>();
		}
		return Drag(new Vector2[] { center }, new Vector2[] { center + direction });
	}

	public static void Play(List<Touch[]> _frames)
	{
		foreach (Touch[] touches in _frames)
		{
			Host.SetInput(touches, null, null);
			Host.Frame();
		}
	}
}
