/*
 * Builds and runs a desktop options screen: Start creates every text and button as a component on
 * this GameObject, and Update drives them through a state machine held in stateMenu. Button
 * callbacks only set stateMenu or change a setting. Update then plays the show or hide animations
 * for that state and moves on once none of the animation calls returns 0. Volume changes go
 * straight to the shared MusicManager. A screen-mode change is stored in PlayerPrefs, applied
 * through Screen.SetResolution and followed by a reload of the Menus scene with this menu
 * selected. Leaving the screen goes through changeMenu, which destroys every element before
 * handing control to Menus.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class OptionsDesktopMenu : MenuType {
	/// <summary>
	/// Sibling Menus component fetched in Start; changeMenu uses it to switch screens, so Start
	/// must have run before any exit.
	/// </summary>
	private Menus menus;
	/// <summary>
	/// Labels for the screen-mode stepper: index 0 is "FullScreen" and index i (i ≥ 1) is
	/// resolutions[i - 1], so the list is one entry longer than resolutions.
	/// </summary>
	private ArrayList screenModes;
	/// <summary>
	/// Snapshot of Screen.resolutions taken in Start; ApplicateScreenMode indexes it with the same
	/// offset used to build screenModes, so both must come from this one snapshot.
	/// </summary>
	private Resolution[] resolutions;
	/// <summary>
	/// Current index into screenModes, persisted under the ScreenModeType PlayerPrefs key.
	/// </summary>
	private int screenMode;


	/// <summary>
	/// Callbacks only write this field; the next Update frame acts on it.
	/// </summary>
	private optionsDesktopMenuState stateMenu;

	/// <summary>
	/// Shared debounce time for all four steppers (music, sound, screen mode). A click counts only
	/// if more than 0.1 s has passed since the last accepted one, so a click on any stepper also
	/// blocks the others for that time. Start sets it to Time.time, so the steppers ignore clicks
	/// in the first 0.1 s.
	/// </summary>
	private float lastClickTime = 0;





	private GuiText returnMenuButton;




	private GuiText chooseControlerText;
	private GuiButton chooseControlerButton;

	private GuiText deleteSaveText;
	private GuiButton deleteSaveButton;

	/// <summary>
	/// Confirmation pair shown in place of the Clear button; they start hidden and are not part of
	/// the show animation.
	/// </summary>
	private GuiButton deleteSaveYesButton;
	private GuiButton deleteSaveNoButton;

	private GuiText musicText;
	private GuiText musicVolumeText;
	private GuiButton plusMusicButton;
	private GuiButton moinsMusicButton;

	private GuiText soundText;
	private GuiText soundVolumeText;
	private GuiButton plusSoundButton;
	private GuiButton moinsSoundButton;

	private GuiText windowedModeTitleText;
	private GuiText windowedModeText;
	private GuiButton windowedModePlusButton;
	private GuiButton windowedModeMoinsButton;





	/// <summary>
	/// Starts the hide animation toward the main menu; pressing Escape in the wait state has the
	/// same effect.
	/// </summary>
	private void optionsDesktopMenuReturnMenuButton(ArrayList _data){
		this.stateMenu = optionsDesktopMenuState.returnMenu;
	}
	
	
	/// <summary>
	/// Runs the same hide animation as Back but ends in the pad-choice menu.
	/// </summary>
	private void optionsDesktopMenuChooseControlerButton(ArrayList _data){
		this.stateMenu = optionsDesktopMenuState.chooseControlerMenu;
	}

	/// <summary>
	/// Swaps the Clear button for Yes/No; nothing is deleted at this point.
	/// </summary>
	private void optionsDesktopMenuDeleteSaveButton(ArrayList _data){
		this.stateMenu = optionsDesktopMenuState.deleteDataMenu;
	}

	/// <summary>
	/// The deletion itself runs in Update, only after the swap-back animation has finished.
	/// </summary>
	private void optionsDesktopMenuDeleteSaveYesButton(ArrayList _data){
		this.stateMenu = optionsDesktopMenuState.deleteDataMenuYes;
	}

	private void optionsDesktopMenuDeleteSaveNoButton(ArrayList _data){
		this.stateMenu = optionsDesktopMenuState.deleteDataMenuNo;
	}
	
	/// <summary>
	/// Adds 10 to the music level, then reads it back from MusicManager and clamps it at 100: 95
	/// becomes 105, then 100. The label is refreshed from the manager, not from a local copy.
	/// </summary>
	private void optionsDesktopMenuPlusMusicButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			MusicManager.DefaultMusicManager().setActivateMusic(MusicManager.DefaultMusicManager().getActivateMusic() + 10);
			
			if (MusicManager.DefaultMusicManager().getActivateMusic() > 100)
				MusicManager.DefaultMusicManager().setActivateMusic(100);

			musicVolumeText.setText(MusicManager.DefaultMusicManager().getActivateMusic().ToString());
		}
	}
	
	/// <summary>
	/// Subtracts 10 and clamps at 0, e.g. 5 → -5 → 0.
	/// </summary>
	private void optionsDesktopMenuMoinsMusicButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			MusicManager.DefaultMusicManager().setActivateMusic(MusicManager.DefaultMusicManager().getActivateMusic() - 10);
			
			if (MusicManager.DefaultMusicManager().getActivateMusic() < 0)
				MusicManager.DefaultMusicManager().setActivateMusic(0);
			
			musicVolumeText.setText(MusicManager.DefaultMusicManager().getActivateMusic().ToString());

		}
	}
	
	/// <summary>
	/// Same step-and-clamp as the music button, applied to the sound level: 100 → 110 → 100.
	/// </summary>
	private void optionsDesktopMenuPlusSoundButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			MusicManager.DefaultMusicManager().setActivateSound(MusicManager.DefaultMusicManager().getActivateSound()  + 10);
			
			if (MusicManager.DefaultMusicManager().getActivateSound() > 100)
				MusicManager.DefaultMusicManager().setActivateSound(100);

            soundVolumeText.setText(MusicManager.DefaultMusicManager().getActivateSound().ToString());

		}
	}
	
	/// <summary>
	/// Mirror of the music decrement for sound: 20 → 10, and 0 → -10 → 0.
	/// </summary>
	private void optionsDesktopMenuMoinsSoundButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			MusicManager.DefaultMusicManager().setActivateSound(MusicManager.DefaultMusicManager().getActivateSound() - 10);
			
			if (MusicManager.DefaultMusicManager().getActivateSound() < 0)
				MusicManager.DefaultMusicManager().setActivateSound(0);
			
			soundVolumeText.setText(MusicManager.DefaultMusicManager().getActivateSound().ToString());
		}
	}


	/// <summary>
	/// Steps the screen-mode index down and wraps from 0 to the last entry; this handler is wired
	/// to the "&gt;" button. Each accepted click applies the mode at once, which reloads the scene.
	/// </summary>
	private void optionsDesktopMenuWindowedModePlusButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			screenMode--;
			
			if (screenMode < 0)
				screenMode = screenModes.Count-1;
			
			windowedModeText.setText(screenModes[screenMode].ToString());
			ApplicateScreenMode();
		}
	}
	
	/// <summary>
	/// Steps the index up and wraps from the last entry back to 0 (FullScreen); this handler is
	/// wired to the "&lt;" button. With three resolutions Count is 4, so index 3 goes to 0.
	/// </summary>
	private void optionsDesktopMenuWindowedModeMoinsButton(ArrayList _data){
		if ((lastClickTime + 0.1f) < Time.time) {
			lastClickTime = Time.time;
			screenMode++;
			
			if (screenMode > screenModes.Count-1)
				screenMode = 0;
			
			windowedModeText.setText(screenModes[screenMode].ToString());
			ApplicateScreenMode();
		}
	}

	/// <summary>
	/// Saves the index first, then picks a resolution. Index 0, or any index above
	/// resolutions.Length, gives full screen at the last entry of resolutions. Any other index i
	/// opens a window at resolutions[i - 1]; with three resolutions, index 2 gives resolutions[1]
	/// in windowed mode. Afterwards the MenuManager is set to this menu and the Menus scene is
	/// reloaded.
	/// </summary>
	public override void ApplicateScreenMode(){
		PlayerPrefs.SetInt("ScreenModeType", screenMode);
		PlayerPrefs.Save();
		
		if ((screenMode == 0) || (screenMode > resolutions.Length)) {
			Resolution res = resolutions[resolutions.Length-1];
			Screen.SetResolution(res.width,res.height,true);
		} else {
			Resolution res = resolutions[screenMode-1];
			Screen.SetResolution(res.width,res.height,false);
		}
		
		MenuManager.DefaultMenuManager().setMenu(menuType.OptionsDesktopMenu);
		Application.LoadLevel("Menus");
	}

	public override void Start () {
		menus = GetComponent("Menus") as Menus;
		stateMenu = optionsDesktopMenuState.show;
		lastClickTime = Time.time;
		
		// FullScreen is added first so that list index 0 matches the full-screen branch of
		// ApplicateScreenMode.
		screenModes = new ArrayList();
		screenModes.Add("FullScreen");
		
		resolutions = Screen.resolutions;
		
		foreach(Resolution res in resolutions) {
			screenModes.Add(res.width + "x"+res.height);
		}
		
		screenMode = 0;
		if (PlayerPrefs.HasKey("ScreenModeType"))
			screenMode = PlayerPrefs.GetInt("ScreenModeType");
		// A saved index can fall outside the list when fewer resolutions are reported than when it
		// was saved. It then falls back to FullScreen, which also keeps screenModes[screenMode]
		// below in range.
		if ((screenMode < 0) || (screenMode >= screenModes.Count))
			screenMode = 0;




		returnMenuButton = gameObject.AddComponent("GuiText") as GuiText;
		// Every element is created hidden so the show state can animate it in. Sizes such as
		// Screen.height/16 use integer division (1080 → 67).
		returnMenuButton.init(new Vector3(0.5f,0.1f,0.1f),"Back",Color.black,Screen.height/16).hide().setClikable(optionsDesktopMenuReturnMenuButton);


		
		
		
		chooseControlerText = gameObject.AddComponent("GuiText") as GuiText;
		chooseControlerText.init(new Vector3(0.05f,0.25f,0.1f),"Controler : ",Color.black,Screen.height/16).setAlignment(TextAlignment.Left).setAnchor(TextAnchor.MiddleLeft).hide();
		
		chooseControlerButton = gameObject.AddComponent("GuiButton") as GuiButton;
		// The rect is height/1.5 px wide and starts height/1.5 px left of its anchor, so the
		// button extends leftward from x = 0.95. The pixel offset of -height/3 shifts the label by
		// half that width.
		chooseControlerButton.init(new Vector3(0.95f,0.25f,0),"Choose",Color.white,Screen.height/16,"Textures/Interface/button_blue",new Rect(-Screen.height/1.5f,-Screen.height/16,Screen.height/1.5f,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/3,Screen.height/128)).hide().setClikable(optionsDesktopMenuChooseControlerButton);




		deleteSaveText = gameObject.AddComponent("GuiText") as GuiText;
		deleteSaveText.init(new Vector3(0.05f,0.55f,0.1f),"Clear progress : ",Color.black,Screen.height/16).setAlignment(TextAlignment.Left).setAnchor(TextAnchor.MiddleLeft).hide();
		
		deleteSaveButton = gameObject.AddComponent("GuiButton") as GuiButton;
		deleteSaveButton.init(new Vector3(0.95f,0.55f,0),"Clear",Color.white,Screen.height/16,"Textures/Interface/button_blue",new Rect(-Screen.height/1.5f,-Screen.height/16,Screen.height/1.5f,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/3,Screen.height/128)).hide().setClikable(optionsDesktopMenuDeleteSaveButton);
		
		deleteSaveNoButton = gameObject.AddComponent("GuiButton") as GuiButton;
		// No uses a narrower rect (height/3.25 px) that also extends leftward from x = 0.95.
		deleteSaveNoButton.init(new Vector3(0.95f,0.55f,0),"No",Color.white,Screen.height/16,"Textures/Interface/button_purple",new Rect(-Screen.height/3.25f,-Screen.height/16,Screen.height/3.25f,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/6.5f,Screen.height/128)).hide().setClikable(optionsDesktopMenuDeleteSaveNoButton);
		
		deleteSaveYesButton = gameObject.AddComponent("GuiButton") as GuiButton;
		// Multiplying by 1.0f forces float division; with ints, height/width would be 0 on any
		// landscape screen. The offset (height/width)/1.5 is the Clear rect width of height/1.5 px
		// divided by the screen width. At 1080×1920 that is 0.5625 / 1.5 = 0.375, giving x =
		// 0.575, and this rect extends rightward from there.
		deleteSaveYesButton.init(new Vector3(0.95f-Screen.height/(1.0f*Screen.width)/1.5f,0.55f,0),"Yes",Color.white,Screen.height/16,"Textures/Interface/button_green",new Rect(0,-Screen.height/16,Screen.height/3.25f,Screen.height/8)).setPixelOffset(new Vector2(Screen.height/6.5f,Screen.height/128)).hide().setClikable(optionsDesktopMenuDeleteSaveYesButton);




		musicText = gameObject.AddComponent("GuiText") as GuiText;
		musicText.init(new Vector3(0.05f,0.85f,0.1f),"Music Volume : ",Color.black,Screen.height/16).setAlignment(TextAlignment.Left).setAnchor(TextAnchor.MiddleLeft).hide();
		
		musicVolumeText = gameObject.AddComponent("GuiText") as GuiText;
		// The value label sits height/(3·width) left of 0.95; at 1080×1920 that is 0.1875, giving
		// x = 0.7625. Its text starts from the level MusicManager already holds.
		musicVolumeText.init(new Vector3(0.95f-Screen.height/(3.0f*Screen.width),0.8f,0.1f),MusicManager.DefaultMusicManager().getActivateMusic().ToString(),Color.black,Screen.height/16).hide();
		
		moinsMusicButton = gameObject.AddComponent("GuiButton") as GuiButton;
		// The "<" rect starts at its anchor and extends right, while ">" extends left from 0.95,
		// so the pair brackets the value label.
		moinsMusicButton.init(new Vector3(0.95f-Screen.height/(1.0f*Screen.width)/1.5f,0.85f,0),"<",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(0,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuMoinsMusicButton);
		
		plusMusicButton = gameObject.AddComponent("GuiButton") as GuiButton;
		plusMusicButton.init(new Vector3(0.95f,0.85f,0),">",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(-Screen.height/8,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuPlusMusicButton);




		soundText = gameObject.AddComponent("GuiText") as GuiText;
		soundText.init(new Vector3(0.05f,0.7f,0.1f),"Sound Volume  : ",Color.black,Screen.height/16).setAlignment(TextAlignment.Left).setAnchor(TextAnchor.MiddleLeft).hide();
		
		soundVolumeText = gameObject.AddComponent("GuiText") as GuiText;
		soundVolumeText.init(new Vector3(0.95f-Screen.height/(3.0f*Screen.width),0.7f,0.1f),MusicManager.DefaultMusicManager().getActivateSound().ToString(),Color.black,Screen.height/16).hide();
		
		moinsSoundButton = gameObject.AddComponent("GuiButton") as GuiButton;
		moinsSoundButton.init(new Vector3(0.95f-Screen.height/(1.0f*Screen.width)/1.5f,0.7f,0),"<",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(0,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuMoinsSoundButton);
		
		plusSoundButton = gameObject.AddComponent("GuiButton") as GuiButton;
		plusSoundButton.init(new Vector3(0.95f,0.7f,0),">",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(-Screen.height/8,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuPlusSoundButton);




		windowedModeTitleText = gameObject.AddComponent("GuiText") as GuiText;
		windowedModeTitleText.init(new Vector3(0.05f,0.4f,0.1f),"Screen Mode  : ",Color.black,Screen.height/16).setAlignment(TextAlignment.Left).setAnchor(TextAnchor.MiddleLeft).hide();
		
		windowedModeText = gameObject.AddComponent("GuiText") as GuiText;
		// Shows the restored mode; screenMode was range-checked above, so this index is valid.
		windowedModeText.init(new Vector3(0.95f-Screen.height/(3.0f*Screen.width),0.4f,0.1f),screenModes[screenMode].ToString(),Color.black,Screen.height/16).hide();
		
		windowedModeMoinsButton = gameObject.AddComponent("GuiButton") as GuiButton;
		windowedModeMoinsButton.init(new Vector3(0.95f-Screen.height/(1.0f*Screen.width)/1.5f,0.4f,0),"<",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(0,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuWindowedModeMoinsButton);
		
		windowedModePlusButton = gameObject.AddComponent("GuiButton") as GuiButton;
		windowedModePlusButton.init(new Vector3(0.95f,0.4f,0),">",Color.white,Screen.height/10,"Textures/Interface/button_blue",new Rect(-Screen.height/8,-Screen.height/16,Screen.height/8,Screen.height/8)).setPixelOffset(new Vector2(-Screen.height/16,Screen.height/64)).hide().setClikable(optionsDesktopMenuWindowedModePlusButton);
	}






	/// <summary>
	/// Each animated case multiplies the results of many anim calls and compares the product with
	/// 0, so the state advances only when no call returns 0. Unlike &amp;&amp;, the * operator
	/// evaluates every operand, so every element keeps animating in the same frame.
	/// </summary>
	public override void Update () {
		switch (this.stateMenu) {
			case optionsDesktopMenuState.show:
				if (
				 (returnMenuButton.anim("show_menu",typeAnimGui.slideVerticalShow,0.5f)
				*deleteSaveText.anim("show_menu",typeAnimGui.slideInvertHorizontalShow,1.0f)
				*deleteSaveButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.9f)

				*musicText.anim("show_menu",typeAnimGui.slideInvertHorizontalShow,0.8f)
				*soundText.anim("show_menu",typeAnimGui.slideInvertHorizontalShow,0.9f)
				
				*musicVolumeText.anim("show_menu",typeAnimGui.slideHorizontalShow,0.6f)
				*moinsMusicButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.7f)
				*plusMusicButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.5f)

				*soundVolumeText.anim("show_menu",typeAnimGui.slideHorizontalShow,0.7f)
				*moinsSoundButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.8f)
				*plusSoundButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.6f)

				*windowedModeTitleText.anim("show_menu",typeAnimGui.slideInvertHorizontalShow,1.1f)
				*windowedModeText.anim("show_menu",typeAnimGui.slideHorizontalShow,0.9f)
				*windowedModeMoinsButton.anim("show_menu",typeAnimGui.slideHorizontalShow,1)
				*windowedModePlusButton.anim("show_menu",typeAnimGui.slideHorizontalShow,0.8f)

				*chooseControlerText.anim("show_menu",typeAnimGui.slideInvertHorizontalShow,1.2f)
				*chooseControlerButton.anim("show_menu",typeAnimGui.slideHorizontalShow,1.1f)
				)!=0){
					stateMenu = optionsDesktopMenuState.wait;
				}
				break;
			// Clicks and Escape are read only in this state, so input is ignored while any
			// animation is running.
			case optionsDesktopMenuState.wait:
				if (Input.GetKey(KeyCode.Escape))
					this.stateMenu = optionsDesktopMenuState.returnMenu;
				
				returnMenuButton.checkClick();

				deleteSaveButton.checkClick();
				deleteSaveYesButton.checkClick();
				deleteSaveNoButton.checkClick();

				plusMusicButton.checkClick();
				moinsMusicButton.checkClick();

				plusSoundButton.checkClick();
				moinsSoundButton.checkClick();

				windowedModeMoinsButton.checkClick();
				windowedModePlusButton.checkClick();

				chooseControlerButton.checkClick();

				break;
			// Clear, Yes and No are animated only if currently shown; a hidden one contributes 1
			// so it cannot hold up the product. Which of them are visible depends on whether the
			// confirmation was open when Back or Escape was pressed.
			case optionsDesktopMenuState.returnMenu:
				if (
					(returnMenuButton.anim("hide_menu",typeAnimGui.fadeHide,0.5f)
					*deleteSaveText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.0f)
					*((deleteSaveButton.getIsShow())?deleteSaveButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f):1)
					*((deleteSaveYesButton.getIsShow())?deleteSaveYesButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f):1)
					*((deleteSaveNoButton.getIsShow())?deleteSaveNoButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f):1)

					*musicText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,0.8f)
					*soundText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,0.9f)
					
					*musicVolumeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.6f)
					*moinsMusicButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.7f)
					*plusMusicButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.5f)
					
					*soundVolumeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.7f)
					*moinsSoundButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f)
					*plusSoundButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.6f)
					
					*windowedModeTitleText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.1f)
					*windowedModeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f)
					*windowedModeMoinsButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,1)
					*windowedModePlusButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f)

					*chooseControlerText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.2f)
					*chooseControlerButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,1.1f)
					*1)!=0){
					
					this.changeMenu(menuType.MainMenu);
				}
				break;
			// Same hide sequence as returnMenu; only the destination menu differs.
			case optionsDesktopMenuState.chooseControlerMenu:
				if (
					(returnMenuButton.anim("hide_menu",typeAnimGui.fadeHide,0.5f)
					*deleteSaveText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.0f)
					*((deleteSaveButton.getIsShow())?deleteSaveButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f):1)
					*((deleteSaveYesButton.getIsShow())?deleteSaveYesButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f):1)
					*((deleteSaveNoButton.getIsShow())?deleteSaveNoButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f):1)
					
					*musicText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,0.8f)
					*soundText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,0.9f)
					
					*musicVolumeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.6f)
					*moinsMusicButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.7f)
					*plusMusicButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.5f)
					
					*soundVolumeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.7f)
					*moinsSoundButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f)
					*plusSoundButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.6f)
					
					*windowedModeTitleText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.1f)
					*windowedModeText.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.9f)
					*windowedModeMoinsButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,1)
					*windowedModePlusButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,0.8f)

					*chooseControlerText.anim("hide_menu",typeAnimGui.slideInvertHorizontalHide,1.2f)
					*chooseControlerButton.anim("hide_menu",typeAnimGui.slideHorizontalHide,1.1f)
					*1)!=0){
					
					this.changeMenu(menuType.ChoosePadMenu);
				}
				break;
			// Clear slides out while Yes and No slide in; input then resumes in wait with the
			// confirmation visible.
			case optionsDesktopMenuState.deleteDataMenu:
				if (
					(deleteSaveButton.anim("show_delete_valide",typeAnimGui.slideVerticalHide,1.0f)
					*deleteSaveYesButton.anim("show_delete_valide",typeAnimGui.slideVerticalShow,0.9f)
					*deleteSaveNoButton.anim("show_delete_valide",typeAnimGui.slideVerticalShow,1.0f)
					)!=0){

					this.stateMenu = optionsDesktopMenuState.wait;
				}
				break;
			// The reverse swap restores Clear. Only once it has finished is LevelsManager asked to
			// clear the saved levels.
			case optionsDesktopMenuState.deleteDataMenuYes:
				if (
					(deleteSaveButton.anim("hide_delete_valide",typeAnimGui.slideVerticalShow,1.0f)
					*deleteSaveYesButton.anim("hide_delete_valide",typeAnimGui.slideVerticalHide,0.9f)
					*deleteSaveNoButton.anim("hide_delete_valide",typeAnimGui.slideVerticalHide,1.0f)
					)!=0){
					
					LevelsManager.DefaultLevelsManager().clearLevels();
					this.stateMenu = optionsDesktopMenuState.wait;
					
				}
				break;
			// Same swap back as the Yes path, without touching any data.
			case optionsDesktopMenuState.deleteDataMenuNo:
				if (
					(deleteSaveButton.anim("hide_delete_valide",typeAnimGui.slideVerticalShow,1.0f)
					*deleteSaveYesButton.anim("hide_delete_valide",typeAnimGui.slideVerticalHide,0.9f)
					*deleteSaveNoButton.anim("hide_delete_valide",typeAnimGui.slideVerticalHide,1.0f)
					)!=0){
					
					this.stateMenu = optionsDesktopMenuState.wait;
					
				}
				break;
			default:
				break;
		}
	}



	/// <summary>
	/// Destroys every element created in Start, including Yes/No even if they were never shown,
	/// passing what each destroy() returns to Destroy. It then hands the chosen menu to Menus.
	/// </summary>
	public override void changeMenu(menuType menu){
		Destroy(returnMenuButton.destroy());

		Destroy(deleteSaveText.destroy());
		Destroy(deleteSaveButton.destroy());
		Destroy(deleteSaveYesButton.destroy());
		Destroy(deleteSaveNoButton.destroy());
		
		Destroy(musicText.destroy());
		Destroy(soundText.destroy());
		Destroy(musicVolumeText.destroy());
		Destroy(soundVolumeText.destroy());
		Destroy(plusMusicButton.destroy());
		Destroy(moinsMusicButton.destroy());
		Destroy(moinsSoundButton.destroy());
		Destroy(plusSoundButton.destroy());

		Destroy(windowedModeTitleText.destroy());	
		Destroy(windowedModeText.destroy());	
		Destroy(windowedModeMoinsButton.destroy());	
		Destroy(windowedModePlusButton.destroy());

		Destroy(chooseControlerText.destroy());
		Destroy(chooseControlerButton.destroy());

		menus.setMenu(menu);
	}
	
	/// <summary>
	/// Required override; this menu does its work in Start and Update.
	/// </summary>
	public override void Main () {}

}
