using System;
using Boo.Lang.Runtime;

/// <summary>Gui text.</summary>
[System.Serializable]
public class GuiText : Gui
{
    public new virtual GuiText init(UnityEngine.Vector3 _position, string _text, UnityEngine.Color _textColor, int _textSize)
    {
        ((Gui)(this)).init(Boo.Lang.Runtime.RuntimeServices.op_Addition("text_", (object)UnityEngine.Time.time), _position);
        mTextString = _text;
        mTextColor = _textColor;
        mTextSize = _textSize;
        mToTextSize = _textSize;
        mText.text = mTextString;
        mText.color = mTextColor;
        mText.fontSize = mTextSize;
        return this;
    }
}
