using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// Moves of a cubot
public enum moveType
{
	Wait,
	WaitFall,
	xUp,
	xDown,
	yUp,
	yDown,
	yDownElevator,
	zUp,
	zDown
}
