/*
 * Builds and runs the in-game pause overlay: a background, level and score texts, five action
 * buttons, and a second help panel that offers the level solution in exchange for Cubots. Start
 * creates every element hidden on the same GameObject as the Game component. Update is a state
 * machine over statePanel that plays show or hide animations and acts once every element's anim
 * call returns nonzero in the same frame. Button callbacks only change statePanel, so each action
 * takes effect on a later frame, after its animation. Resuming destroys all elements and hands
 * control back through game.onResumeGame, while the restart, menu, level selection and solution
 * paths start a level or load the menu scene instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PausePanel : MonoBehaviour {
	
	/// <summary>
	/// Game component found on this GameObject in Start, used for the level number, move count and
	/// resuming; if none is present it stays null, and every later step dereferences it.
	/// </summary>
	private Game game;
	/// <summary>
	/// Current step of the Update state machine; click handlers write it and Update reads it on the
	/// next frame.
	/// </summary>
	private pausePanelState statePanel;
	
	/// <summary>
	/// Only element faded by openMenu and closeMenu; the restart, menu, level selection, help and
	/// solution states never animate it, so it stays as it was.
	/// </summary>
	private GuiBackground whiteBackground;
	
	private GuiText levelNumText;
	private GuiText levelNameText;
	private GuiText nbrMoveText;
	private GuiText bestMoveText;
	private GuiText worldBestMoveText;
	private GuiButton resumeButton;
	private GuiButton restartButton;
	private GuiButton menuButton;
	private GuiButton menuChooseLevelButton;
	private GuiButton helpButton;
	
	/// <summary>
	/// Help panel elements, created hidden and animated only by showHelp, hideHelp and activeHelp.
	/// </summary>
	private GuiText helpText;
	private GuiText helpInfo;
	private GuiButton helpYesButton;
	private GuiButton helpNoButton;
	/// <summary>
	/// True while the help panel is the visible one; set when showHelp finishes and cleared when
	/// hideHelp finishes, and read in wait to decide where Escape goes.
	/// </summary>
	private bool helpMenu;
	
	/// <summary>
	/// Callbacks registered through setClikable; each one only sets the next state, and Update does
	/// the actual work.
	/// </summary>
	void clickPausePanelResumeButton(ArrayList _data){
		statePanel = pausePanelState.closeMenu;
	}
	
	void clickPausePanelRestartButton(ArrayList _data){
		statePanel = pausePanelState.restartButton;
	}
	
	void clickPausePanelMenuButton(ArrayList _data){
		statePanel = pausePanelState.menuButton;
	}
	
	void clickPausePanelMenuChooseLevelButton(ArrayList _data){
		statePanel = pausePanelState.menuChooseButton;
	}
	
	/// <summary>
	/// A level whose solution was already bought goes straight to showSolution with no second
	/// charge; otherwise the purchase prompt is opened through showHelp.
	/// </summary>
	void clickPausePanelHelpButton(ArrayList _data){
		if(LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getBuySolution())
			statePanel = pausePanelState.showSolution;
		else
			statePanel = pausePanelState.showHelp;
	}
	
	/// <summary>
	/// Leads to activeHelp, which charges the Cubots and starts the level with the solution
	/// requested.
	/// </summary>
	void clickPausePanelHelpYesButton(ArrayList _data){
		statePanel = pausePanelState.activeHelp;
	}
	
	/// <summary>
	/// Leads to hideHelp, which swaps the help panel back for the pause panel.
	/// </summary>
	void clickPausePanelHelpNoButton(ArrayList _data){
		statePanel = pausePanelState.hideHelp;
	}
	
	/// <summary>
	/// Creates every overlay element by component name, sets its text, position and size once, and
	/// leaves it hidden until Update animates it.
	/// </summary>
	public virtual void Start () {
		game = this.gameObject.GetComponent("Game") as Game;
		
		// Starting in openMenu makes the first Update frame begin the show animations.
		statePanel = pausePanelState.openMenu;
		
		helpMenu = false;
		
		whiteBackground = this.gameObject.AddComponent("GuiBackground") as GuiBackground;
		// Each init result is hidden right away so nothing flashes on screen before its animation
		// starts.
		whiteBackground.init("Textures/Interface/white_background", 100).hide();
		
		levelNumText = this.gameObject.AddComponent("GuiText") as GuiText;
		// Font sizes use integer division of Screen.height, so a 720 pixel tall screen gives
		// 720/12 = 60 here and 720/22 = 32 for the smaller lines.
		levelNumText.init(new Vector3(0.295f, 0.75f, 100.1f), "Level " + LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getNumGroup(), Color.black ,Screen.height/12).hide();
		
		levelNameText = this.gameObject.AddComponent("GuiText") as GuiText;
		levelNameText.init(new Vector3(0.295f, 0.65f, 100.1f),"\"" + LevelsManager.DefaultLevelsManager().getLevelName(game.getLevelNum()) + "\"", new Color32(47, 164, 231, 255), Screen.height/22).hide();
		
		nbrMoveText = this.gameObject.AddComponent("GuiText") as GuiText;
		// The move count is read once here, so the text shows the value from the moment the panel
		// opened and does not refresh while it stays open.
		nbrMoveText.init(new Vector3(0.295f, 0.425f, 100.1f), "Currently " + game.getNbrMove() + " moves", Color.black, Screen.height/12).hide();
		
		bestMoveText = this.gameObject.AddComponent("GuiText") as GuiText;
		// A stored finish count of 0 is shown as "???"; any other value is printed as the player's
		// best.
		bestMoveText.init(new Vector3(0.295f, 0.325f, 100.1f), "Your Best Score : " + ((LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsFinishNbrMove() == 0) ? "???" : LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsFinishNbrMove().ToString()), new Color32(47, 164, 231, 255), Screen.height/22).hide();
		
		worldBestMoveText = this.gameObject.AddComponent("GuiText") as GuiText;
		worldBestMoveText.init(new Vector3(0.295f, 0.25f, 100.1f), "Best score : " + LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getIsWorldFinishNbrMove(), new Color32(47, 164, 231, 255), Screen.height/22).hide();
		
		resumeButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		// The click rectangle is centred on the anchor: with a height of 720 it is (-180, -45,
		// 360, 90), spanning 180 pixels each side horizontally and 45 above and below. The same
		// rectangle is reused for the other four pause buttons.
		resumeButton.init(new Vector3(0.75f, 0.85f, 100.1f), "Resume", Color.white, Screen.height/16, "Textures/Interface/button_blue", new Rect(-Screen.height/4, -Screen.height/16, Screen.height/2, Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelResumeButton));
		
		restartButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		restartButton.init(new Vector3(0.75f, 0.7f, 100.1f), "Restart", Color.white, Screen.height/16, "Textures/Interface/button_green", new Rect(-Screen.height/4, -Screen.height/16, Screen.height/2, Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelRestartButton));
		
		helpButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		helpButton.init(new Vector3(0.75f, 0.55f, 100.1f), "Level Solution", Color.white, Screen.height/16, "Textures/Interface/button_purple", new Rect(-Screen.height/4, -Screen.height/16, Screen.height/2, Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelHelpButton));
		
		menuChooseLevelButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		menuChooseLevelButton.init(new Vector3(0.75f, 0.3f, 100.1f), "Level Selection", Color.white, Screen.height/16, "Textures/Interface/button_orange", new Rect(-Screen.height/4, -Screen.height/16, Screen.height/2, Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelMenuChooseLevelButton));
		
		menuButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		menuButton.init(new Vector3(0.75f, 0.15f, 100.1f), "Menu", Color.white, Screen.height/16, "Textures/Interface/button_red", new Rect(-Screen.height/4, -Screen.height/16, Screen.height/2, Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/96)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelMenuButton));
		
		
		helpText = this.gameObject.AddComponent("GuiText") as GuiText;
		// Title and No button label are picked once from the Cubot count at this moment, whereas
		// Update compares getCubot against the cost again on every frame.
		helpText.init(new Vector3(0.5f, 0.8f, 100.1f), LevelsManager.DefaultLevelsManager().getCubot() < GlobalVariables.costForUnlockHelp ? "You have not enough Cubots :(" : "Do you want the Solution ?", Color.black, Screen.height/10).hide();
		helpInfo = this.gameObject.AddComponent("GuiText") as GuiText;
		helpInfo.init(new Vector3(0.5f, 0.675f, 100.1f), "(You have " + LevelsManager.DefaultLevelsManager().getCubot() + " Cubots, unlocking the solution costs " + GlobalVariables.costForUnlockHelp + " Cubots)", Color.black, Screen.height/20).hide();
		helpYesButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		// Help buttons are wider, with a height of 720 giving (-240, -45, 480, 90); the width uses
		// float division by 1.5f.
		helpYesButton.init(new Vector3(0.5f, 0.425f, 100.1f), "Yes, I give up", Color.white, Screen.height/16, "Textures/Interface/button_blue", new Rect(-Screen.height/3, -Screen.height/16, (Screen.height/1.5f), Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/128)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelHelpYesButton));
		helpNoButton = this.gameObject.AddComponent("GuiButton") as GuiButton;
		helpNoButton.init(new Vector3(0.5f, 0.275f, 100.1f), LevelsManager.DefaultLevelsManager().getCubot() < GlobalVariables.costForUnlockHelp ? "Back" : "No, I'm a Genius", Color.white, Screen.height/16, "Textures/Interface/button_green", new Rect(-Screen.height/3, -Screen.height/16, (Screen.height/1.5f), Screen.height/8)).setPixelOffset(new Vector2(0, Screen.height/128)).hide().setClikable(new System.Action<ArrayList>(clickPausePanelHelpNoButton));
	}
	
	/// <summary>
	/// Each animating state multiplies the anim results of its elements and moves on only when the
	/// product is nonzero, which needs every factor to be nonzero. Multiplication does not
	/// short-circuit, so every element in the product is animated every frame until then.
	/// </summary>
	public virtual void Update () {
		
		switch(statePanel){
		case pausePanelState.openMenu :
			
			// Element delays run from 0.4 to 1.0, so the buttons and texts arrive staggered.
			if( 
			   whiteBackground.anim("show_pauseMenu", typeAnimGui.fadeShow, 0.8f)
			   *levelNumText.anim("show_pauseMenu", typeAnimGui.slideVerticalShow, 0.4f)
			   *levelNameText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.45f)
			   *nbrMoveText.anim("show_pauseMenu", typeAnimGui.slideVerticalShow, 0.5f)
			   *bestMoveText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.55f)
			   *worldBestMoveText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.65f)
			   *resumeButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.6f)
			   *restartButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.7f)
			   *helpButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.8f)
			   *menuChooseLevelButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.9f)
			   *menuButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 1.0f) != 0)
				statePanel = pausePanelState.wait;
			break;
		case pausePanelState.closeMenu :
			
			// When every hide animation has returned nonzero, Finish tears the overlay down and
			// resumes the game.
			if( 
			   whiteBackground.anim("hide_pauseMenu", typeAnimGui.fadeHide, 0.8f)
			   *levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0)
				Finish();
			break;
		case pausePanelState.wait :
			// GetKey stays true while Escape is held, but leaving wait on the first frame means
			// one press triggers one transition. In the help panel it returns to the pause panel
			// instead of closing.
			if (Input.GetKey(KeyCode.Escape)){
				if(!helpMenu)
					statePanel = pausePanelState.closeMenu;
				else
					statePanel = pausePanelState.hideHelp;
			}
			// All seven buttons are polled on each wait frame, pause and help alike; a click only
			// changes statePanel.
			resumeButton.checkClick();
			restartButton.checkClick();
			menuChooseLevelButton.checkClick();
			menuButton.checkClick();
			helpButton.checkClick();
			
			helpYesButton.checkClick();
			helpNoButton.checkClick();
			break;
			
		case pausePanelState.restartButton :
			
			// Only the pause texts and buttons are hidden here; when they have all returned
			// nonzero, the same level is started again without its cinematic.
			if( 
			   levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0){
				// ShowPub runs after the start call, so each restart advances the interstitial
				// counter.
				LevelsManager.DefaultLevelsManager().startLevelNoCinematic(game.getLevelNum());
				ShowPub();
			}
			break;
		case pausePanelState.menuButton :
			
			if( 
			   levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0){
				// The menu manager is told which menu to open before the Menus scene is loaded, so
				// that scene opens the rating menu.
				MenuManager.DefaultMenuManager().setMenu(menuType.GiveRatingMenu);
				Application.LoadLevel("Menus");
			}
			break;
		case pausePanelState.menuChooseButton :
			
			if( 
			   levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0){
				// Opens the episode of the current level's group so level selection lands on it.
				LevelsManager.DefaultLevelsManager().setOpenEpisode(LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).getGroup());
				MenuManager.DefaultMenuManager().setMenu(menuType.LevelSelectionMenu);
				Application.LoadLevel("Menus");
			}
			break;
		case pausePanelState.showHelp :
			
			// Two stages: the nested help show animations only begin once every pause element has
			// returned nonzero. When the player has fewer Cubots than the cost, the Yes button
			// factor is a constant 1, so that button is never animated and stays hidden.
			if( 
			   levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0)
				if(helpText.anim("show_HelpMenu", typeAnimGui.slideVerticalShow, 0.4f)
				   *helpInfo.anim("show_HelpMenu", typeAnimGui.slideVerticalShow, 0.5f)
				   *(LevelsManager.DefaultLevelsManager().getCubot() < GlobalVariables.costForUnlockHelp ? 1 :
				  	 helpYesButton.anim("show_HelpMenu", typeAnimGui.slideHorizontalShow, 0.6f))
				   *helpNoButton.anim("show_HelpMenu", typeAnimGui.slideHorizontalShow, 0.7f) != 0){
					// The panel returns to wait for input, now with helpMenu set so Escape goes to
					// hideHelp.
					statePanel = pausePanelState.wait;
					helpMenu = true;
				}
			
			break;
		case pausePanelState.hideHelp :
			
			// The && short-circuits, so the pause panel's show animations start only once the help
			// panel's hide product is nonzero. The Yes factor again falls back to 1 when Cubots
			// are short, matching showHelp.
			if( 
			   helpText.anim("hide_HelpMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *helpInfo.anim("hide_HelpMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *(LevelsManager.DefaultLevelsManager().getCubot() < GlobalVariables.costForUnlockHelp ? 1 :
			  	 helpYesButton.anim("hide_HelpMenu", typeAnimGui.slideHorizontalHide, 0.6f))
			   *helpNoButton.anim("hide_HelpMenu", typeAnimGui.slideHorizontalHide, 0.7f) != 0
			   && levelNumText.anim("show_pauseMenu", typeAnimGui.slideVerticalShow, 0.4f)
			   *levelNameText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.45f)
			   *nbrMoveText.anim("show_pauseMenu", typeAnimGui.slideVerticalShow, 0.5f)
			   *bestMoveText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.55f)
			   *worldBestMoveText.anim("show_pauseMenu", typeAnimGui.slideInvertHorizontalShow, 0.65f)
			   *resumeButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.6f)
			   *restartButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.7f)
			   *helpButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.8f)
			   *menuChooseLevelButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 0.9f)
			   *menuButton.anim("show_pauseMenu", typeAnimGui.slideHorizontalShow, 1.0f) != 0){
				// Back to the normal pause panel, so Escape closes the menu again.
				statePanel = pausePanelState.wait;
				helpMenu = false;
			}
			
			break;
		
		case pausePanelState.activeHelp :
			
			// Only the help panel needs hiding here, because the pause elements were already
			// hidden on the way into showHelp.
			if( 
			   helpText.anim("hide_HelpMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *helpInfo.anim("hide_HelpMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *(LevelsManager.DefaultLevelsManager().getCubot() < GlobalVariables.costForUnlockHelp ? 1 :
			  	 helpYesButton.anim("hide_HelpMenu", typeAnimGui.slideHorizontalHide, 0.6f))
			   *helpNoButton.anim("hide_HelpMenu", typeAnimGui.slideHorizontalHide, 0.7f) != 0){
				
				// The level is marked as bought before the Cubots are removed, so the next help
				// click on this level goes to showSolution.
				Level level = LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum());
				level.setBuySolution(true);
				LevelsManager.DefaultLevelsManager().removeCubot(GlobalVariables.costForUnlockHelp);
				level.setWantSolution(true);
				// Starting the level again with wantSolution set is the only use made of the
				// purchase here.
				LevelsManager.DefaultLevelsManager().startLevelNoCinematic(game.getLevelNum());
			}
			break;
		
		case pausePanelState.showSolution :
			
			if( 
			   levelNumText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.4f)
			   *levelNameText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.45f)
			   *nbrMoveText.anim("hide_pauseMenu", typeAnimGui.slideVerticalHide, 0.5f)
			   *bestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.55f)
			   *worldBestMoveText.anim("hide_pauseMenu", typeAnimGui.slideInvertHorizontalHide, 0.65f)
			   *resumeButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.6f)
			   *restartButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.7f)
			   *helpButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.8f)
			   *menuChooseLevelButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 0.9f)
			   *menuButton.anim("hide_pauseMenu", typeAnimGui.slideHorizontalHide, 1.0f) != 0){

				// Reached only for a level whose solution was already bought, so nothing is
				// charged; the level is restarted with the solution requested.
				LevelsManager.DefaultLevelsManager().getLevel(game.getLevelNum()).setWantSolution(true);
				LevelsManager.DefaultLevelsManager().startLevelNoCinematic(game.getLevelNum());
			}
			break;
		}
	}
	
	/// <summary>
	/// Counts restarts in PlayerPrefs and offers an interstitial on every eighth one, subject to
	/// the version flags.
	/// </summary>
	public virtual void ShowPub(){
		int count = PlayerPrefs.GetInt("CurrentPubCount", 0);
		count = count + 1;
		// Stored 7 becomes 8, 8 % 8 is 0, so the counter resets to 0; stored 3 just becomes 4. The
		// reset happens even when the flags below block the ad.
		if(count % 8 == 0){
			count = 0;
			// The ad is shown only when the build is not premium, FullVersionGived is 1 and
			// FullVersionPurshased is 0; the flags are read with 0 as the default.
			if(!GlobalVariables.appPremium)
				if(PlayerPrefs.GetInt("FullVersionGived", 0) == 1)
					if(PlayerPrefs.GetInt("FullVersionPurshased", 0) == 0)
						AdMob.Instance().showInterstitial();
		}
		// Saved explicitly so the count survives the scene change that follows the restart.
		PlayerPrefs.SetInt("CurrentPubCount", count);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Called only from closeMenu once the hide animations end; removes all fifteen overlay
	/// elements and then tells the Game to continue.
	/// </summary>
	public virtual void Finish(){
		
		// Each element's destroy result is handed to Unity's Destroy, help elements included,
		// whether or not they were ever shown.
		Destroy(whiteBackground.destroy());
		
		Destroy(levelNumText.destroy());
		Destroy(levelNameText.destroy());
		Destroy(nbrMoveText.destroy());
		Destroy(bestMoveText.destroy());
		Destroy(worldBestMoveText.destroy());
		Destroy(resumeButton.destroy());
		Destroy(restartButton.destroy());
		Destroy(menuButton.destroy());
		Destroy(menuChooseLevelButton.destroy());
		Destroy(helpButton.destroy());
		Destroy(helpText.destroy());
		Destroy(helpInfo.destroy());
		Destroy(helpYesButton.destroy());
		Destroy(helpNoButton.destroy());
		// Resuming comes last, after every overlay element has been passed to Destroy.
		game.onResumeGame();
	}
}
