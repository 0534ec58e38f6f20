using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// List of states of the quotes cinematic
public enum quotesCinematicState
{
	showTitle,
	waitTitle,
	hideTitle,
	finish
}
