/*
 * Shows an animated finger demonstrating a swipe and repeats the demo until a one-finger swipe
 * notification arrives, then plays one last pass and switches panels. Update runs a three-step
 * state machine, and NotificationTouchState advances it only from the repeating step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutoBasicMovePanel : MonoBehaviour
{
	private Game game;
	private tutoBasicMovePanelState statePanel;
	private GuiSprite fingerSprite;

	public virtual void Start()
	{
		game = gameObject.GetComponent("Game") as Game;
		game.getPanels().setLockTouchToPanel(false);
		statePanel = tutoBasicMovePanelState.wait;
                fingerSprite = gameObject.AddComponent("GuiSprite") as GuiSprite;
		fingerSprite.init(new Vector3(0.3f,0.4f,10), "Textures/Tuto/Touch/oneFinger", 
				  new UnityEngine.Rect(-Screen.height/6, -Screen.height/4, Screen.height/3, Screen.height/3 )).hide();
	}

	public virtual void Update () {
		switch(statePanel)
		{
			case tutoBasicMovePanelState.wait :
				// A nonzero result is treated as the half-second wait having ended, which starts
				// the looping demo.
				if(fingerSprite.anim("wait", typeAnimGui.wait, 0.5f) != 0)
					statePanel = tutoBasicMovePanelState.moveCubot;
				break;
			case tutoBasicMovePanelState.moveCubot :
				if(fingerSprite.translate(new Vector3(0.8f,0.6f,10)).anim("anim_finger", typeAnimGui.moveFadeBoth, 2) != 0)
				{
					// After each pass the finger goes back to its start point, so the swipe demo
					// repeats.
					fingerSprite.anim("wait_finger", typeAnimGui.wait, 0.8f);
					fingerSprite.setPosition(new Vector3(0.3f,0.4f,10));
				}
				break;
			case tutoBasicMovePanelState.finish :
				if(fingerSprite.translate(new Vector3(0.8f,0.6f,10)).anim("anim_finger", typeAnimGui.moveFadeBoth, 2) != 0)
					Finish();
				break;
		}
	}

	public virtual void NotificationTouchState(Notification notification)
	{
		if(notification.data!=null)
		{
			System.Collections.ArrayList tableau = notification.data as System.Collections.ArrayList;
			var action = (touchState)tableau[0];
			// Swipes during the initial wait or the final pass are ignored.
			if(action == touchState.SwipeOneFinger && statePanel == tutoBasicMovePanelState.moveCubot)
				statePanel = tutoBasicMovePanelState.finish;
		}
	}

	public virtual void Finish()
	{
	    Destroy(fingerSprite.destroy());
		game.getPanels().changePanel();
	}
}
