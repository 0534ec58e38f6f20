/*
 * Names the three steps, show, wait and hide, of the win cubot tutorial.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable so the inspector can show it.
/// </summary>
[Serializable]
public enum tutoWinCubotState
{
	show,
	wait,
	hide	
}
