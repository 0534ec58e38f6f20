/*
 * Keeps the game's catalogue of 80 levels and their episode groups in one persistent component. It
 * tracks which groups are unlocked, counts finished levels, sums move scores and starts a level's
 * scene. DefaultLevelsManager lazily creates the single instance on its own GameObject, and Awake
 * fills the arrays through loadLevels, so every other method depends on loadLevels having run
 * first. Group numbers passed to the public methods are 1-based, while the score methods take
 * 0-based array positions. Progress values such as the open episode and the cubot count live in
 * PlayerPrefs; a PlayerPrefs flag polled in Update forces the catalogue to be rebuilt.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class LevelsManager : MonoBehaviour{
	
 	[System.NonSerialized]
 	private static LevelsManager defaultLevelsManager;
 	[System.NonSerialized]
 	private static GameObject levelsManagerObject;
 	
 	/// <summary>
 	/// All levels in play order; loadLevels fills 80 entries, and level number n sits at index n-1.
 	/// It is null until loadLevels has run.
 	/// </summary>
 	private Level[] levelArray;
 	/// <summary>
 	/// Episode names; group g is stored at index g-1, which getGroupName and getUnitName rely on.
 	/// </summary>
 	private string[] levelGroupArray;
 	/// <summary>
 	/// Set from the two purchase keys in PlayerPrefs during loadLevels and passed to every level
 	/// from 25 on.
 	/// </summary>
 	private bool fullVersionNoPurshased;
 	
 	/*---Default---*/
    public static LevelsManager DefaultLevelsManager()
    {
         // Creates the instance only on the first call or after the previous one was destroyed;
         // later calls reuse it.
         if (!defaultLevelsManager)
        {
            levelsManagerObject = new GameObject("Default Levels Manager");
            // Unity runs Awake inside AddComponent on an active GameObject, so loadLevels has
            // filled the arrays before this method returns.
            defaultLevelsManager = (levelsManagerObject.AddComponent(typeof(LevelsManager)) as LevelsManager);
        }
        // Applied on every call; for a component Unity keeps its whole GameObject alive across
        // scene loads.
        DontDestroyOnLoad(defaultLevelsManager);
        return defaultLevelsManager;
    }
 	
 	
 	/*---User API---*/
 	
 	/*Get all levels*/
 	public virtual Level[] getLevels ()
 	{
 		// Returns the live array, not a copy, so a caller that writes into it changes the
 		// manager's own data.
 		return levelArray;
 	}
 	
 	/*Get level groups name*/
 	public virtual String[] getLevelGroups ()
 	{
 		return levelGroupArray;
 	}
 	
 	/*Get all level into group*/
 	public virtual Level[] getLevelsInGroup (int _groupNum)
 	{
 		// Fixed at eight slots. Matches fill it from the front, and any slots past the last match
 		// stay null.
 		Level[] returnLevelArray = new Level[8];
 		int nbrInGroup = 0;
 		// Keeps array order, so the returned levels are in ascending level number.
 		foreach (Level level in levelArray)
 		{
			if (level.getGroup() == _groupNum)
			{
				returnLevelArray[nbrInGroup] = level;
				nbrInGroup ++;
			}
	 	}
 		// A group with no matching level yields eight nulls rather than an empty array.
 		return returnLevelArray;
 	}
 	
 	/*Get number of level finished in group*/
 	public virtual int getCountLevelsFinishedInGroup (int _groupNum)
 	{
 		int nbrLevelsDone = 0;
 		foreach (Level level in levelArray)
		{
			// Only levels whose group matches and that report finished are counted; a group number
			// with no levels gives 0.
			if ((level.getGroup() ==_groupNum) && (level.getIsFinish()))
				nbrLevelsDone++;
		}
		return nbrLevelsDone;
 	}
 	
 	/*Get number of level best finished in group*/
 	public virtual int getCountLevelsBestInGroup (int _groupNum)
 	{
 		int nbrLevelsDone = 0;
 		foreach (Level level in levelArray)
		{
			// Same scan as the finished count, but it tests getIsBest instead.
			if ((level.getGroup() ==_groupNum) && (level.getIsBest()))
				nbrLevelsDone++;
		}
		return nbrLevelsDone;
 	}
 	
 	/*Can be in group ?*/
	public virtual bool getIsUnlockGroup (int _groupNum)
	{
		// Starts true, and the ternary keeps it false once any level in the group is locked. The
		// result is true only if every level in the group is unlocked, and also true for a group
		// that has no levels.
		bool returnValue = true;
		foreach (Level level in levelArray)
			if (level.getGroup() == _groupNum)
				returnValue = (returnValue)?level.getIsUnlocked():returnValue;
		return returnValue;
	}
	
	/*Group is block totaly*/
	public virtual bool getIsBlockGroup (int _groupNum)
	{
		// Tracks "no level blocked so far"; the first blocked level turns it false and it stays
		// false.
		bool returnValue = true;
		foreach (Level level in levelArray)
			if (level.getGroup() == _groupNum)
				returnValue = (returnValue)?!level.getIsBlock():returnValue;
		// Inverted, so the result is true as soon as at least one level in the group is blocked,
		// and false for a group with no levels.
		return !returnValue;
	}
	
	/*Actif group*/
	public virtual bool setUnlockGroup (int _groupNum)
	{
		// Becomes true once any level in the group was already unlocked before this call.
		bool returnValue = false;
		foreach (Level level in levelArray)
			if (level.getGroup() == _groupNum)
			{		
				// Reads each level's old state before the next line overwrites it; swapping the
				// two lines would make every group look previously unlocked.
				returnValue = (!returnValue)?level.getIsUnlocked():returnValue;
				// Every level of the group ends up unlocked, whatever the return value.
				level.setIsUnlocked(true);
			}
		// True only when no level of the group was unlocked beforehand, which unlockLevel treats
		// as a new unlock. Example: a fully locked group returns true once, and every later call
		// returns false.
		return !returnValue;
	}
	
	/*Inactif group*/
	public virtual void setLockGroup (int _groupNum)
	{
		// Locks every level of the group with no return value, so the next setUnlockGroup on it
		// will again report a new unlock.
		foreach (Level level in levelArray)
			if (level.getGroup() == _groupNum)
				level.setIsUnlocked(false);
	}
	
	/*Get unit name*/
	public virtual String getUnitName (int _groupNum)
	{
		// Group number is 1-based. For example, 1 reads index 0 and returns the name wrapped in
		// double quotes. A value of 0 or above the group count throws IndexOutOfRangeException.
		return("\""+levelGroupArray[_groupNum-1]+"\"");
	}
	
	/*Get group name*/
	public virtual String getGroupName (int _groupNum)
	{
		// Same 1-based lookup as getUnitName, without the quotes.
		return(levelGroupArray[_groupNum-1]);
	}
	 	
 	/*Get level*/
 	public virtual Level getLevel (int _levelNum)
	{
		// Linear search on the level's own number, not its array position; the first match wins.
		foreach (Level level in levelArray)
		{
			if (level.getNum() == _levelNum)
			{
				return level;
			}
		}
		// An unknown number gets a fresh placeholder level named "error" with number 0 and an
		// empty move list. It is not added to levelArray, so changes made to it are lost.
		return new Level("error", 0, "error", "", 0, false, new moveType[]{});
	}
	
	/*Set the last episode as open*/
	public virtual void setOpenEpisode (int _value)
	{
		// Saved at once so the value survives a crash or a forced quit.
		PlayerPrefs.SetInt("OpenEpisode", _value);
		PlayerPrefs.Save();
	}
	
	/*Get the last episode as open*/
	public virtual int getOpenEpisode ()
	{
		// Falls back to episode 1 when the key has never been written.
		return(PlayerPrefs.GetInt("OpenEpisode", 1));
	}
	
	/*Get level name*/
	public virtual String getLevelName (int _levelNum)
	{
		// These three getters go through getLevel, so an unknown number yields the placeholder
		// values: "error", 0 and "error".
		return(getLevel(_levelNum).getName());
	}
	
	/*Get level number*/
	public virtual int getLevelNum (int _levelNum) 
	{
		return(getLevel(_levelNum).getNum());
	}
	
	/*Get level file*/
	public virtual String getLevelFile (int _levelNum)
	{
		return(getLevel(_levelNum).getFile());
	}
	
	/*Initial levels parmeters*/
	public virtual void loadLevels () 
	{
		// Recomputed only when the app is not premium; otherwise the field keeps whatever value it
		// already had, which is false on a new component.
		if (!GlobalVariables.appPremium)
			fullVersionNoPurshased = (PlayerPrefs.GetInt("FullVersionPurshased") + PlayerPrefs.GetInt("FullVersionGived")) == 0;
		// New arrays and new Level objects are built on each call, so a reload from Update
		// replaces every earlier Level reference.
		levelArray = new Level[80];
		levelGroupArray = new String[10];
		/*---Episode One---*/
		levelGroupArray[0] = ("The Beginning");
	    // Arguments are the display name, the level number (always the array index + 1), the scene
	    // file, an optional cinematic scene ("" for none), an integer, a flag and a move list.
	    // startLevel plays the cinematic scene first when one is given.
	    levelArray[ 0] = new Level("The Beginning", 1, "01_Beginning_Level", "Level_1_Cinematic", 2, false, new moveType[]{moveType.xUp, moveType.xUp});
		levelArray[ 1] = new Level("Zoom & Rotation", 2, "02_ZoomRotation_Level", "", 2, false, new moveType[]{moveType.xDown, moveType.xDown});
		levelArray[ 2] = new Level("Two Cubes", 3, "03_TwoCubes_Level", "", 2, false, new moveType[]{moveType.zDown, moveType.xUp});
		levelArray[ 3] = new Level("Desynchronization", 4, "04_Desynchro_Level", "", 3, false, new moveType[]{moveType.zDown, moveType.xUp, moveType.zDown});
		levelArray[ 4] = new Level("Tetris", 5, "05_Tetris_Level", "", 5, false, new moveType[]{moveType.zUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xUp});
	    levelArray[ 5] = new Level("First Reflection", 6, "06_FirstReflection_Level", "", 7, false, new moveType[]{moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown});
		levelArray[ 6] = new Level("Beautiful Stair", 7, "07_Stair_Level", "", 6, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown});
		levelArray[ 7] = new Level("The Crossing", 8, "08_Crossing_Level", "Level_8_Cinematic", 15, false, new moveType[]{moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zUp});
		/*---Episode Two---*/
		levelGroupArray[ 1] = ("Red Cube");
		levelArray[ 8] = new Level("Red Cube",		 9, "09_RedCube_Level", "", 3, false, new moveType[]{moveType.zDown, moveType.xUp, moveType.xUp});
		levelArray[ 9] = new Level("Red Cubes are Cool",	10, "10_TwoRedCubes_Level", "", 4, false, new moveType[]{moveType.zUp, moveType.zDown, moveType.xUp, moveType.xUp});
		levelArray[10] = new Level("Create a Bridge",		11, "11_Bridge_Level", "", 10, false, new moveType[]{moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xUp});
		levelArray[11] = new Level("Lazer Pistol",		12, "12_LazerPistol_Level", "", 9, false, new moveType[]{moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown});
		levelArray[12] = new Level("Rubik's Cube",		13, "13_RubiksCube_Level", "", 6, false, new moveType[]{moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown});
		levelArray[13] = new Level("Jump Over",		14, "14_JumpOver_Level", "", 7, false, new moveType[]{moveType.xDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp});
		levelArray[14] = new Level("Sidewalk",		15, "15_Sidewalk_Level", "", 9, false, new moveType[]{moveType.zDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.xUp});
		levelArray[15] = new Level("Chinese Puzzle",		16, "16_ChinesePuzzle_Level", "Level_16_Cinematic", 7, false, new moveType[]{moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xUp});
		/*---Episode Three---*/
		levelGroupArray[ 2] = ("Button & Block");
		levelArray[16] = new Level("Button & Block",		17, "17_Button_Level", "", 5, false, new moveType[]{moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp});
		levelArray[17] = new Level("Two Buttons",		18, "18_TwoButtons_Level", "", 8, false, new moveType[]{moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown});
		levelArray[18] = new Level("Blocks Blocking you ?",	19, "19_BlocksBlock_Level", "", 12, false, new moveType[]{moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xUp});
		levelArray[19] = new Level("Funky Colors",		20, "20_ColorButton_Level", "", 10, false, new moveType[]{moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown});
		// When GlobalVariables.appPirate is set, levels 21 to 24 use the alternate entries below;
		// the level numbers and names stay the same.
		if (!GlobalVariables.appPirate)
		{
		 	levelArray[20] = new Level("Blue has the Power",	21, "21_BluePower_Level", "", 11, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.xUp});
		 	levelArray[21] = new Level("Use the Elevator",		22, "22_Elevator_Level", "", 6, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp});
			levelArray[22] = new Level("Call Elevators",		23, "23_CallElevators_Level", "", 11, false, new moveType[]{moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp});
			levelArray[23] = new Level("Fall & Up",		24, "24_FallAndUp_Level", "Level_24_Cinematic", 12, false, new moveType[]{moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zUp});
		} else {
			// Three of these entries load scene files with a _PIRACY suffix, while level 24 keeps
			// its normal file and swaps only its cinematic. All four use 42 and the same
			// eight-move list.
			levelArray[20] = new Level("Blue has the Power",	21, "21_BluePower_Level_PIRACY", "", 42, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp});
			levelArray[21] = new Level("Use the Elevator",		22, "22_Elevator_Level_PIRACY", "", 42, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp});
			levelArray[22] = new Level("Call Elevators",		23, "23_CallElevators_Level_PIRACY", "", 42, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp});
			levelArray[23] = new Level("Fall & Up",			24, "24_FallAndUp_Level", "Level_24_Cinematic_PIRACY", 42, false, new moveType[]{moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp});	
		}
		
		/*---Episode Four---*/
		levelGroupArray[ 3] = ("Green Cube");
		// Levels 1 to 24 pass false as the sixth argument, while levels 25 to 80 pass the
		// purchase-derived flag.
		levelArray[24] = new Level("Green Cube",		25, "25_GreenCube_Level", "", 2, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown});
		levelArray[25] = new Level("Meli Melo",		26, "26_MeliMelo_Level", "", 5, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown});
		levelArray[26] = new Level("Bond (Not James)",	27, "27_Bond_Level", "", 8, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp});
		levelArray[27] = new Level("Castling",		28, "28_Castling_level", "", 7, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown});
		levelArray[28] = new Level("Just in Time",		29, "29_JustInTime_level", "", 10, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zDown});
		levelArray[29] = new Level("Mirror Mirror",		30, "30_Mirror_level", "", 23, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown});
		levelArray[30] = new Level("Green Power Rangers",	31, "31_GreenPowerRangers_Level", "", 28, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.xUp});
		levelArray[31] = new Level("Cube Orgy",		32, "32_Threesomes_Level", "Level_32_Cinematic", 9, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown});
		/*---Episode Five---*/
		levelGroupArray[ 4] = ("Color Swap");
		levelArray[32] = new Level("Color Swap",		33, "33_SwapColors_Level", "", 5, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp});
		levelArray[33] = new Level("Swap at the End",		34, "34_SwapEnd_Level", "", 12, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xUp});
		levelArray[34] = new Level("Carry your Old Sport",	35, "35_Carry_Level", "", 6, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp});
		levelArray[35] = new Level("Multi Swap No Jutsu",	36, "36_MultiSwap_Level", "", 38, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xUp});
		levelArray[36] = new Level("Light the Torch",		37, "37_Torch_Level", "", 23, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xDown});
		levelArray[37] = new Level("I Love You",		38, "38_Love_Level", "", 10, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp});
		levelArray[38] = new Level("Swap to Go Up",		39, "39_SwapGoUp_Level", "", 23, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.xDown});
		levelArray[39] = new Level("Blue is the Vigil",	40, "40_BlueVigil_Level", "Level_40_Cinematic", 31, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp});
		/*---Episode Six---*/
		levelGroupArray[ 5] = ("Purple Cube");
		levelArray[40] = new Level("Purple Cube",		41, "41_PurpleCube_Level", "", 3, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.xDown, moveType.xDown});
		levelArray[41] = new Level("Forty-Two",		42, "42_FortyTwo_Level", "", 20, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown});
		levelArray[42] = new Level("Mega Meli Melo",		43, "43_MegaMeliMelo_Level", "", 13, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp});
		levelArray[43] = new Level("Build a Platform",		44, "44_Platform_Level", "", 4, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown});
		levelArray[44] = new Level("Twin Elevators",		45, "45_TwinElevator_Level", "", 11, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown});
		levelArray[45] = new Level("Labyrinth",		46, "46_Labyrinth_Level", "", 32, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp});
		levelArray[46] = new Level("Eight",			47, "47_Eight_Level", "", 8, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp});
		levelArray[47] = new Level("Raphus Cucullatus",	48, "48_RaphusCucullatus_Level", "Level_48_Cinematic", 17, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp});
		/*---Episode Seven---*/
		levelGroupArray[ 6] = ("Teleporter");
		levelArray[48] = new Level("Teleporter",		49, "49_Teleport_Level", "", 6, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown});
		levelArray[49] = new Level("Aperture Science",	50, "50_ApertureScience_Level", "", 8, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp});
		levelArray[50] = new Level("Teleport in Color",	51, "51_ColorTeleport_Level", "", 7, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown});
		levelArray[51] = new Level("Multi Colors Teleport",	52, "52_MultiColorTeleport_Level", "", 10, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zDown});
		levelArray[52] = new Level("HDSCSB",			53, "53_SuperButton_Level", "", 14, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp});
		levelArray[53] = new Level("Tele-Torche",		54, "54_TeleTorche_Level", "", 13, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xUp, moveType.zUp, moveType.xDown});
		levelArray[54] = new Level("Triforce",		55, "55_Triforce_Level", "", 16, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp});
		levelArray[55] = new Level("Turtle Porte",		56, "56_TurtlePorte_Level", "Level_56_Cinematic", 28, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp});
		/*---Episode Eight---*/
		levelGroupArray[ 7] = ("The First End");
		levelArray[56] = new Level("Space Invaders",	57, "57_SpaceInvaders_Level", "", 26, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp});
		levelArray[57] = new Level("Three Solutions",		58, "58_ThreeSolutions_Level", "", 21, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xDown, moveType.zUp, moveType.zUp});
		levelArray[58] = new Level("Colors of Apples",		59, "59_ColorsApples_Level", "", 26, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp});
		levelArray[59] = new Level("Suspension Bridge",	60, "60_SuspensionBridge_Level", "", 26, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp});
		levelArray[60] = new Level("Pass Over the Door",	61, "61_OverTheDoor_Level", "", 33, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp});
		levelArray[61] = new Level("Reboot is an Option",	62, "62_Reboot_Level", "", 26, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zUp});
		levelArray[62] = new Level("Blocks Busters",		63, "63_BlocksBusters_Level", "", 63, this.fullVersionNoPurshased, new moveType[]{moveType.zUp, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown});
		levelArray[63] = new Level("Indiana Jones",		64, "64_IndianaJones_Level", "Level_64_Cinematic", 30, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zUp});
		/*---Episode Nine---*/
		levelGroupArray[ 8] = ("Orange Cube");
		levelArray[64] = new Level("Orange & Blue",		65, "65_OrangeAndBlue_Level", "", 5, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp});
		levelArray[65] = new Level("Orange & Red",		66, "66_OrangeAndRed_Level", "", 18, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zDown, moveType.xUp, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown});
		levelArray[66] = new Level("The Strongest",		67, "67_OrangeCarry_Level", "", 20, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.xDown, moveType.xDown});
		levelArray[67] = new Level("Blue or Green ?",		68, "68_BlueOrGreen_Level", "", 14, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp});
		levelArray[68] = new Level("Kage Bunshin no Jutsu",	69, "69_MultiOrange_Level", "", 20, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown});
		levelArray[69] = new Level("Reboot the cube",		70, "70_RebootCube_Level", "", 21, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.zUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown});
		levelArray[70] = new Level("Pillar",			71, "71_Pillar_Level", "", 35, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp});
		/*---Episode Ten---*/
		levelGroupArray[ 9] = ("Autoblocker");
		levelArray[71] = new Level("Indian File",		72, "72_IndianFile_Level", "Level_72_Cinematic", 39, this.fullVersionNoPurshased, new moveType[]{moveType.xDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zUp, moveType.zDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zDown});
		levelArray[72] = new Level("Autoblocker",		73, "73_Autoblocker_Level", "", 8, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown});
		levelArray[73] = new Level("Maze",			74, "74_Maze_Level", "", 14, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown});
		levelArray[74] = new Level("Block All",		75, "75_BlockAll_Level", "", 25, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.xDown, moveType.zDown, moveType.xUp, moveType.xDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown});
		levelArray[75] = new Level("Corridor",		76, "76_Corridor_Level", "", 36, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.xDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown});
		levelArray[76] = new Level("Tony Stark",		77, "77_TonyStark_Level", "", 31, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xUp, moveType.xUp, moveType.zUp});
		levelArray[77] = new Level("Pound Cake",		78, "78_PoundCake_Level", "", 35, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.xUp, moveType.xUp, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xUp, moveType.xUp});
		levelArray[78] = new Level("Colorz",			79, "79_Colorz_Level", "", 42, this.fullVersionNoPurshased, new moveType[]{moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.zUp, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp});
		levelArray[79] = new Level("Brain Explosion",		80, "80_BrainExplosion_Level", "Level_80_Cinematic", 95, this.fullVersionNoPurshased, new moveType[]{moveType.xUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xUp, moveType.zDown, moveType.xUp, moveType.zUp, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zUp, moveType.xDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zDown, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xUp, moveType.xUp, moveType.xUp, moveType.xDown, moveType.zDown, moveType.xUp, moveType.zUp, moveType.xDown, moveType.zUp, moveType.zUp, moveType.zUp, moveType.xUp, moveType.xUp, moveType.zUp, moveType.xUp, moveType.zDown, moveType.xUp, moveType.xDown, moveType.zDown, moveType.zDown, moveType.zDown, moveType.xDown, moveType.xDown, moveType.zDown, moveType.zUp, moveType.xDown, moveType.zDown, moveType.xDown, moveType.zUp, moveType.zDown, moveType.xDown, moveType.xDown});
		// Run after every load so the first group is always unlocked, even on a fresh install.
		this.setUnlockGroup(1);	
	}
	
	/*Test if levels are complet*/
	public virtual int unlockLevel()
	{
		// Sentinel returned when this call unlocks no group.
		int nextGroup = -42;
		int currentGroup = 0;
		// The loop uses only the count of names, so currentGroup runs from 1 to 10 and matches the
		// 1-based group numbers.
		foreach(string item in levelGroupArray)
		{			
			currentGroup++;
			int finishLevels = this.getCountLevelsFinishedInGroup(currentGroup);
			// The && short-circuit matters here, because setUnlockGroup changes state and must run
			// only when at least six levels are finished and a following group exists. Example:
			// group 2 has 6 finished levels and group 3 is fully locked, so group 3 is unlocked
			// and nextGroup becomes 3. Group 10 has no following group and is skipped.
			if (finishLevels >= 6 && currentGroup+1 <= levelGroupArray.Length && this.setUnlockGroup(currentGroup+1))
				nextGroup = currentGroup+1;
			// Eight finished levels mark a completed group; the check runs on every call, not only
			// the first time the count reaches eight.
			if (finishLevels == 8)
			{
                // The achievement is reported only when a GameObject with this exact name exists
                // in the scene; otherwise nothing happens.
                GameObject steamWorksManager = GameObject.Find("SteamworkManager");
                if (steamWorksManager != null)
                {
                    String nameAchiv = string.Empty;
                    if (currentGroup == 1) nameAchiv = "EPISODE_01_COMPLETED";
                    else if (currentGroup == 2) nameAchiv = "EPISODE_02_COMPLETED";
                    else if (currentGroup == 3) nameAchiv = "EPISODE_03_COMPLETED";
                    else if (currentGroup == 4) nameAchiv = "EPISODE_04_COMPLETED";
                    else if (currentGroup == 5) nameAchiv = "EPISODE_05_COMPLETED";
                    else if (currentGroup == 6) nameAchiv = "EPISODE_06_COMPLETED";
                    else if (currentGroup == 7) nameAchiv = "EPISODE_07_COMPLETED";
                    else if (currentGroup == 8) nameAchiv = "EPISODE_08_COMPLETED";
                    else if (currentGroup == 9) nameAchiv = "EPISODE_09_COMPLETED";
                    else if (currentGroup == 10) nameAchiv = "EPISODE_10_COMPLETED";
                    // SendMessage calls UnlockAchievement on that object's components with the
                    // group's name string; for a group number outside 1 to 10, the string stays
                    // empty.
                    steamWorksManager.SendMessage("UnlockAchievement", nameAchiv);
                }
			}
		}
		// When several groups unlock in one pass, the highest one wins because later iterations
		// overwrite nextGroup.
		return nextGroup;
	}
		
	/*Test if levels are exist*/
	public virtual bool levelExist(int _levelNum)
	{		
		// Linear search on level numbers; startLevel uses this check so it never loads the "error"
		// placeholder from getLevel.
		foreach (Level level in levelArray)
		{			
			if (level.getNum() == _levelNum)
				return true;
		}
		return false;
	}
	
	/*Reset all levels*/
	public virtual void clearLevels()
	{
		// Level.clear resets each level's own data; this loop does not change the group names.
		foreach (Level level in levelArray)
			level.clear();
        // The cubot count is reset here without a PlayerPrefs.Save call, unlike addCubot and
        // removeCubot.
        PlayerPrefs.SetInt("NbrCubotSolution", 0);
		// Unlocks group 1 again so the player can restart after a reset.
		this.setUnlockGroup(1);
	}
	
	/*Get the last unlock level in an unlock group*/
	public virtual int lastUnlocked()
	{
		int lastLevel = 0;
		// Scans from the highest group down and stops at the first group whose levels are all
		// unlocked.
		for(int i = levelGroupArray.Length-1; i >= 0; i--)
			if (this.getIsUnlockGroup(i+1))
			{
				// Gets that group's levels in ascending number order.
				Level[] lvls = this.getLevelsInGroup(i+1);
				foreach (Level lvl in lvls)
					if (!lvl.getIsFinish())
					{
						lastLevel = lvl.getNum();
						// This break leaves only the inner foreach; the first unfinished level is
						// the one picked. Example: group 3 is the highest unlocked group and
						// levels 17 and 18 are finished, so the result is 19.
						break;
					}
				// Stops the outer scan after one group. If every level there is finished, the
				// result stays 0 rather than coming from a lower group.
				break;
			}
		return lastLevel;
	}
	
	/*Get the last unlock group*/
	public virtual int lastUnlockedGroup()
	{
		int lastGroup = 0;
		// Counts down from the group count; it returns the highest group number whose levels are
		// all unlocked, or 0 if none is.
		for(int i = levelGroupArray.Length; i > 0; i--)
			if (getIsUnlockGroup(i))
			{
				lastGroup = i;
				break;
			}
		return lastGroup;
	}
	 
	/*Run the level of our choice*/
	public virtual void startLevel(int _levelNum)
	{
		// Unknown level numbers do nothing.
		if (levelExist(_levelNum))
		{
			Level lvl = this.getLevel(_levelNum);
			// A level with a cinematic alternates between two loads. The first call marks the
			// cinematic as played and loads the cinematic scene. The next call finds the flag set,
			// clears it and loads the level file, so the cinematic plays again the time after.
			if ((lvl.getCinematic() != string.Empty) && !lvl.getCinematicIsPlay())
			{
				lvl.setCinematicIsPlay(true);
				Application.LoadLevel(lvl.getCinematic());
			}
			else
			{
				// Clearing the flag here resets the alternation for the next start.
				lvl.setCinematicIsPlay(false);
				Application.LoadLevel(lvl.getFile());
			}
		}
	}
	 
	/*Run the level without passing in the cutscene*/
	public virtual void startLevelNoCinematic (int _levelNum)
	{
		if (this.levelExist(_levelNum))
		{
			Level lvl = this.getLevel(_levelNum);
			// Clears the flag so a later startLevel call begins with the cinematic again.
			lvl.setCinematicIsPlay(false);
			Application.LoadLevel(lvl.getFile());
		}
	}
	 
	/*Show score player*/
	public virtual int getCumulatePlayerScore(int _numStart, int _num)
	{
		int score = 0;
		int move = 0;
		// Reads array indices in the half-open range [_numStart, _num), not level numbers; level n
		// is index n-1. An index outside 0 to 79 throws.
		for(int i = _numStart; i < _num; i++)
		{
			move = this.levelArray[i].getIsFinishNbrMove();
			// A level with 0 moves counts as 1000, and any other level adds its move count.
			// Example: moves of 2, 0 and 3 give 2 + 1000 + 3 = 1005.
			score += (move == 0)?1000:move;
		}		
 		return score;
	}
	 
	/*Show score dev*/
	public virtual int getCumulateDevScore(int _numStart, int _num)
	{
		int score = 0;
		for(int i = _numStart; i < _num; i++)
			score += this.levelArray[i].getIsWorldFinishNbrMove();
 		return score;
	}
	 
	/*Add cubot*/
	public virtual void addCubot(int _value)
	{
        // Reads the stored count, then writes back the sum. The key starts from 0 when it is
        // missing.
        PlayerPrefs.SetInt("NbrCubotSolution", this.getCubot() + _value);
        PlayerPrefs.Save();
	}
	 
	/*Remove cubot*/
	public virtual void removeCubot(int _value)
	{
        // Subtracts from the stored count with no lower bound applied here, then saves.
        PlayerPrefs.SetInt("NbrCubotSolution", this.getCubot() - _value);
        PlayerPrefs.Save();
	}
	 
	/*Get cubot*/
	public virtual int getCubot()
	{
		// The count exists only in PlayerPrefs; no field caches it.
		return PlayerPrefs.GetInt("NbrCubotSolution", 0);
	}
	 
	public virtual void Awake () 
	{
		// Builds the catalogue as soon as the component exists, before any other method can read
		// the arrays.
		loadLevels();
	}
	
	public virtual void Update () 
	{
		// Polled every frame so any code can request a rebuild by setting this PlayerPrefs key to
		// a nonzero value.
		if (PlayerPrefs.GetInt("ReloadLevelsManager",0) != 0)
		{
			// The flag is cleared and saved before the reload, so one request triggers exactly one
			// rebuild.
			PlayerPrefs.SetInt("ReloadLevelsManager", 0);
			PlayerPrefs.Save();
			loadLevels();
		}
	}
}
