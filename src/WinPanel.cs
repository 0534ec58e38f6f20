/*
 * Runs the end-of-level screen. It grants the level's cubot reward, may first play an announcement
 * for a newly unlocked episode, then slides in the level summary and four buttons and leaves in
 * the direction the player picks. Start builds every GUI element hidden and picks the first state.
 * Update drives a state machine in which each state advances only after all of its animations
 * report nonzero. Click callbacks only set statePanel; the matching hide state later changes scene
 * and calls ShowPub, which counts transitions in PlayerPrefs to space out interstitial ads. Finish
 * destroys every element and asks the panels to switch.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Win panel.
/// </summary>
[System.Serializable()]
public class WinPanel : MonoBehaviour
{
	/// <summary>
	/// Game component on the same GameObject. It supplies the level number, the move count, the
	/// helper and the panel controller.
	/// </summary>
	Game game;
	
	/// <summary>
	/// Current step of the Update state machine. It is set in Start, by Update transitions and by
	/// the four click callbacks.
	/// </summary>
	winPanelState statePanel;
	
	GuiBackground whiteBackground;
	GuiText levelNumText;
	GuiText levelNameText;
	
	GuiText nbrMoveText;
	GuiText bestMoveText;
	GuiText worldBestMoveText;

	GuiButton nextLevelButton;
	GuiButton resetLevelButton;
	GuiButton menuChooseLevelButton;
	GuiButton menuLevelButton;
	
	GuiBackground unlockBackground;
	GuiText congratulationUnlockTitleText;
	GuiSprite congratulationLockIcon;
	GuiSprite congratulationUnlockIcon;
	GuiText levelsTitle;
	GuiText levelsEpisodeTitle;
	/// <summary>
	/// Group index returned by unlockLevel in Start; a negative value means nothing was unlocked.
	/// It is also built into the episode texture paths and the episode label.
	/// </summary>
	int groupLevelUnlocked;
	
	/// <summary>
	/// Each click handler only changes state, and navigation waits until the hide animation in the
	/// matching Update case finishes. The ArrayList argument is not read.
	/// </summary>
	void clickWinPanelNextLevelButton(ArrayList _data)
	{
	    statePanel = winPanelState.nextButton;
	}
	
	void clickWinPanelResetLevelButton(ArrayList _data)
	{
	    statePanel = winPanelState.resetButton;
	}
	
	void clickWinPanelMenuChooseLevelButton(ArrayList _data)
	{
	    statePanel = winPanelState.menuChooseButton;
	}
	
	void clickWinPanelMenuButton(ArrayList _data)
	{
	    statePanel = winPanelState.menuButton;
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		game = gameObject.GetComponent("Game") as Game;
		game.getPanels().setLockTouchToPanel(true);
		
		// Set Cubot Win
		Level level = LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum());
		// The cubot is granted once per level. This needs a nonzero finish move count with the
		// cubot flag still false; the flag is then set and the manager's count grows by one.
		if(level.getIsFinishNbrMove() != 0 && level.getCubot() == false)
		{
			level.setCubot(true);
			LevelsManager.DefaultLevelsManager().addCubot(1);
		}
		
		// Init panel state
		statePanel = winPanelState.show;
		
		// Comptgroup level unlocked
		groupLevelUnlocked = LevelsManager.DefaultLevelsManager().unlockLevel(); 
		// The unlock announcement plays only when unlockLevel returns a group of 0 or more and
		// that group is not blocked. Otherwise the panel starts directly in show.
		if(groupLevelUnlocked >= 0 && LevelsManager.DefaultLevelsManager().getIsBlockGroup(groupLevelUnlocked) == false)
			statePanel = winPanelState.showUnlockedLevel;
		
		// Init
		whiteBackground = gameObject.AddComponent("GuiBackground") as GuiBackground;
		// Win panel elements sit at z 100 to 100.1, while the unlock overlay uses 1000 to 1100.
		whiteBackground.init("Textures/Interface/white_background", 100).hide();
		
		levelNumText = gameObject.AddComponent("GuiText") as GuiText;
		// Uses getNumGroup of the current level rather than game.getLevelNum().
		levelNumText.init(new Vector3(0.295f,0.75f, 100.1f),"Level "+LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getNumGroup() , Color.black, Screen.height / 12).hide();
		
		levelNameText = gameObject.AddComponent("GuiText") as GuiText;
		levelNameText.init(new Vector3(0.295f,0.65f, 100.1f),"\""+LevelsManager.DefaultLevelsManager().getLevelName(game.getLevelNum())+"\"", new Color32 (47,164,231,255), Screen.height / 22).hide();
		
		// Nbr Move
		nbrMoveText = gameObject.AddComponent("GuiText") as GuiText;
		// While the helper is showing the solution, a fixed text replaces the real move count.
		nbrMoveText.init(new Vector3(0.295f,0.425f, 100.1f),(game.getHelper().isShowSolution() ? "42" : game.getNbrMove().ToString())+" moves" , Color.black, Screen.height / 12).hide();
		
		bestMoveText = gameObject.AddComponent("GuiText") as GuiText;
		// A stored best of 0 is displayed as ??? rather than as a number.
		bestMoveText.init(new Vector3(0.295f,0.325f, 100.1f),"Your Best Score : "+(LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsFinishNbrMove() == 0 ? "???" : LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsFinishNbrMove().ToString()) , new Color32 (47,164,231,255), Screen.height / 22).hide();
		
		worldBestMoveText = gameObject.AddComponent("GuiText") as GuiText;
		// The world best is shown as stored, with no substitution for 0.
		worldBestMoveText.init(new Vector3(0.295f,0.25f, 100.1f),"Best score : "+LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsWorldFinishNbrMove() , new Color32 (47,164,231,255), Screen.height / 22).hide();
	
		// Buttons
		nextLevelButton = gameObject.AddComponent("GuiButton") as GuiButton;
		// The label reads Credits when levelExist finds no following level; the nextButton case in
		// Update then loads the credits menu. Sizes scale with Screen.height in integer division.
		// At 640 the rect is -160, -40, 320, 80, centred on the anchor, the text size is 40 and
		// the pixel offset is 6.
		nextLevelButton.init(new Vector3(0.75f,0.775f, 100.1f),(LevelsManager.DefaultLevelsManager().levelExist(game.getLevelNum()+1) == false) ? "Credits" : "Next Level", Color.white, Screen.height / 16, "Textures/Interface/button_blue", new Rect(-(Screen.height)/4, -(Screen.height)/16, (Screen.height)/2, (Screen.height)/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(clickWinPanelNextLevelButton);
		
		resetLevelButton = gameObject.AddComponent("GuiButton") as GuiButton;
		resetLevelButton.init(new Vector3(0.75f,0.625f, 100.1f),"Reset Level", Color.white, Screen.height / 16, "Textures/Interface/button_green", new Rect(-(Screen.height)/4, -(Screen.height)/16, (Screen.height)/2, (Screen.height)/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(clickWinPanelResetLevelButton);
		
		menuChooseLevelButton = gameObject.AddComponent("GuiButton") as GuiButton;
		menuChooseLevelButton.init(new Vector3(0.75f,0.375f, 100.1f),"Level Selection", Color.white, Screen.height / 16, "Textures/Interface/button_orange", new Rect(-(Screen.height)/4, -(Screen.height)/16, (Screen.height)/2, (Screen.height)/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(clickWinPanelMenuChooseLevelButton);
		
		menuLevelButton = gameObject.AddComponent("GuiButton") as GuiButton;
		menuLevelButton.init(new Vector3(0.75f,0.225f, 100.1f),"Menu", Color.white, Screen.height / 16, "Textures/Interface/button_red", new Rect(-(Screen.height)/4, -(Screen.height)/16, (Screen.height)/2, (Screen.height)/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(clickWinPanelMenuButton);
		
		// Congratulation Panel
		unlockBackground = gameObject.AddComponent("GuiBackground") as GuiBackground;
		unlockBackground.init("Textures/Interface/white_background", 1000).hide();
		
		congratulationUnlockTitleText = gameObject.AddComponent("GuiText") as GuiText;
		// When nothing was unlocked, the overlay texts are empty strings.
		congratulationUnlockTitleText.init(new Vector3(0.5f,0.8f, 1001),(groupLevelUnlocked<0) ? string.Empty : "You have just unlocked ...", Color.black, Screen.height / 16).hide();
		
		float imgWidth = Screen.width/5f;
		// Episode images keep a 5:3 ratio. At Screen.width 1000 they are 200 by 120, and the rect
		// starts at minus half of each so the sprite is centred on its 0.5, 0.5 anchor.
		float imgHeight = (0.6f*Screen.width/5);
		
		congratulationLockIcon = gameObject.AddComponent("GuiSprite") as GuiSprite;
		congratulationLockIcon.init(new Vector3(0.5f,0.5f, 1001), "Textures/Levels/episode_"+groupLevelUnlocked+"_lock", new Rect(-imgWidth/2,-imgHeight/2, imgWidth, imgHeight)).hide();
		
		congratulationUnlockIcon = gameObject.AddComponent("GuiSprite") as GuiSprite;
		// Same position as the lock icon but at z 1100 against 1001. waitUnlockedLevel fades it in
		// over the lock icon and then hides the lock icon.
		congratulationUnlockIcon.init(new Vector3(0.5f,0.5f, 1100), "Textures/Levels/episode_"+groupLevelUnlocked, new Rect(-imgWidth/2,-imgHeight/2,imgWidth, imgHeight)).hide();
		
		levelsTitle = gameObject.AddComponent("GuiText") as GuiText;
		levelsTitle.init(new Vector3(0.5f,0.325f, 1100),(groupLevelUnlocked<0) ? string.Empty : LevelsManager.DefaultLevelsManager().getUnitName(groupLevelUnlocked), new Color32 (47,164,231,255), Screen.height / 8).hide();
		
		levelsEpisodeTitle = gameObject.AddComponent("GuiText") as GuiText;
		levelsEpisodeTitle.init(new Vector3(0.5f,0.2f, 1100),"Episode "+groupLevelUnlocked, Color.black, Screen.height / 16).hide();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	    switch(statePanel)
	    {
	        case winPanelState.showUnlockedLevel:
	            // The overlay, title, lock icon and labels animate in together. The nested 1 s
	            // wait on unlockBackground starts only after all of them report nonzero, and the
	            // state moves on only after that wait. Multiplication evaluates every anim call
	            // each frame, so the animations progress in parallel.
	            if(unlockBackground.anim("show_unlocklevel", typeAnimGui.fadeShow, 0.8f) *
				congratulationUnlockTitleText.anim("show_unlocklevel", typeAnimGui.slideVerticalShow, 0.7f) *
				congratulationLockIcon.anim("show_unlocklevel", typeAnimGui.slideInvertVerticalShow, 0.6f) *
				levelsTitle.anim("show_unlocklevel", typeAnimGui.slideInvertVerticalShow, 0.6f) *
				levelsEpisodeTitle.anim("show_unlocklevel", typeAnimGui.slideInvertVerticalShow, 0.6f) != 0)
					if(unlockBackground.anim("wait_start_unlocklevel", typeAnimGui.wait, 1f) != 0)
						statePanel = winPanelState.waitUnlockedLevel;
	            break;
		case winPanelState.waitUnlockedLevel:
	            // Fades in the unlocked episode icon, then holds for 3 s before hiding the lock
	            // icon and starting the exit.
	            if(congratulationUnlockIcon.anim("show_unlocklevel", typeAnimGui.fadeShow, 0.5f) != 0)
					if(unlockBackground.anim("wait_unlocklevel", typeAnimGui.wait, 3f) != 0)
					{
						congratulationLockIcon.hide();
	            		statePanel = winPanelState.hideUnlockedLevel;
					}
	            break;
		case winPanelState.hideUnlockedLevel:	
	            // The overlay hide and the white background fade-in share one product, so the win
	            // panel background appears while the overlay leaves. The summary texts and buttons
	            // slide in only after that, ending in wait as the show case does.
	            if(unlockBackground.anim("hide_unlocklevel", typeAnimGui.fadeHide, 0.8f) *
				congratulationUnlockTitleText.anim("hide_unlocklevel", typeAnimGui.slideVerticalHide, 0.7f) *
				congratulationUnlockIcon.anim("hide_unlocklevel", typeAnimGui.slideInvertVerticalHide, 0.6f) *
				levelsTitle.anim("hide_unlocklevel", typeAnimGui.slideInvertVerticalHide, 0.6f) *
				levelsEpisodeTitle.anim("hide_unlocklevel", typeAnimGui.slideInvertVerticalHide, 0.6f) *
				whiteBackground.anim("show_winPanel", typeAnimGui.fadeShow, 0.4f) != 0)
					if(levelNumText.anim("show_winPanel", typeAnimGui.slideVerticalShow, 0.4f) *
						levelNameText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.45f) *
						nbrMoveText.anim("show_winPanel", typeAnimGui.slideVerticalShow, 0.5f) *
						bestMoveText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.55f) *
						worldBestMoveText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.65f) *
						nextLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.6f) *
						resetLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.7f) *
						menuChooseLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.8f) *
						menuLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.9f) != 0)
						statePanel = winPanelState.wait;
	            break;
	        case winPanelState.show:
	            // Entry used when no episode was unlocked. The background and all summary elements
	            // animate together, with staggered durations from 0.4 s to 0.9 s.
	            if(whiteBackground.anim("show_winPanel", typeAnimGui.fadeShow, 0.8f) * 
	                levelNumText.anim("show_winPanel", typeAnimGui.slideVerticalShow, 0.4f) * 
	                levelNameText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.45f) *
	                nbrMoveText.anim("show_winPanel", typeAnimGui.slideVerticalShow, 0.5f) *
					bestMoveText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.55f) *
					worldBestMoveText.anim("show_winPanel", typeAnimGui.slideInvertHorizontalShow, 0.65f) *
					nextLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.6f) *
					resetLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.7f) *
					menuChooseLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.8f) *
					menuLevelButton.anim("show_winPanel", typeAnimGui.slideHorizontalShow, 0.9f) != 0)
						statePanel = winPanelState.wait;
	            break;
	        case winPanelState.wait:
				// Clicks are checked only in this state, so buttons cannot fire during the show or
				// hide animations. A click callback moves statePanel out of wait.
				nextLevelButton.checkClick();
				resetLevelButton.checkClick();
				menuLevelButton.checkClick();
				menuChooseLevelButton.checkClick();
	            break;
	        case winPanelState.nextButton:
	            // Slides out every text and button. Once all have finished, the next level starts,
	            // or when there is none, the credits menu is selected and the Menus scene loaded.
	            if(levelNumText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.4f) * 
	                levelNameText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.45f) *
	                nbrMoveText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.5f) *
					bestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.55f) *
					worldBestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.65f) *
					nextLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.6f) *
					resetLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.7f) *
					menuChooseLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.8f) *
					menuLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.9f) != 0)
						if(LevelsManager.DefaultLevelsManager().levelExist(game.getLevelNum()+1))
						{
							LevelsManager.DefaultLevelsManager().startLevel(game.getLevelNum()+1);
							ShowPub();
						}
						else
						{
							MenuManager.DefaultMenuManager().setMenu(menuType.CreditsMenu);
							Application.LoadLevel("Menus");
							ShowPub();
						}
	            break;
	        case winPanelState.resetButton:
	            if(levelNumText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.4f) * 
	                levelNameText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.45f) *
	                nbrMoveText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.5f) *
					bestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.55f) *
					worldBestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.65f) *
					nextLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.6f) *
					resetLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.7f) *
					menuChooseLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.8f) *
					menuLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.9f) != 0)
							{
								// Restarts the same level number through startLevelNoCinematic.
								LevelsManager.DefaultLevelsManager().startLevelNoCinematic(game.getLevelNum());
								ShowPub();
							}
	            break;
	        case winPanelState.menuButton:
	            if(levelNumText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.4f) * 
	                levelNameText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.45f) *
	                nbrMoveText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.5f) *
					bestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.55f) *
					worldBestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.65f) *
					nextLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.6f) *
					resetLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.7f) *
					menuChooseLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.8f) *
					menuLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.9f) != 0)
							{
								// The Menu button selects GiveRatingMenu before loading the Menus
								// scene.
								MenuManager.DefaultMenuManager().setMenu(menuType.GiveRatingMenu);
								Application.LoadLevel("Menus");
								ShowPub();
							}
	            break;
				case winPanelState.menuChooseButton:
					if(levelNumText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.4f) * 
						levelNameText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.45f) *
						nbrMoveText.anim("hide_winPanel", typeAnimGui.slideVerticalHide, 0.5f) *
						bestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.55f) *
						worldBestMoveText.anim("hide_winPanel", typeAnimGui.slideInvertHorizontalHide, 0.65f) *
						nextLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.6f) *
						resetLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.7f) *
						menuChooseLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.8f) *
						menuLevelButton.anim("hide_winPanel", typeAnimGui.slideHorizontalHide, 0.9f) != 0)
					{
						// Opens the current level's group in the level selection menu before the
						// Menus scene loads.
						LevelsManager.DefaultLevelsManager().setOpenEpisode(LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getGroup());
						MenuManager.DefaultMenuManager().setMenu(menuType.LevelSelectionMenu);
						Application.LoadLevel("Menus");
						ShowPub();
					}
				    break;
	    }
	        
	}
	
	/// <summary>
	/// Counts level exits across sessions in PlayerPrefs and considers an interstitial on every
	/// eighth call. For example, a stored 7 becomes 8, and since 8 % 8 is 0 the counter is reset to
	/// 0. The ad is shown only when the app is not premium, FullVersionGived is 1 and
	/// FullVersionPurshased is 0. The reset happens whether or not the ad is shown.
	/// </summary>
	public virtual void ShowPub()
	{
		int currentPubCount = PlayerPrefs.GetInt("CurrentPubCount", 0);
		currentPubCount++;
		
		if(currentPubCount % 8 == 0)
		{
			currentPubCount = 0;
			if(GlobalVariables.appPremium == false
				&& PlayerPrefs.GetInt("FullVersionGived", 0) == 1
				&& PlayerPrefs.GetInt("FullVersionPurshased", 0) == 0)
			{
				AdMob.Instance().showInterstitial();
			}
		}
		
		PlayerPrefs.SetInt("CurrentPubCount", currentPubCount);
		// Written out at once, because every caller changes level or scene in the same frame.
		PlayerPrefs.Save();
	}

	public virtual void Finish()
	{
		// Each element's destroy() result is passed to Unity's Destroy. All sixteen elements built
		// in Start are released, from both the win panel and the unlock overlay.
		Destroy(whiteBackground.destroy());
		
		Destroy(levelNumText.destroy());
		Destroy(levelNameText.destroy());
		Destroy(nbrMoveText.destroy());
		Destroy(bestMoveText.destroy());
		Destroy(worldBestMoveText.destroy());
		Destroy(nextLevelButton.destroy());
		Destroy(resetLevelButton.destroy());
		Destroy(menuLevelButton.destroy());
		Destroy(menuChooseLevelButton.destroy());
		
		Destroy(unlockBackground.destroy());
		Destroy(congratulationUnlockTitleText.destroy());
		Destroy(congratulationLockIcon.destroy());
		Destroy(congratulationUnlockIcon.destroy());
		Destroy(levelsTitle.destroy());
		Destroy(levelsEpisodeTitle.destroy());
		// The panel switch is requested only after every element has been destroyed.
		game.getPanels().changePanel();
	}
}
