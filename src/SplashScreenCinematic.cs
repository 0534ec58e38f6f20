/*
 * Runs the startup splash screen. Start sets up the camera colour, music loop, sleep timeout and
 * build-specific options, migrates saved progress when the stored AppVersion differs from
 * GlobalVariables.appVersion, and creates two hidden GuiSprite components for the logo and the
 * text. Update then moves stateSplash from show to wait to hide to finish, playing the matching
 * animation on both sprites in each phase, and loads the "Menus" scene at finish. Start must run
 * first, since Update reads the sprites and the state it sets.
 */
using UnityEngine;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class SplashScreenCinematic : MonoBehaviour {
	//
	// Variables
	//
	private splashScreenState		stateSplash;
	
	// Sprites
	private GuiSprite				logoSprite;
	private GuiSprite				textSprite;

	//
	// Foncions
	//
	public void Start (){
		(gameObject.GetComponent("Camera") as Camera).backgroundColor = Color.white;
		
		// Initialisation de la variable d'animation
		stateSplash=splashScreenState.show;
		
		// Démmarage de la musique
		MusicManager.DefaultMusicManager().playLoop();
		
		// Stops the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		
		if(GlobalVariables.appSteam){
			GameObject steamworkManager = Instantiate(Resources.Load("Prefabs/Utilities/SteamworkManager", typeof(GameObject))) as GameObject;
			steamworkManager.name = "SteamworkManager";
		}
		if(GlobalVariables.appFree){
			PlayerPrefs.SetInt( "FullVersionGived", 1 );
		     PlayerPrefs.Save();
		}
		
		//
		// Player Pref de changement de version
		//
		string actualVesrion = PlayerPrefs.GetString("AppVersion", "0.0.0");
		string newVersion = GlobalVariables.appVersion;
		if(actualVesrion != newVersion){
			int upgradeStep;
			// Maps the stored version to the first migration step it still needs. For example,
			// "1.0.6" gives 1. A version not listed gives -1, which skips every migration.
			switch(actualVesrion){
			case "0.0.0":
			case "1.0.3":
			case "1.0.4":
				upgradeStep=0;
				break;
			case "1.0.5":
			case "1.0.6":
			case "1.0.7":
			case "1.0.8":
				upgradeStep=1;
				break;
			case "1.1.0":
			case "1.2.0":
				upgradeStep=2;
				break;
			case "1.2.1":
			case"1.3.0":
				upgradeStep=3;
				break;
			default:
				upgradeStep=-1;
				break;
			}
			
			// The migrations add up: a lower step also runs every later block. "0.0.0" gives step
			// 0, so it calls unlockLevel twice, sets music and sound to 100 and runs the level fix
			// below. "1.1.0" gives step 2, so it runs only the level fix.
			if(upgradeStep>=0){
				if(upgradeStep<=0)
					LevelsManager.DefaultLevelsManager().unlockLevel();
				
				if(upgradeStep<=1){
					MusicManager.DefaultMusicManager().setActivateMusic(100);
					MusicManager.DefaultMusicManager().setActivateSound(100);
					LevelsManager.DefaultLevelsManager().unlockLevel();
				}
				
				if(upgradeStep<=2){
					// Raises the saved move count of each finished level up to its world finish
					// count whenever the saved count is lower.
					Level[] level = LevelsManager.DefaultLevelsManager().getLevels();
					for(int i = 0; i < level.Length; i++)
						if(level[i].getIsFinish() && level[i].getIsFinishNbrMove() < level[i].getIsWorldFinishNbrMove())
							level[i].setIsFinishNbrMove(level[i].getIsWorldFinishNbrMove());
				}
				
				// The new version is saved only inside this branch. A version not listed is
				// therefore matched again on every launch, because it never equals newVersion.
				PlayerPrefs.SetString("AppVersion", newVersion);
				PlayerPrefs.Save();
			}
		}
		
		//
		// Options build spécifique
		//
		if(GlobalVariables.appPirate){
			LevelsManager.DefaultLevelsManager().setLockGroup(4); // Version Pirate
			LevelsManager.DefaultLevelsManager().setLockGroup(5);
			LevelsManager.DefaultLevelsManager().setLockGroup(6);
			LevelsManager.DefaultLevelsManager().setLockGroup(7);
			LevelsManager.DefaultLevelsManager().setLockGroup(8);
			LevelsManager.DefaultLevelsManager().setLockGroup(9);
			LevelsManager.DefaultLevelsManager().setLockGroup(10);
		}
		
		//
		// Ajouter tout les niveaux d'un coup
		//
		if(GlobalVariables.appSalon){
			LevelsManager.DefaultLevelsManager().setUnlockGroup(1);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(2);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(3);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(4);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(5);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(6);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(7);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(8);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(9);
			LevelsManager.DefaultLevelsManager().setUnlockGroup(10);
		}
		
		//
		// Initialisation des GUI Sprites
		//
		// Logo
		logoSprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		// The sprite sizes follow Screen.width. At a width of 1280, the logo rect is (-320, -160,
		// 320, 320) and the text rect is (0, -160, 480, 320), both placed at (0.425, 0.5).
		logoSprite.init(new Vector3(0.425f, 0.5f, 0), "Textures/Interface/fentavio_games_logo", new Rect(-Screen.width/4, -Screen.width/8, Screen.width/4, Screen.width/4)).hide();
		// Texte
		textSprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		textSprite.init(new Vector3(0.425f, 0.5f, 0), "Textures/Interface/fentavio_games_text", new Rect(0, -Screen.width/8, Screen.width*1.5f/4, Screen.width/4)).hide();
	}
	
	public void Update (){
		switch(stateSplash){
		//
		// Phase d'apparition
		//
		case splashScreenState.show:
			// The product is nonzero only when both anim calls return nonzero. Each phase
			// therefore lasts until the slower of the two sprites finishes.
			if(logoSprite.anim("splash_show", typeAnimGui.slideInvertHorizontalShow, 1) * textSprite.anim("splash_show", typeAnimGui.slideHorizontalShow, 1)!=0)
				stateSplash=splashScreenState.wait;
			break;
		//
		// Phase d'attente
		//
		case splashScreenState.wait:
			if(logoSprite.anim("splash_wait", typeAnimGui.wait, 1) * textSprite.anim("splash_wait", typeAnimGui.wait, 1)!=0)
				stateSplash=splashScreenState.hide;
			break;
		//
		// Phase de disparition
		//
		case splashScreenState.hide:
			if(logoSprite.anim("splash_hide", typeAnimGui.fadeHide, 1) * textSprite.anim("splash_hide", typeAnimGui.fadeHide, 1)!=0)
				stateSplash=splashScreenState.finish;
			break;
		//
		// Fin
		//
		case splashScreenState.finish:
			Application.LoadLevel("Menus");
			break;
		}
	}
}
