using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//List of states of the tutorial for the red cube
public enum tutoRedCubePanelState {
	/// <summary>
	/// showEtape1 is zero, the default value for fields of this enum.
	/// </summary>
	showEtape1,
	moveFinger,
	showEtape2,
	finish
}
