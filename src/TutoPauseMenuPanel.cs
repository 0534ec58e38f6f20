/*
 * Shows a tutorial that animates a finger icon and three rings to demonstrate a double tap, and
 * repeats it until the player double-taps. Start builds the sprites and resets the state. Update
 * advances a state machine one animation step per frame. NotificationTouchState sets the shared
 * statePanel to finish on a double tap, and Update then calls Finish to remove the sprites and
 * change panels.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutoPauseMenuPanel : TutoPanel
{
	private Game game;
	private tutoPauseMenuPanelState statePanel;
	/// <summary>
	/// Counts press-and-release cycles in the current demo; it is reset to zero after the second
	/// one.
	/// </summary>
	private int countTouch;
	/// <summary>
	/// Holds the Time.time of the last tap that has not yet been paired with a second tap.
	/// </summary>
	protected float firstTapTime;
	private GuiSprite fingerSprite;
	private GuiSprite touchCircle1Sprite;
	private GuiSprite touchCircle2Sprite;
	private GuiSprite touchCircle3Sprite;

	public override void Start () {
		game = transform.gameObject.GetComponent("Game") as Game;
		game.getPanels().setLockTouchToPanel(false);
		statePanel = tutoPauseMenuPanelState.wait;
		firstTapTime = 0;
		countTouch = 0;
		
		fingerSprite = transform.gameObject.AddComponent("GuiSprite") as GuiSprite;
		fingerSprite.init(new Vector3(0.75f,0.8f,10),"Textures/Tuto/Touch/oneFinger",new Rect(-Screen.height/30,-Screen.height/4,Screen.height/3,Screen.height/3)).hide();

		touchCircle1Sprite = transform.gameObject.AddComponent("GuiSprite") as GuiSprite;
		// The rings start with an empty rect, so they draw nothing until showCircle scales them
		// out.
		touchCircle1Sprite.init(new Vector3(0.75f,0.8f,0),"Textures/Tuto/Touch/touchCircle_1",new Rect(0,0,0,0)).show();
		touchCircle2Sprite = transform.gameObject.AddComponent("GuiSprite") as GuiSprite;
		touchCircle2Sprite.init(new Vector3(0.75f,0.8f,0),"Textures/Tuto/Touch/touchCircle_2",new Rect(0,0,0,0)).show();
		touchCircle3Sprite = transform.gameObject.AddComponent("GuiSprite") as GuiSprite;
		touchCircle3Sprite.init(new Vector3(0.75f,0.8f,0),"Textures/Tuto/Touch/touchCircle_3",new Rect(0,0,0,0)).show();
	}

	public override void NotificationTouchState (Notification notification) 
	{
		if(notification.data!=null)
		{
			ArrayList data = notification.data as ArrayList;
			touchState state = (touchState) data[0];
			if(state == touchState.TapOneFinger)
			{
				// Taps at 3.0s and 3.4s are 0.4s apart, so the second one ends the tutorial. A tap
				// at 3.7s after one at 3.0s becomes the new first tap instead.
				if(Time.time-firstTapTime <= 0.5f)
				{
					firstTapTime = 0;
					statePanel = tutoPauseMenuPanelState.finish;
				}
				else
				{
					firstTapTime = Time.time;
				}
			}
		}
	}

	public override void Update () {
		switch(statePanel)
		{
			case tutoPauseMenuPanelState.wait:
				if(fingerSprite.anim("wait",typeAnimGui.wait,0.5f)!=0)
				{
					statePanel = tutoPauseMenuPanelState.showFinger;
				}
				break;

			case tutoPauseMenuPanelState.showFinger:
				if(fingerSprite.anim("show_finger",typeAnimGui.fadeShow,0.5f)!=0)
				{
					statePanel = tutoPauseMenuPanelState.showCircle;
				}
				break;

			case tutoPauseMenuPanelState.showCircle:
				// The anim results are multiplied, so this step finishes only when every sprite's
				// anim returns nonzero. The finger and the rings use staggered durations from
				// 0.05s to 0.2s.
				if(
					fingerSprite.translate(new Vector3(0.74f,0.79f,10)).anim("touch_finger",typeAnimGui.transform,0.05f)*
					touchCircle1Sprite.scale(new Rect(-Screen.height/6,-Screen.height/6,Screen.height/3,Screen.height/3), 1).anim("touch_finger",typeAnimGui.transform,0.1f)*
					touchCircle2Sprite.scale(new Rect(-Screen.height/6,-Screen.height/6,Screen.height/3,Screen.height/3), 1).anim("touch_finger",typeAnimGui.transform,0.15f)*
					touchCircle3Sprite.scale(new Rect(-Screen.height/6,-Screen.height/6,Screen.height/3,Screen.height/3), 1).anim("touch_finger",typeAnimGui.transform,0.2f)
					!=0)
				{
					countTouch++;
					statePanel = tutoPauseMenuPanelState.hideCircle;
				}				
				break;

			case tutoPauseMenuPanelState.hideCircle:
				if(
					fingerSprite.translate(new Vector3(0.75f,0.8f,10)).anim("unTouch_finger",typeAnimGui.transform,0.05f)*
					touchCircle1Sprite.scale(new Rect(0,0,0,0), 1).anim("unTouch_finger",typeAnimGui.transform,0.1f)*
					touchCircle2Sprite.scale(new Rect(0,0,0,0), 1).anim("unTouch_finger",typeAnimGui.transform,0.15f)*
					touchCircle3Sprite.scale(new Rect(0,0,0,0), 1).anim("unTouch_finger",typeAnimGui.transform,0.2f)
					!=0)
				{
					statePanel = tutoPauseMenuPanelState.waitCircle;
				}
				break;

			case tutoPauseMenuPanelState.waitCircle:
				if(fingerSprite.anim("wait",typeAnimGui.wait,0.025f)!=0)
				{
					// Two cycles make one double tap. The finger then fades out and the demo
					// starts over from showFinger.
					if(countTouch>=2)
					{
						statePanel = tutoPauseMenuPanelState.hideFinger;
						countTouch=0;
					}
					else
					{
						statePanel = tutoPauseMenuPanelState.showCircle;
					}
				}
				break;


			case tutoPauseMenuPanelState.hideFinger:
				// Because && short-circuits, the 1.5s wait starts only after the fade has reported
				// that it is done.
				if(fingerSprite.anim("hide_finger",typeAnimGui.fadeHide,0.5f)!=0 && fingerSprite.anim("wait",typeAnimGui.wait,1.5f)!=0)
				{
					statePanel =  tutoPauseMenuPanelState.showFinger;
				}
				break;

			case tutoPauseMenuPanelState.finish:
				Finish();
				break;

		}
	}


	public override void Finish () {
		
		// Each sprite's destroy() result is passed to Unity's Destroy.
		Destroy(fingerSprite.destroy());
		Destroy(touchCircle1Sprite.destroy());
		Destroy(touchCircle2Sprite.destroy());
		Destroy(touchCircle3Sprite.destroy());
		// Passes control to the panel manager once the sprites are gone.
		game.getPanels().changePanel();
	}

	public override void Main () {}

}
