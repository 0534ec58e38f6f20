using System;
using Boo.Lang.Runtime;

/// <summary>Gui button.</summary>
[System.Serializable]
public class GuiButton : Gui
{
}
