/*
 * Initialises a picture named after the current time, then sets its texture and inset.
 */
using UnityEngine;

/// <summary>Gui sprite: a picture.</summary>
[System.Serializable]
public class GuiSprite : Gui
{
	public virtual GuiSprite init(Vector3 _position, string _texture, Rect _inset)
	{
		init("sprite_" + Time.time, _position);
		initTexture(_texture, _inset);
		return this;
	}
}
