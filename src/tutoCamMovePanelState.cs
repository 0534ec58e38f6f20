using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the tutorial for the camera
public enum tutoCamMovePanelState
{
	wait,
	zoomCam,
	switchTuto,
	rotCam,
	switchTuto2,
	rotCam2,
	finish
}
