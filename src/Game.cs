/*
 * Runs a level's turns. Update either waits for the cubots to settle after a move or asks the
 * Helper for the next solution move. Touch notifications turn a swipe into a move, a one-finger
 * double tap into the pause panel and a two-finger double tap into undo. endMove runs after two
 * still frames: it recolours the orange cubots, then counts the move and saves undo states only if
 * setIncreaseNbrMove was called during it. The level is won once every cubot is placed.
 */
using UnityEngine;
using System.Collections;

// Component of the "Game" object: hands the player's moves to the cubots, counts them, undoes them and ends the level
[System.Serializable]
public class Game : MonoBehaviour
{
	public int				levelNum;			// Number of the level, set by the scene
	
	protected Stage			mStage;
	protected Panels		mPanels;
	protected Helper		mHelper;
	protected GameObject	mCamera;
	protected int			mNbrMove;
	protected bool			mIncreaseNbrMove;	// A cubot moved during this move
	protected bool			mMoving;			// A move is under way
	protected int			mStillFrames;
	protected bool			mJustMoved;
	protected bool			mUndoMoving;
	protected bool			mUpdateColor;
	protected bool			mPause;
	protected bool			mWin;
	protected bool			mSwipe;
	protected Vector2		mSwipeStart;
	/// <summary>
	/// Starting at -1 makes Time.time minus this at least 1, outside the 0.5 s window, so a first
	/// tap never counts as the second of a pair.
	/// </summary>
	protected float			mTapOneFingerTime = -1;
	protected float			mTapTwoFingerTime = -1;
	
	public virtual void Awake()
	{
		mStage = GameObject.Find("Stage").GetComponent("Stage") as Stage;
		mPanels = GetComponent("Panels") as Panels;
		mCamera = GameObject.Find("Camera");
	}
	
	public virtual void Start()
	{
		TouchControlsManager.DefaultTouchControlsManager().AddObserver(this);
		// Building the Helper clears the level's want-solution flag, so a requested solution plays
		// only for this start. Each cubot's starting state is saved before any move.
		mHelper = new Helper(LevelsManager.DefaultLevelsManager().getLevel(levelNum));
		foreach (EntityCubot cubot in getCubots())
			cubot.saveStateForUndo();
		updateColor();
	}
	
	//
	// GET & SET
	//
	public virtual Stage getStage()					{ return mStage; }
	public virtual Panels getPanels()				{ return mPanels; }
	public virtual Helper getHelper()				{ return mHelper; }
	public virtual int getLevelNum()				{ return levelNum; }
	public virtual int getNbrMove()					{ return mNbrMove; }
	public virtual void setIncreaseNbrMove()		{ mIncreaseNbrMove = true; }
	public virtual bool getJustMoved()				{ return mJustMoved; }
	public virtual bool getUndoMoving()				{ return mUndoMoving; }
	public virtual void setUpdateColor(bool _update) { mUpdateColor = _update; }
	
	public virtual void Update()
	{
		// Both flags are true for one frame only: moveCubots or undo sets them, and the next
		// Update clears them.
		mJustMoved = false;
		mUndoMoving = false;
		if (mUpdateColor)
			updateColor();
		
		if (mMoving)
		{
			// The move ends once every cubot has been still two frames in a row (a case may react one frame late)
			mStillFrames = getIsStill() ? mStillFrames + 1 : 0;
			if (mStillFrames >= 2)
				endMove();
		}
		else if (!mPause && !mWin)
		{
			// Only a playing solution gives moves here, since the Helper otherwise returns Wait.
			// One solution move starts each time the previous one has settled.
			moveType move = mHelper.getNextMove();
			if (move != moveType.Wait)
				moveCubots(move);
		}
	}
	
	public virtual void NotificationTouchState(Notification notification)
	{
		if (notification.data == null || mPause || mWin)
			return;
		ArrayList data = (ArrayList)notification.data;
		touchState state = (touchState)data[0];
		Touch touch = ((Touch[])data[1])[0];
		
		if (state == touchState.SwipeOneFinger)
		{
			if (!mSwipe)
			{
				mSwipe = true;
				mSwipeStart = touch.position;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				mSwipe = false;
				// A swipe that ends during a move or while the solution plays is dropped, though
				// mSwipe still resets.
				if (!mMoving && !mHelper.isShowSolution())
					swipe(touch.position - mSwipeStart);
			}
		}
		else if (state == touchState.TapOneFinger)
		{
			// A second one-finger tap within 0.5 s opens the pause panel. Resetting the time makes
			// a third tap start a new pair.
			if (Time.time - mTapOneFingerTime <= 0.5f)
			{
				mTapOneFingerTime = -1;
				mPause = true;
				gameObject.AddComponent("PausePanel");
			}
			else
				mTapOneFingerTime = Time.time;
		}
		else if (state == touchState.TapTwoFinger)
		{
			if (Time.time - mTapTwoFingerTime <= 0.5f)
			{
				mTapTwoFingerTime = -1;
				undo();
			}
			else
				mTapTwoFingerTime = Time.time;
		}
	}
	
