using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//List of states of the tutorial for the swap panel
public enum tutoSwapPanelState {
	/// <summary>
	/// Inspector data holds the index, so add new states without reordering existing ones.
	/// </summary>
	showEtape1,
	moveFinger,
	showEtape2,
	showEtape3,
	finish
}
