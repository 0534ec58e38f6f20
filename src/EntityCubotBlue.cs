/*
 * Runs the blue cubot's per-frame state machine on top of `EntityCubot`. Wait checks its own cell
 * and starts an elevator descent or a fall when there is no ground. WaitFall steps down one cell
 * at a time. yUp lifts it and any colliding cubot above. Other moves retry a horizontal step until
 * it succeeds, stops, swaps or turns into a fall.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EntityCubotBlue : EntityCubot
{
    public EntityCubotBlue(GameObject _gameObject) : base(_gameObject, colorType.Blue)
    {
        mImportance = 5;
    }

	public override void update()
	{
		base.update();
		
		if (mMove == moveType.Wait)
		{
			mMoveTry = 0;
			stopMoving();
			mTryMoving = false;
			mFall = -1;

			// A zero vector checks support under the current cell.
			Hashtable results = canMoveAt(Vector3.zero, true);

			if (!RuntimeServices.ToBool(results["groundAt"]))
			{
				if (RuntimeServices.ToBool(results["elevatorDownAt"]))
				{					
					if (!mAnimating) {
						mMove = moveType.yDownElevator;
						mMoving = true;
						mTryMoving = true;
					}
				}
				else
				{
					mMove = moveType.WaitFall;
					// The fall counter starts at 10. Each WaitFall step lowers it, and reaching 0
					// without ground destroys the cubot.
					mFall = 10;
				}
			}
		}
		else if (mMove == moveType.WaitFall)
		{
			// Each fall step waits for the previous animation to finish.
			if (!mAnimating) {
				mMove = moveType.yDown;
				mMoving = true;
				mTryMoving = true;
				mFall--;
			}
		}
		else if (mMove == moveType.yUp)
		{
            mGameObject.transform.position = mGameObject.transform.position + new Vector3(0,1,0);
			mGameObject.animation.Play("moveUpBlock");
            mAnimating = true;
			mIsPlaced = false;

			mMove = moveType.Wait;
			stopMoving();
			mTryMoving = false;
			mMoveTry = 0;
			mFall = -1;

			ArrayList entities = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
			foreach (EntityInteractive entity in entities)
			{
                // Pushes every colliding cubot in the new cell upward too, so stacked cubots rise
                // together.
                if (getId() != entity.getId() && entity.getCollide() && entity.getType() == entityType.Cubot) {
					(entity as EntityCubot).move(moveType.yUp);
				}
			}
		}
		else if (mMove != moveType.Wait && mMove != moveType.WaitFall && mMove != moveType.yUp)
		{
			// Tries are counted from 0 to 16, giving at most 17 frames of attempts before the move
			// is abandoned below.
			if (mMoveTry <= 16) {
				mMoveTry++;
				Vector3 moveVector = default(Vector3);
				string nameAnimation = null;
				
				switch (mMove) {
					case moveType.xUp:
						Vector3 anglesXUp = mGameObject.transform.eulerAngles;
						anglesXUp.y = 180;
						mGameObject.transform.eulerAngles = anglesXUp;
						moveVector = new Vector3(1, 0, 0);
						nameAnimation = "moveOne";
						break;
					
					case moveType.xDown:
						Vector3 anglesXDown = mGameObject.transform.eulerAngles;
						anglesXDown.y = 0;
						mGameObject.transform.eulerAngles = anglesXDown;
						moveVector = new Vector3(-1, 0, 0);
						nameAnimation = "moveOne";
						break;
					
					case moveType.yDown:
						moveVector = new Vector3(0, -1, 0);
						nameAnimation = "moveFallBack";
						break;
					
					case moveType.yDownElevator:
						moveVector = new Vector3(0, -1, 0);
						nameAnimation = "moveDownBlock";
						break;
					
					case moveType.zUp:
						Vector3 anglesZUp = mGameObject.transform.eulerAngles;
						anglesZUp.y = 90;
						mGameObject.transform.eulerAngles = anglesZUp;
						moveVector = new Vector3(0, 0, 1);
						nameAnimation = "moveOne";
						break;
					
					case moveType.zDown:
						Vector3 anglesZDown = mGameObject.transform.eulerAngles;
						anglesZDown.y = -90;
						mGameObject.transform.eulerAngles = anglesZDown;
						moveVector = new Vector3(0, 0, -1);
						nameAnimation = "moveOne";
						break;
				}
				
				Hashtable results = canMoveAt(moveVector, true);
		
				// A step is taken only onto ground, free of obstacles and movement, and when this
				// cubot has the lowest importance among movers. A vertical fall skips the
				// importance test.
				if (RuntimeServices.ToBool(results["groundAt"]) && !RuntimeServices.ToBool(results["collideAt"]) && !RuntimeServices.ToBool(results["movingAt"]) && (RuntimeServices.EqualityOperator(results["importance"], results["minImportance"]) || mMove == moveType.yUp || mMove == moveType.yDown))
				{
					mGame.setIncreaseNbrMove();
					mGameObject.transform.position = mGameObject.transform.position + moveVector;
					if (nameAnimation != string.Empty) {
						mGameObject.animation.Play(nameAnimation);
					}
					mAnimating = true;
					mIsPlaced = RuntimeServices.ToBool(results["isPlacedAt"]) ? true : false;

					mMove = moveType.Wait;
                    stopMoving();
                    mTryMoving = false;
                    mMoveTry = 0;
					mFall = -1;
				}
				else if ((RuntimeServices.ToBool(results["collideAt"]) && !RuntimeServices.ToBool(results["movingAt"])) || (mMoveTry >= 10 && RuntimeServices.EqualityOperator(results["importance"], results["minImportance"])))
				{
					// stop
					mMove = moveType.Wait;
                    stopMoving();
                    mTryMoving = false;
                    mMoveTry = 0;
					mFall = -1;
				}
				else if (RuntimeServices.ToBool(results["collideAt"]) && !RuntimeServices.EqualityOperator(mCollideWith, null) && RuntimeServices.EqualityOperator(mCollideWith.getCollideWith(), this))
				{
					// echange
					mMove = moveType.Wait;
                    stopMoving();
                    mTryMoving = false;
                    mMoveTry = 0;
					mFall = -1;
				}
				else if (!RuntimeServices.ToBool(results["groundAt"]) && !RuntimeServices.ToBool(results["collideAt"]) && !RuntimeServices.ToBool(results["movingAt"]) && (mFall < 0) && RuntimeServices.EqualityOperator(results["importance"], results["minImportance"]))
				{
					// floutte
					mGame.setIncreaseNbrMove();
					mGameObject.transform.position = mGameObject.transform.position + moveVector;
					mGameObject.animation.Play("moveFallOne");
					mAnimating = true;
					mIsPlaced = false;
					mMove = moveType.WaitFall;
                    stopMoving();
                    mTryMoving = true;
                    mMoveTry = 0;
                    mFall = 10;
				}
				else if (mFall >= 0)
				{
					// chute encours
					mGameObject.transform.position = mGameObject.transform.position + moveVector;
					mGameObject.animation.Play("moveFall");
					mAnimating = true;
					mIsPlaced = false;
					mMove = moveType.WaitFall;
                    stopMoving();
                    mTryMoving = true;
                    mMoveTry = 0;
					if (mFall == 0)
					{
						mMove = moveType.Wait;
						stopMoving();
						mTryMoving = false;
						destroy();
					}
				}
			} else {
				mMove = moveType.Wait;
				stopMoving();
				mTryMoving = false;
				mMoveTry = 0;
				mFall = -1;
			}
		}
	}
}
