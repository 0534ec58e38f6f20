/*
 * Builds a Gui element that covers the whole screen with a texture at the given depth, and returns
 * itself.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>Gui background.</summary>
[System.Serializable]
public class GuiBackground : Gui
{
	// A picture over the whole screen
	public virtual GuiBackground init(string _texture, int _depth)
	{
		init("background_" + Time.time, new Vector3(0.5f, 0.5f, _depth));
		// The inset starts half a screen left and down and is full-screen sized, so at 1920x1080
		// it is Rect(-960, -540, 1920, 1080).
		initTexture(_texture, new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height));
		return this;
	}
}
