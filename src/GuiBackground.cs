using System;
using Boo.Lang.Runtime;

/// <summary>Gui background.</summary>
[System.Serializable]
public class GuiBackground : Gui
{
}
