using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the options menu
public enum optionsDesktopMenuState
{
	show,
	wait,
	returnMenu,
	chooseControlerMenu,
	deleteDataMenu,
	deleteDataMenuYes,
	deleteDataMenuNo
}
