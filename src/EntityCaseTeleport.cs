/*
 * Drives one half of a linked pair of teleport cases. Each frame `update` looks for a matching
 * colliding entity standing on this case. When it finds one, this case becomes the sender and its
 * partner (`mDriverEntity`, taken from the `mDriver` object in `start`) becomes the receiver. Both
 * halves play "startTeleport" and then "endTeleport", and only the sender moves the entity to the
 * partner's position. `mWaitEnded` and `mBufferEntityActivate` stop an entity that has just
 * arrived from being sent straight back. `undoReset` rebuilds that state after an undo.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EntityCaseTeleport : EntityCase
{
	/// <summary>
	/// Partner case's game object; `start` resolves it to `mDriverEntity`, so `start` must run
	/// before `update` or `undoResetTwoSide`.
	/// </summary>
	protected GameObject mDriver;
	protected EntityCaseTeleport mDriverEntity;
	protected bool mActivate;
	protected Entity mEntitySend;
	protected bool mSender;
	protected bool mStartedTeleport;
	protected bool mEndedTeleport;
	/// <summary>
	/// True while the entity that just teleported, or was blocked, is still on the case; it
	/// suppresses a new activation until that entity leaves or is replaced.
	/// </summary>
	protected bool mWaitEnded;
	/// <summary>
	/// Candidate found by the previous scan; a different candidate clears `mWaitEnded`.
	/// </summary>
	protected Entity mBufferEntityActivate;

	public EntityCaseTeleport(UnityEngine.GameObject _gameObject, colorType _color, GameObject _driver) : base(_gameObject, _color, false, true, false)
	{
		mSubtype = entitySubtype.CaseTeleport;
		
		mDriver = _driver;
		mActivate = false;
		mEntitySend = null;
		mSender = false;
		mStartedTeleport = false;
		mEndedTeleport = false;
		mWaitEnded = false;
		mBufferEntityActivate = null;
	}

	public virtual GameObject getDriver()
	{
		return mDriver;
	}

	public virtual void setActive(bool _activate)
	{
		mActivate = _activate;
	}

	public virtual bool getActive()
	{
		return mActivate;
	}

	public virtual void setEntitySend(Entity _entitySend)
	{
		mEntitySend = _entitySend;
	}

	/// <summary>
	/// Resets both halves so neither keeps a teleport that was in progress before the undo.
	/// </summary>
	public virtual void undoResetTwoSide()
	{
		undoReset();
		mDriverEntity.undoReset();
	}

	public virtual void undoReset()
	{
		mActivate = false;
		mEntitySend = null;
		mSender = false;
		mStartedTeleport = false;
		mEndedTeleport = false;
		// Rescans so that an entity restored onto this case sets `mWaitEnded` and is not
		// teleported immediately.
		ArrayList entities = mGame.getStage().getInteractiveEntitiesAt(getPosition());
		Entity entitySend = null;
		foreach (EntityInteractive entity in entities)
		{
			// A candidate is any other colliding, non-animating entity whose color matches the
			// case, or any color when the case color is None.
			if (getId() != entity.getId() && !entity.getIsAnimating() && entity.getCollide() && ((mColor != colorType.None && mColor == entity.getColor()) || mColor == colorType.None))
			{
				entitySend = entity;
				break;
			}
		}

		if (RuntimeServices.EqualityOperator(entitySend, null))
		{
			mWaitEnded = false;
		}
		else
		{
			mWaitEnded = true;
		}
		mBufferEntityActivate = entitySend;
	}

	public override void start()
	{
		mDriverEntity = (EntityCaseTeleport)((EntityObject)mDriver.GetComponent("EntityObject")).getEntity();
	}

	public override void update()
	{
		// Nothing happens during undo playback or on the frame a move was just made.
		if (!mGame.getUndoMoving() && !mGame.getJustMoved())
		{
			ArrayList entities = mGame.getStage().getInteractiveEntitiesAt(getPosition());				
			Entity entitySend = null;

			foreach (EntityInteractive entity in entities)
			{
				if (getId() != entity.getId() && !entity.getIsAnimating() && entity.getCollide() && ((mColor != colorType.None && mColor == entity.getColor()) || mColor == colorType.None))
				{
					entitySend = entity;
					if (!RuntimeServices.EqualityOperator(mBufferEntityActivate, entitySend))
					{
						mWaitEnded = false;
					}
					break;
				}
			}

			// This case becomes the sender, and the partner is activated with the same entity so
			// its own `update` runs the receiver side.
			if (RuntimeServices.EqualityOperator(entitySend, null) == false && mActivate == false && !mWaitEnded) {
				mActivate = true;
				mEntitySend = entitySend;
				mSender = true;

				mDriverEntity.setActive(true);
				mDriverEntity.setEntitySend(entitySend);
			} else if (RuntimeServices.EqualityOperator(entitySend, null)) {
				mWaitEnded = false;
			}

			if (mActivate) {
				if (!mStartedTeleport) {
					bool isBlock = false;
					// Both sides test the same destination cell: the sender checks the partner's
					// position, and the receiver checks its own.
					ArrayList entities2 = mGame.getStage().getInteractiveEntitiesAt(!mSender ? getPosition() : mDriverEntity.getPosition());			

					foreach (EntityInteractive entity2 in entities2)
					{
						if (entity2.getCollide())
						{
							isBlock = true;
						}
					}
					
					// Blocked: reset with `mWaitEnded` set so the same entity does not retry until
					// it leaves and comes back.
					if (isBlock) {
						mActivate = false;
						mEntitySend = null;
						mSender = false;
						mStartedTeleport = false;
						mEndedTeleport = false;
						mWaitEnded = true;
					} else {
						mStartedTeleport = true;
						mGameObject.animation.Play("startTeleport");
						if (mSender) {
							MusicManager.DefaultMusicManager().playMusic(Resources.Load("Sounds/Sound_Teleport") as AudioClip);
						}
					}
				} else {
					if (!mEndedTeleport && !mGameObject.animation.IsPlaying("startTeleport")) {
						mEndedTeleport = true;
						mGameObject.animation.Play("endTeleport");
						if (mSender) {
							// Only the sender moves the entity, so it is relocated exactly once
							// per teleport.
							mEntitySend.setPosition(mDriverEntity.getPosition());
							mGame.setUpdateColor(true);
						}
					} else if (mStartedTeleport && mEndedTeleport) {
						if (!mGameObject.animation.IsPlaying("endTeleport")) {
							mActivate = false;
							mEntitySend = null;
							mSender = false;
							mStartedTeleport = false;
							mEndedTeleport = false;
							mWaitEnded = true;
						}
					}
				}
			}

			mBufferEntityActivate = entitySend;
		}
	}
}
