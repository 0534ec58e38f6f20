using UnityEngine;

// Plays a level's solution, move after move, when the level starts with its want-solution flag set
public class Helper
{
	protected bool			mShowSolution;
	protected moveType[]	mSolution;
	protected int			mNextMove;
	
	public Helper(Level _level)
	{
		mShowSolution = _level.getWantSolution();
		_level.setWantSolution(false);
		mSolution = _level.getSolution();
		mNextMove = 0;
	}
	
	public virtual bool isShowSolution() { return mShowSolution; }
	
	// The next move of the solution, or Wait
	public virtual moveType getNextMove()
	{
		if (!mShowSolution || mNextMove >= mSolution.Length)
			return moveType.Wait;
		return mSolution[mNextMove++];
	}
}
