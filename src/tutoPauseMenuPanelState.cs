using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the tutorial for the pause menu
public enum tutoPauseMenuPanelState
{
	/// <summary>
	/// wait is zero, the default value of any uninitialized field of this type.
	/// </summary>
	wait,
	showFinger,
	showCircle,
	waitCircle,		
	hideCircle,
	hideFinger,
	finish
}
