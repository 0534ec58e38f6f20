/*
 * Sets up a Gui element with text only, storing the string, colour and size and then copying them
 * onto mText.
 */
using System;
using Boo.Lang.Runtime;

/// <summary>Gui text.</summary>
[System.Serializable]
public class GuiText : Gui
{
    public virtual GuiText init(UnityEngine.Vector3 _position, string _text, UnityEngine.Color _textColor, int _textSize)
    {
        // Time.time stays the same within a frame, so two texts created in one frame get the same
        // name.
        init("text_" + UnityEngine.Time.time, _position);
        mTextString = _text;
        mTextColor = _textColor;
        mTextSize = _textSize;
        // mToTextSize starts equal to mTextSize.
        mToTextSize = _textSize;
        mText.text = mTextString;
        mText.color = mTextColor;
        mText.fontSize = mTextSize;
        return this;
    }
}
