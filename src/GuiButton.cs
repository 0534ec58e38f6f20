/*
 * Sets up a Gui element with a texture, a text label, its colour and its size, and returns itself
 * so calls can be chained.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>Gui button.</summary>
[System.Serializable]
public class GuiButton : Gui
{
	public virtual GuiButton init(Vector3 _position, string _text, Color _textColor, int _textSize, string _texture, Rect _inset)
	{
		init("button_" + Time.time, _position);
		initTexture(_texture, _inset);
		mTextColor = _textColor;
		mTextSize = _textSize;
		// mToTextSize starts equal to the current size.
		mToTextSize = _textSize;
		setText(_text);
		return this;
	}
}
