using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//List of states of the tutorial for the teleport panel
public enum tutoTeleportPanelState 
{
	/// <summary>
	/// Reordering these members changes which state saved scenes and prefabs select.
	/// </summary>
	showEtape1,
	moveFinger,
	showEtape2,
	showEtape3,
	finish
}
