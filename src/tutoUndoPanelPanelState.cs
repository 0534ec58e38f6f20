using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the tutorial for the undo panel
public enum tutoUndoPanelPanelState
{
	/// <summary>
	/// Members number from zero in order, so inserting one shifts later saved values.
	/// </summary>
	wait,
	showFinger,
	showCircle,
	waitCircle,		
	hideCircle,
	hideFinger,
	finish
}
