using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

//Use to select transition between Gui
public enum typeAnimGui 
{ 
	/// <summary>
	/// none is zero, so any unset field of this type means no transition.
	/// </summary>
	none,
	wait,
	show,
	hide,
	fadeShow,
	fadeHide,
	fadeBlink,
	slideVerticalShow,
	slideVerticalHide,
	slideHorizontalShow,
	slideHorizontalHide,
	slideInvertVerticalShow,
	slideInvertVerticalHide,
	slideInvertHorizontalShow,
	slideInvertHorizontalHide,
	transform,
	moveFadeBoth
}
