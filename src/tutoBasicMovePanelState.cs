using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the tutorial for the basic move
public enum tutoBasicMovePanelState
{
	wait,
	moveCubot,
	finish
}
