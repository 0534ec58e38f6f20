using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states for the pause panel
public enum pausePanelState
{
	openMenu,
	closeMenu,
	wait,
	restartButton,
	menuButton,
	menuChooseButton,
	showHelp,
	hideHelp,
	activeHelp,
	showSolution
}
