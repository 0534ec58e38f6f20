using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//List of states of the tutorial for the purple cube
public enum tutoPurpleCubePanelState
{
	/// <summary>
	/// Unity saves the numeric value, so reordering changes which state inspectors show.
	/// </summary>
	showEtape1,
	moveFinger,
	showEtape2,
	finish
}
