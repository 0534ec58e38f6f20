/*
 * Tutorial panel that shows a two-finger tap animation until the player double-taps with two
 * fingers. Update drives a state machine in statePanel: it stays idle until the game reports a
 * move, then fades in the finger, plays two tap pulses with expanding circles, fades the finger
 * out, pauses, and starts over. NotificationTouchState runs alongside it and switches the state to
 * finish, after which Finish destroys the sprites and asks the panel manager to change panel.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class TutoUndoPanel : MonoBehaviour
{
	Game game;
	tutoUndoPanelPanelState statePanel;
	/// <summary>
	/// Number of tap pulses played since the finger last appeared; two pulses end a cycle.
	/// </summary>
	int countTouch;
	/// <summary>
	/// Time.time of the last two-finger tap that did not complete a double tap.
	/// </summary>
	protected float firstTapTime=0;
	GuiSprite twoFingersSprite;
	GuiSprite touchCircle1Sprite;
	GuiSprite touchCircle2Sprite;
	GuiSprite touchCircle3Sprite;
	
    public virtual void Start () 
	{
		game = gameObject.GetComponent("Game") as Game;
		game.getPanels().setLockTouchToPanel(false);
		statePanel=tutoUndoPanelPanelState.wait;
		firstTapTime=0;
		countTouch=0;
		
		twoFingersSprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		twoFingersSprite.init(new Vector3(0.75f,0.8f,10), "Textures/Tuto/Touch/twoFingers", 
			new Rect(-Screen.height/30, -Screen.height/4, Screen.height/3, Screen.height/3)).hide();
		
		touchCircle1Sprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		// The circles start with an empty rect, so they are shown but take no space until
		// showCircle scales them up.
		touchCircle1Sprite.init(new Vector3(0.75f,0.8f,0), "Textures/Tuto/Touch/touchCircle_1",
			new Rect(0, 0, 0, 0)).show();

		touchCircle2Sprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		touchCircle2Sprite.init(new Vector3(0.75f,0.8f,0), "Textures/Tuto/Touch/touchCircle_2",
			new Rect(0, 0, 0, 0)).show();	
		
		touchCircle3Sprite=gameObject.AddComponent("GuiSprite") as GuiSprite;
		touchCircle3Sprite.init(new Vector3(0.75f,0.8f,0), "Textures/Tuto/Touch/touchCircle_3",
			new Rect(0, 0, 0, 0)).show();	
			
	}
	
	public virtual void NotificationTouchState(Notification notification){
		if(notification.data!=null)
		{
			// Expects an ArrayList whose first element is a touchState.
			ArrayList data = (ArrayList)notification.data;

			touchState state = (touchState)data[0];
			if(state==touchState.TapTwoFinger)
			{
				// Taps at 3.0 and 3.3 give a gap of 0.3, which is not over 0.5, so the tutorial
				// ends. A gap over 0.5 only records the new time.
				if(!(Time.time - firstTapTime > 0.5f))//valeur temps mini pour detecter un double tap
				{
					firstTapTime=0;
					statePanel=tutoUndoPanelPanelState.finish;
				}
				else
				{
					firstTapTime=Time.time;
				}
			}//TapTwoFinger
		}
	}//tap
	

	public virtual void Update () {
		
		// The tutorial stays in wait until the game reports at least one move.
		if(statePanel==tutoUndoPanelPanelState.wait && game.getNbrMove()!=0)
		{
			statePanel=tutoUndoPanelPanelState.showFinger;
		}
		
		switch(statePanel)
    	{
    	    case tutoUndoPanelPanelState.wait :
				break;
    	    case tutoUndoPanelPanelState.showFinger :
				if(twoFingersSprite.anim("show_finger",typeAnimGui.fadeShow, 0.5f)!=0)
				{
					statePanel=tutoUndoPanelPanelState.showCircle;
				}
				break;				
    	    case tutoUndoPanelPanelState.showCircle :
				// The code treats a nonzero anim result as that step being done. Because the
				// results are multiplied rather than joined with &&, all four calls run every
				// frame, and a zero from any of them keeps the state.
				if(twoFingersSprite.translate(new Vector3(0.74f,0.79f,10)).anim("touch_finger",typeAnimGui.transform , 0.05f)*
				touchCircle1Sprite.scale(new Rect(-Screen.height/6, -Screen.height/6, Screen.height/3, Screen.height/3),1).anim("touch_finger",typeAnimGui.transform ,0.1f)*
				touchCircle2Sprite.scale(new Rect(-Screen.height/6, -Screen.height/6, Screen.height/3, Screen.height/3),1).anim("touch_finger",typeAnimGui.transform , 0.15f)*
				touchCircle3Sprite.scale(new Rect(-Screen.height/6, -Screen.height/6, Screen.height/3, Screen.height/3),1).anim("touch_finger",typeAnimGui.transform , 0.2f)
					!=0)
				{
					countTouch++;
					statePanel=tutoUndoPanelPanelState.hideCircle;			
				}				
				break;
    	    case tutoUndoPanelPanelState.hideCircle :
				if(twoFingersSprite.translate(new Vector3(0.75f,0.8f,10)).anim("unTouch_finger",typeAnimGui.transform, 0.05f)*
					touchCircle1Sprite.scale(new Rect(0, 0, 0, 0),1).anim("unTouch_finger",typeAnimGui.transform , 0.1f)*
					touchCircle2Sprite.scale(new Rect(0, 0, 0, 0),1).anim("unTouch_finger",typeAnimGui.transform , 0.15f)*
					touchCircle3Sprite.scale(new Rect(0, 0, 0, 0),1).anim("unTouch_finger",typeAnimGui.transform , 0.2f)
						!=0)
				{
					statePanel=tutoUndoPanelPanelState.waitCircle;
				}
				break;
    	    case tutoUndoPanelPanelState.waitCircle :
				if(twoFingersSprite.anim("wait",typeAnimGui.wait, 0.025f)!=0)
				{
					// After two pulses the finger fades out and the count resets. Otherwise
					// another pulse plays.
					if(countTouch>=2)
					{
						statePanel=tutoUndoPanelPanelState.hideFinger;
						countTouch=0;
					}
					else
					{
						statePanel=tutoUndoPanelPanelState.showCircle;
					}
				}
				break;
    	    case tutoUndoPanelPanelState.hideFinger :
				if(twoFingersSprite.anim("hide_finger",typeAnimGui.fadeHide, 0.5f)!=0)
				{
					// Once the fade-out is done, a 1.5 second pause runs before the loop returns
					// to showFinger.
					if(twoFingersSprite.anim("wait",typeAnimGui.wait, 1.5f)!=0)
					{
						statePanel=tutoUndoPanelPanelState.showFinger;
					}
				}
				break;
			case tutoUndoPanelPanelState.finish :
				Finish();
    		   	break;
    	}
	}//update
	
	public virtual void Finish()
	{
		Destroy(twoFingersSprite.destroy());
		Destroy(touchCircle1Sprite.destroy());
		Destroy(touchCircle2Sprite.destroy());
		Destroy(touchCircle3Sprite.destroy());

		game.getPanels().changePanel();	
	} 
}
