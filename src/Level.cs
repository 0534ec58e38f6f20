/*
 * Holds a level's fixed data and keeps its progress in PlayerPrefs under keys built from the
 * level's number, saving after each write. The solution request and the cinematic flag live only
 * in memory and reset when a Level is built.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
	//
	// Variables
	//
	protected string		mName;
	protected int			mNum;
	protected string		mFile;			// Scene of the level
	protected string		mCinematic;		// Scene played before the level, or empty
	protected int			mWorldBestMoves;
	protected bool			mBlock;			// Blocked until the full version is purchased
	protected moveType[]	mSolution;
	protected bool			mWantSolution;
	protected bool			mCinematicIsPlay;
	
	//
	// Functions
	//
	public Level(string _name, int _num, string _file, string _cinematic, int _worldBestMoves, bool _block, moveType[] _solution)
	{
		mName = _name;
		mNum = _num;
		mFile = _file;
		mCinematic = _cinematic;
		mWorldBestMoves = _worldBestMoves;
		mBlock = _block;
		mSolution = _solution;
		mWantSolution = false;
		mCinematicIsPlay = false;
	}
	
	//
	// GET & SET (the progress lives in PlayerPrefs)
	//
	public virtual string getName()						{ return mName; }
	public virtual int getNum()							{ return mNum; }
	public virtual string getFile()						{ return mFile; }
	public virtual string getCinematic()				{ return mCinematic; }
	/// <summary>
	/// Example: level 9 gives group (8/8)+1 = 2 and place (8%8)+1 = 1, while level 8 gives group 1
	/// and place 8.
	/// </summary>
	public virtual int getGroup()						{ return (mNum - 1) / 8 + 1; }	// Episode, 8 levels each
	public virtual int getNumGroup()					{ return (mNum - 1) % 8 + 1; }	// 1 to 8 within the episode
	/// <summary>
	/// The stored count defaults to 0, so a level counts as finished only once a nonzero move count
	/// has been written.
	/// </summary>
	public virtual bool getIsFinish()					{ return getIsFinishNbrMove() != 0; }
	public virtual int getIsFinishNbrMove()				{ return PlayerPrefs.GetInt("Level_" + mNum + "_FinishNbrMove", 0); }
	public virtual void setIsFinishNbrMove(int _nbrMove) { setPref("FinishNbrMove", _nbrMove); }
	public virtual int getIsWorldFinishNbrMove()		{ return mWorldBestMoves; }
	/// <summary>
	/// Example: a stored 7 with a world best of 8 is a best. An unfinished level never is, even
	/// though its stored 0 is below any world best.
	/// </summary>
	public virtual bool getIsBest()						{ return getIsFinish() && getIsFinishNbrMove() <= mWorldBestMoves; }
	public virtual bool getIsUnlocked()					{ return PlayerPrefs.GetInt("Level_" + mNum + "_Unlocked", 0) != 0; }
	public virtual void setIsUnlocked(bool _unlocked)	{ setPref("Unlocked", _unlocked ? 1 : 0); }
	public virtual bool getIsBlock()					{ return mBlock; }
	public virtual bool getCubot()						{ return PlayerPrefs.GetInt("Level_" + mNum + "_Cubot", 0) != 0; }	// Cubot reward taken
	public virtual void setCubot(bool _cubot)			{ setPref("Cubot", _cubot ? 1 : 0); }
	public virtual bool getBuySolution()				{ return PlayerPrefs.GetInt("Level_" + mNum + "_BuySolution", 0) != 0; }
	public virtual void setBuySolution(bool _buy)		{ setPref("BuySolution", _buy ? 1 : 0); }
	public virtual bool getWantSolution()				{ return mWantSolution; }	// The solution is played at the next start
	public virtual void setWantSolution(bool _want)		{ mWantSolution = _want; }
	public virtual moveType[] getSolution()				{ return mSolution; }
	public virtual bool getCinematicIsPlay()			{ return mCinematicIsPlay; }
	public virtual void setCinematicIsPlay(bool _play)	{ mCinematicIsPlay = _play; }
	
	// Reset the progress of the level
	public virtual void clear()
	{
		// Each setter writes 0 rather than deleting its key and saves on its own, so clearing
		// saves four times.
		setIsFinishNbrMove(0);
		setIsUnlocked(false);
		setCubot(false);
		setBuySolution(false);
	}
	
	protected virtual void setPref(string _key, int _value)
	{
		// Example: level 3 with key "FinishNbrMove" writes "Level_3_FinishNbrMove", the key the
		// getters read.
		PlayerPrefs.SetInt("Level_" + mNum + "_" + _key, _value);
		PlayerPrefs.Save();
	}
}
