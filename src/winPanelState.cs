using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//List of states for the winPanel
public enum winPanelState 
{
	/// <summary>
	/// Saved inspector values are indices, so new states belong after hideUnlockedLevel.
	/// </summary>
	show,
	wait,
	nextButton,
	resetButton,		
	menuButton,
	menuChooseButton,
	showUnlockedLevel,
	waitUnlockedLevel,
	hideUnlockedLevel	
}
