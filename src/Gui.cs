using UnityEngine;
using System;
using System.Collections;

// Base of the Gui elements: a child object holding a GUIText and, where there is a picture, a GUITexture.
// x and y of its position are fractions of the screen, z the depth.
[System.Serializable]
public class Gui : MonoBehaviour
{
	//
	// Variables
	//
	protected GameObject		mObject;
	protected GUIText			mText;
	protected GUITexture		mTexture;
	protected string			mTextString = string.Empty;
	protected Color				mTextColor = Color.black;
	protected int				mTextSize;
	protected int				mToTextSize;
	protected Vector3			mPosition;
	protected Vector3			mToPosition;
	protected Rect				mInset;
	protected Rect				mToInset;
	protected Vector3			mOffset;		// Out of place while sliding
	protected float				mAlpha = 1;
	protected bool				mIsShow = true;
	protected Action<ArrayList>	mClick;
	
	// Animations: name -> time it started, name -> last frame it was called
	protected Hashtable			mAnimStart = new Hashtable();
	protected Hashtable			mAnimFrame = new Hashtable();
	protected Vector3			mFromPosition;
	protected Rect				mFromInset;
	protected int				mFromTextSize;
	
	//
	// Functions
	//
	public virtual Gui init(string _name, Vector3 _position)
	{
		// The GUIText lives on a child object of its own, so destroy() can remove it without
		// removing this component.
		mObject = new GameObject(_name);
		mObject.transform.parent = transform;
		mText = mObject.AddComponent(typeof(GUIText)) as GUIText;
		mPosition = _position;
		mToPosition = _position;
		// apply() needs mText, so the GUIText is added before it runs. Until initTexture adds a
		// GUITexture, apply() skips the picture.
		apply();
		return this;
	}
	
	// The picture of the element
	protected virtual void initTexture(string _texture, Rect _inset)
	{
		mTexture = mObject.AddComponent(typeof(GUITexture)) as GUITexture;
		// Resources.Load gives null for a path it cannot find, and the picture is then left
		// without a texture.
		mTexture.texture = Resources.Load(_texture) as Texture2D;
		mInset = _inset;
		mToInset = _inset;
		apply();
	}
	
	//
	// GET & SET
	//
	public virtual bool getIsShow() { return mIsShow; }
	public virtual Gui hide() { mIsShow = false; apply(); return this; }
	public virtual Gui show() { mIsShow = true; apply(); return this; }
	public virtual Gui setAlignment(TextAlignment _alignment)	{ mText.alignment = _alignment; return this; }
	public virtual Gui setAnchor(TextAnchor _anchor)			{ mText.anchor = _anchor; return this; }
	public virtual Gui setPixelOffset(Vector2 _pixelOffset)		{ mText.pixelOffset = _pixelOffset; return this; }
	public virtual Gui setClikable(Action<ArrayList> _click)	{ mClick = _click; return this; }
	public virtual Gui setText(string _text)			{ mTextString = _text; apply(); return this; }
	public virtual Gui setPosition(Vector3 _position)	{ mPosition = _position; apply(); return this; }
	/// <summary>
	/// Nothing moves here. Only a transform or moveFadeBoth animation carries mPosition towards
	/// this target.
	/// </summary>
	public virtual Gui translate(Vector3 _position)		{ mToPosition = _position; return this; }	// Target of the transform animations
	/// <summary>
	/// The target size comes from the current size and is truncated: size 20 at scale 1.5 gives 30,
	/// and size 15 gives 22.
	/// </summary>
	public virtual Gui scale(Rect _inset, float _textScale) { mToInset = _inset; mToTextSize = (int)(mTextSize * _textScale); return this; }
	
	// Removes its element; the caller destroys the component
	public virtual Gui destroy()
	{
		Destroy(mObject);
		return this;
	}
	
