using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the splash screen
public enum splashScreenState
{
	show,
	wait,
	hide,
	finish
}
