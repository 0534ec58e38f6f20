using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the tutorial for the orange cube
public enum tutoOrangeCubePanelState
{
	/// <summary>
	/// Values follow declaration order, so inserting a state renumbers every later serialized
	/// value.
	/// </summary>
	showEtape1,
	moveFinger1,
	showEtape2, 	
	moveFinger2,
	showEtape3,
	showEtape4,
	moveFinger3,
	showEtape5,
	moveFinger4,
	showEtape6,
	finish
}