	// Runs the clickable's action when a click or a tap is released on the shown element in this frame
	public virtual void checkClick()
	{
		if (!mIsShow || mClick == null)
			return;
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Ended && getScreenRect().Contains(touch.position))
			{
				// At most one call per frame. Returning here also skips the mouse check, so the
				// same frame cannot run the action a second time.
				mClick(null);
				return;
			}
		if (Input.GetMouseButtonUp(0) && getScreenRect().Contains(Input.mousePosition))
			mClick(null);
	}
	
	// Where the element stands on the screen, in pixels
	protected virtual Rect getScreenRect()
	{
		// x and y are fractions of the screen: x 0.5 on an 800 px wide screen gives 400.
		Vector2 center = new Vector2(mPosition.x * Screen.width, mPosition.y * Screen.height);
		if (mTexture)
			return new Rect(center.x + mInset.x, center.y + mInset.y, mInset.width, mInset.height);
		// The text width is only estimated, at half the size per character: 10 characters at size
		// 20 give 100 px.
		float width = mTextString.Length * mTextSize / 2f;
		float left = (mText.anchor == TextAnchor.MiddleLeft) ? center.x : (mText.anchor == TextAnchor.MiddleRight) ? center.x - width : center.x - width / 2;
		return new Rect(left, center.y - mTextSize / 2f, width, mTextSize);
	}
	
	// 0 while the named animation runs, 1 once it has run its time; a name not called on the frame before starts over
	public virtual float anim(string _name, typeAnimGui _type, float _time)
	{
		// Missing one frame restarts the animation from the current state, so it must be called
		// every frame until it returns 1.
		if (mAnimFrame[_name] == null || (int)mAnimFrame[_name] < Time.frameCount - 1)
		{
			mAnimStart[_name] = Time.time;
			// The start values are taken only on a restart, so a transform runs from wherever the
			// element stands at that moment.
			mFromPosition = mPosition;
			mFromInset = mInset;
			mFromTextSize = mTextSize;
			if (_type == typeAnimGui.show || _type == typeAnimGui.moveFadeBoth || _type.ToString().EndsWith("Show"))
				mIsShow = true;
		}
		mAnimFrame[_name] = Time.frameCount;
		// elapsed is clamped, so ease ends exactly at 1 and the ease function is never asked for a
		// time past the end.
		float elapsed = Math.Min(Time.time - (float)mAnimStart[_name], _time);
		bool end = elapsed >= _time;
		// A zero or negative time jumps straight to the end state.
		float ease = (_time <= 0) ? 1 : AnimationGui.easeBoth(elapsed, 0, 1, _time);
		
		switch (_type)
		{
		case typeAnimGui.fadeShow:	mAlpha = ease; break;
		case typeAnimGui.fadeHide:	mAlpha = 1 - ease; break;
		// The offset is in screen fractions, so 1 starts or ends the element a full screen away.
		case typeAnimGui.slideVerticalShow:			mOffset = new Vector3(0, 1 - ease, 0); break;
		case typeAnimGui.slideVerticalHide:			mOffset = new Vector3(0, ease, 0); break;
		case typeAnimGui.slideInvertVerticalShow:	mOffset = new Vector3(0, ease - 1, 0); break;
		case typeAnimGui.slideInvertVerticalHide:	mOffset = new Vector3(0, -ease, 0); break;
		case typeAnimGui.slideHorizontalShow:		mOffset = new Vector3(1 - ease, 0, 0); break;
		case typeAnimGui.slideHorizontalHide:		mOffset = new Vector3(ease, 0, 0); break;
		case typeAnimGui.slideInvertHorizontalShow:	mOffset = new Vector3(ease - 1, 0, 0); break;
		case typeAnimGui.slideInvertHorizontalHide:	mOffset = new Vector3(-ease, 0, 0); break;
		case typeAnimGui.transform:
			float back = (_time <= 0) ? 1 : AnimationGui.backBoth(elapsed, 0, 1, _time);
			mPosition = mFromPosition + (mToPosition - mFromPosition) * back;
			mInset = new Rect(mFromInset.x + (mToInset.x - mFromInset.x) * back, mFromInset.y + (mToInset.y - mFromInset.y) * back,
				mFromInset.width + (mToInset.width - mFromInset.width) * back, mFromInset.height + (mToInset.height - mFromInset.height) * back);
			mTextSize = (int)(mFromTextSize + (mToTextSize - mFromTextSize) * back);
			break;
		case typeAnimGui.moveFadeBoth:
			mPosition = mFromPosition + (mToPosition - mFromPosition) * ease;
			// The alpha rises and falls back: ease 0.25 gives 0.5, 0.5 gives 1 and 0.75 gives 0.5.
			mAlpha = (ease < 0.5f) ? ease * 2 : (1 - ease) * 2;
			break;
		}
		
		// A hide, or a move and fade, leaves the element hidden, back in its place
		if (end && (_type == typeAnimGui.hide || _type == typeAnimGui.moveFadeBoth || _type.ToString().EndsWith("Hide")))
		{
			mIsShow = false;
			// The alpha is reset so that a later show is not left see-through.
			mAlpha = 1;
			mOffset = Vector3.zero;
		}
		apply();
		return end ? 1 : 0;
	}
	
	// Shows the state of the element on its GUIText and GUITexture
	protected virtual void apply()
	{
		// mOffset only moves what is drawn. mPosition keeps the real place, and getScreenRect
		// ignores the slide.
		mObject.transform.position = mPosition + mOffset;
		mText.text = mTextString;
		mText.color = new Color(mTextColor.r, mTextColor.g, mTextColor.b, mTextColor.a * mAlpha);
		mText.fontSize = mTextSize;
		mText.enabled = mIsShow;
		if (mTexture)
		{
			mTexture.pixelInset = mInset;
			// Grey 0.5 with alpha 0.5 is the GUITexture colour that draws the picture unchanged.
			// Only the alpha follows mAlpha.
			mTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f * mAlpha);
			mTexture.enabled = mIsShow;
		}
	}
}