	// Removes the pause panel
	public virtual void onResumeGame()
	{
		Destroy(GetComponent("PausePanel"));
		mPause = false;
	}
	
	// The swipe's direction as seen through the camera rig: right is +x, up is +z when the camera is not turned
	protected virtual void swipe(Vector2 _direction)
	{
		if (_direction == Vector2.zero)
			return;
		// Example: with the rig at 0 degrees, (-120,0) gives x -120 and z 0, so xDown. At 90
		// degrees x becomes the swipe's y and z its negated x, so the same swipe gives zUp. A tie
		// goes to z.
		float angle = (mCamera ? mCamera.transform.localEulerAngles.y : 0) * Mathf.PI / 180;
		float x = _direction.x * Mathf.Cos(angle) + _direction.y * Mathf.Sin(angle);
		float z = _direction.y * Mathf.Cos(angle) - _direction.x * Mathf.Sin(angle);
		if (Mathf.Abs(x) > Mathf.Abs(z))
			moveCubots(x > 0 ? moveType.xUp : moveType.xDown);
		else
			moveCubots(z > 0 ? moveType.zUp : moveType.zDown);
	}
	
	protected virtual void moveCubots(moveType _move)
	{
		foreach (EntityCubot cubot in getCubots())
			cubot.move(_move);
		mMoving = true;
		mJustMoved = true;
		mStillFrames = 0;
		mIncreaseNbrMove = false;
	}
	
	// Every cubot not moving, not animating, not on an active teleport, no button changing under it
	protected virtual bool getIsStill()
	{
		foreach (EntityCubot cubot in getCubots())
			if (cubot.getIsMoving() || cubot.getIsAnimating() || cubot.getIsTeleport() || cubot.getIsOnButtonChanging())
				return false;
		return true;
	}
	
	protected virtual void endMove()
	{
		mMoving = false;
		updateColor();
		ArrayList cubots = getCubots();
		// A move in which no cubot moved is not counted and saves no new undo state.
		if (mIncreaseNbrMove)
		{
			mIncreaseNbrMove = false;
			mNbrMove++;
			foreach (EntityCubot cubot in cubots)
				cubot.saveStateForUndo();
		}
		
		foreach (EntityCubot cubot in cubots)
			if (!cubot.getIsPlaced())
				return;
		// An empty cubot list passes the loop above, so this check keeps an empty stage from
		// winning.
		if (cubots.Count > 0)
			win();
	}
	
	protected virtual void win()
	{
		mWin = true;
		Level level = LevelsManager.DefaultLevelsManager().getLevel(levelNum);
		// Nothing is stored during solution playback. Otherwise the count is stored on a first
		// finish or when it beats the stored count.
		if (!mHelper.isShowSolution() && (!level.getIsFinish() || mNbrMove < level.getIsFinishNbrMove()))
			level.setIsFinishNbrMove(mNbrMove);
		gameObject.AddComponent("WinPanel");
	}
	
	// Takes the last move back
	protected virtual void undo()
	{
		if (mMoving || mNbrMove == 0)
			return;
		mUndoMoving = true;
		foreach (EntityCubot cubot in getCubots())
			cubot.undoToState(mNbrMove - 1);
		mNbrMove--;
		foreach (EntityInteractive entity in mStage.getInteractives())
			if (entity.getSubtype() == entitySubtype.CaseBlock)
				(entity as EntityCaseBlock).undoReset(mNbrMove);
		foreach (EntityCubot cubot in getCubots())
			cubot.checkUndo();
		mUpdateColor = true;
	}
	
	// Orange cubots follow their neighbours until none changes, then take their colour
	protected virtual void updateColor()
	{
		mUpdateColor = false;
		ArrayList oranges = new ArrayList();
		foreach (EntityCubot cubot in getCubots())
			if (cubot.getColor() == colorType.Orange)
				oranges.Add(cubot);
		bool changed = true;
		// There is at most one pass more than there are oranges, so 3 oranges give at most 4
		// passes. Calling updateColor before the || makes every orange update in each pass.
		for (int i = 0; changed && i <= oranges.Count; i++)
		{
			changed = false;
			foreach (EntityCubotOrange orange in oranges)
				changed = orange.updateColor() || changed;
		}
		foreach (EntityCubotOrange orange in oranges)
			orange.updateMaterial();
	}
	
	protected virtual ArrayList getCubots()
	{
		ArrayList cubots = new ArrayList();
		foreach (EntityInteractive entity in mStage.getInteractives())
			if (entity.getType() == entityType.Cubot)
				cubots.Add(entity);
		return cubots;
	}
}
