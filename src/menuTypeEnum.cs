using UnityEngine;
using System;

// Serializable for inspector
[Serializable]

// Menus of the Menus scene
public enum menuType
{
	MainMenu,
	OptionsDesktopMenu,
	ChoosePadMenu,
	GiveRatingMenu,
	LevelSelectionMenu,
	CreditsMenu
}
