/*
 * Teaches the player camera gestures by animating finger sprites: first a pinch to zoom, then a
 * horizontal and a vertical two-finger swipe to rotate. Update plays the animation for the current
 * tutorial state every frame. NotificationTouchState moves a demo state to its transition state
 * when the matching gesture is reported. Update then lets that transition animation finish before
 * entering the next demo state. The noMove flag is shared by both methods, so one continuous
 * gesture advances at most one step; it is reset when either touch ends or is cancelled. Finish
 * removes the sprites and hands control back to the panel system.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TutoCamMovePanel : MonoBehaviour
{
    private Game game;
    private tutoCamMovePanelState statePanel;
    private GuiSprite oneFinger1Sprite;
    private GuiSprite oneFinger2Sprite;
    private GuiSprite twoFingersSprite;
    private bool noMove = true;

    public virtual void Start()
    {
        // Start needs a Game component on the same GameObject; every later call to getPanels goes
        // through this reference.
        this.game = this.gameObject.GetComponent("Game") as Game;
        this.game.getPanels().setLockTouchToPanel(false);
        this.statePanel = tutoCamMovePanelState.wait;
        this.oneFinger1Sprite = this.gameObject.AddComponent("GuiSprite") as GuiSprite;
        // Screen.height is an int, so the divisions truncate before the Rect is built. With a
        // height of 1080 the Rect is (-180, -270, 360, 360), which sizes each sprite to a third of
        // the screen height.
        this.oneFinger1Sprite.init(new Vector3(0.65f, 0.75f, 0), "Textures/Tuto/Touch/oneFinger",
            new Rect((-Screen.height / 6), (-Screen.height / 4), (Screen.height / 3), (Screen.height / 3))).hide();
        this.oneFinger2Sprite = this.gameObject.AddComponent("GuiSprite") as GuiSprite;
        this.oneFinger2Sprite.init(new Vector3(0.35f, 0.25f, 0), "Textures/Tuto/Touch/oneFinger",
            new Rect((-Screen.height / 6), (-Screen.height / 4), (Screen.height / 3), (Screen.height / 3))).hide();
        this.twoFingersSprite = this.gameObject.AddComponent("GuiSprite") as GuiSprite;
        this.twoFingersSprite.init(new Vector3(0.25f, 0.5f, 0), "Textures/Tuto/Touch/twoFingers",
            new Rect((-Screen.height / 6), (-Screen.height / 4), (Screen.height / 3), (Screen.height / 3))).hide();
    }

    public virtual void Update()
    {
        switch (this.statePanel)
        {
            case tutoCamMovePanelState.wait:
                // The tutorial leaves the initial wait state only once anim returns a nonzero
                // result.
                if (this.oneFinger1Sprite.anim("wait", typeAnimGui.wait, 0.5f) != 0)
                {
                    this.statePanel = tutoCamMovePanelState.zoomCam;
                }
                break;
            case tutoCamMovePanelState.zoomCam:
                // The two single-finger sprites move toward each other, from (0.65, 0.75) and
                // (0.35, 0.25) toward the middle, to show a pinch. Each time a sprite's animation
                // completes, it pauses and jumps back to its start, so the demo loops until a
                // pinch is reported.
                if (this.oneFinger1Sprite.translate(new Vector3(0.55f, 0.6f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 1.5f) != 0)
                {
                    this.oneFinger1Sprite.anim("wait_finger", typeAnimGui.wait, 0.8f);
                    this.oneFinger1Sprite.setPosition(new Vector3(0.65f, 0.75f, 0));
                }

                if (this.oneFinger2Sprite.translate(new Vector3(0.45f, 0.4f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 1.5f) != 0)
                {
                    this.oneFinger2Sprite.anim("wait_finger", typeAnimGui.wait, 0.8f);
                    this.oneFinger2Sprite.setPosition(new Vector3(0.35f, 0.25f, 0));
                }

                break;
            case tutoCamMovePanelState.switchTuto:
                // The product of the two results is nonzero only when both are nonzero, so rotCam
                // starts only after both fingers finish their last pinch pass.
                if (this.oneFinger1Sprite.translate(new Vector3(0.55f, 0.6f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 1.5f) *
                    this.oneFinger2Sprite.translate(new Vector3(0.45f, 0.4f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 1.5f) != 0)
                {
                    this.statePanel = tutoCamMovePanelState.rotCam;
                }

                break;
            case tutoCamMovePanelState.rotCam:
                // The two-finger sprite sweeps horizontally from x 0.25 to 0.75 and then resets,
                // looping the first swipe demo.
                if (this.twoFingersSprite.translate(new Vector3(0.75f, 0.5f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 2) != 0)
                {
                    this.twoFingersSprite.anim("wait_finger", typeAnimGui.wait, 0.8f);
                    this.twoFingersSprite.setPosition(new Vector3(0.25f, 0.5f, 0));
                }

                break;
            case tutoCamMovePanelState.switchTuto2:
                if (this.twoFingersSprite.translate(new Vector3(0.75f, 0.5f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 1.5f) != 0)
                {
                    this.statePanel = tutoCamMovePanelState.rotCam2;
                    // The sprite is moved to top centre so that rotCam2 can demonstrate a vertical
                    // swipe from y 0.75 down to 0.4.
                    this.twoFingersSprite.setPosition(new Vector3(0.5f, 0.75f, 0));
                }

                break;
            case tutoCamMovePanelState.rotCam2:
                if (this.twoFingersSprite.translate(new Vector3(0.5f, 0.4f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 2) != 0)
                {
                    this.twoFingersSprite.anim("wait_finger", typeAnimGui.wait, 0.8f);
                    this.twoFingersSprite.setPosition(new Vector3(0.5f, 0.75f, 0));
                }

                break;
            case tutoCamMovePanelState.finish:
                // The final swipe animation plays to completion before Finish tears the panel
                // down.
                if (this.twoFingersSprite.translate(new Vector3(0.5f, 0.4f, 0)).anim("anim_finger",
                        typeAnimGui.moveFadeBoth, 2) != 0)
                {
                    this.Finish();
                }

                break;
        }
    }

    public virtual void NotificationTouchState(Notification notification)
    {
        if (!RuntimeServices.EqualityOperator(notification.data, null))
        {
            // The data is read as an ArrayList holding the gesture state at index 0 and a Touch
            // array at index 1; that array is indexed at 0 and 1 below.
            var args = (ArrayList) notification.data;
            var state = (touchState) args[0];
            var touchs = (Touch[]) args[1];
            // noMove must be true for a step to advance, so a pinch still in progress cannot also
            // trigger the swipe checks after the state changes.
            if (state == touchState.PinchTwoFinger && this.statePanel == tutoCamMovePanelState.zoomCam &&
                this.noMove == true)
            {
                this.statePanel = tutoCamMovePanelState.switchTuto;
                this.noMove = false;
            }

            if (state == touchState.SwipeTwoFinger && this.statePanel == tutoCamMovePanelState.rotCam &&
                this.noMove == true)
            {
                this.statePanel = tutoCamMovePanelState.switchTuto2;
                this.noMove = false;
            }

            if (state == touchState.SwipeTwoFinger && this.statePanel == tutoCamMovePanelState.rotCam2 &&
                this.noMove == true)
            {
                this.statePanel = tutoCamMovePanelState.finish;
                this.noMove = false;
            }

            // When either tracked touch ends or is cancelled, the current gesture is over, and a
            // new gesture may advance the tutorial again.
            if (touchs[0].phase == TouchPhase.Ended || touchs[0].phase == TouchPhase.Canceled ||
                touchs[1].phase == TouchPhase.Ended || touchs[1].phase == TouchPhase.Canceled)
            {
                this.noMove = true;
            }
        }
    }

    public virtual void Finish()
    {
        // Each sprite's destroy result is passed to Destroy, before the panel change at the end.
        Destroy(this.oneFinger1Sprite.destroy());
        Destroy(this.oneFinger2Sprite.destroy());
        Destroy(this.twoFingersSprite.destroy());
        this.game.getPanels().changePanel();
    }

    public virtual void Main()
    {
    }
}
