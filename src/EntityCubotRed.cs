/*
 * Moves a red cubot each frame, on top of the base EntityCubot update, and gives it importance 7.
 * Wait tests the cube's own cell and turns a missing floor into an elevator ride down or a fall.
 * WaitFall waits for the current animation, then issues one yDown step. yUp raises the cube a unit
 * and hands yUp to colliding cubots at that spot. Horizontal directions try a two-cell slide, fall
 * back to one cell, stop or start a fall, based on two canMoveAt probes, and each committed step
 * increments the game's move count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EntityCubotRed : EntityCubot
{
	// Constructor.
	public EntityCubotRed(GameObject _gameObject) : base(_gameObject, colorType.Red) { mImportance = 7; }
	
	// Update.
	public override void update()
	{
		// State handling below runs after the base update and works on whatever state it leaves.
		base.update();
		
		// Not moving.
		if(mMove == moveType.Wait)
		{
			// Wait resets the retry count and uses -1 in mFall to mean the cube is not falling.
			mMoveTry = 0;
			stopMoving();
			mTryMoving = false;
			mFall = -1;
			
			// Cannot move, check if it can go downwards.
			Hashtable results = canMoveAt(Vector3.zero, true);
			// This probe has a zero offset, so it describes the cell the cube already occupies. If
			// that cell has no ground, the elevator flag decides between riding down and falling.
			if((bool)results["groundAt"] == false)
			{
				if((bool)results["elevatorDownAt"] == true)
				{
					if(!mAnimating) // Not change direction (because of animation).
					{
						mMove = moveType.yDownElevator; // Elevator animation.
						mMoving = true;
						mTryMoving = true;
					}
				}
				else
				{
					mMove = moveType.WaitFall; // Move falling.
					// Starting from 10, each WaitFall pass subtracts one before a drop. The tenth
					// consecutive drop without landing sees mFall == 0 and destroys the cube.
					mFall = 10;
				}
			}
		}
		// Waiting falling.
		else if(mMove == moveType.WaitFall)
		{
			// Move falling.
			if(!mAnimating) // Not change direction (because of animation).
			{
				mMove = moveType.yDown;
				mMoving = true;
				mTryMoving = true;
				mFall -= 1;
			}
		}
		// Start moving elevator.
		else if(mMove == moveType.yUp)
		{
			// Rising is not probed: the cube moves up one unit immediately and returns to Wait in
			// the same frame.
			mGameObject.transform.position += new Vector3(0, 1, 0);
			mGameObject.animation.Play("moveUpBlock");
			mAnimating = true;
			mIsPlaced = false;
			
			mMove = moveType.Wait;
			stopMoving();
			mTryMoving = false;
			mMoveTry = 0;
			mFall = -1;
			// End moving elevator.
			
			// Move nearby cubots with Y up.
			ArrayList	entities = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
			foreach(EntityInteractive entity in entities)
			{
				if(this.getId() != entity.getId() && entity.getCollide() && entity.getType() == entityType.Cubot)
				{
					(entity as EntityCubot).move(moveType.yUp);
				}
			}
		}
		// Moving.
		else if(mMove != moveType.Wait && mMove != moveType.WaitFall && mMove != moveType.yUp)
		{
			// Test move for a maximum of times.
			if(mMoveTry <= 16)
			{
				mMoveTry++;
				
				// Move.
				
				// Move vectors and animations.
				Vector3 moveVector = Vector3.zero; // Check next.
				Vector3 moveVectorSecond = Vector3.zero; // Check last.
				string	nameAnimation = null; // Animation name next.
				string	nameAnimationSecond = null; // Animation name last.
				
				// Check enumeration.
				switch(mMove)
				{
					case moveType.xUp:
					{
						// Red mirrors purple's mapping: xUp goes along +x at yaw 180, xDown along
						// -x at yaw 0, zUp along +z at 90 and zDown along -z at -90.
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z);
						moveVector = new Vector3(1, 0, 0);
						moveVectorSecond = new Vector3(2, 0, 0);
						nameAnimation = "moveOne";
						nameAnimationSecond = "moveTwo";
						break;
					}
					case moveType.xDown:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z);
						moveVector = new Vector3(-1, 0, 0);
						moveVectorSecond = new Vector3(-2, 0, 0);
						nameAnimation = "moveOne";
						nameAnimationSecond = "moveTwo";
						break;
					}
					case moveType.yDown:
					{
						// Down moves use the same single-cell vector twice, so the double-move
						// branch only drops one cell.
						moveVector = new Vector3(0, -1, 0);
						moveVectorSecond = new Vector3(0, -1, 0);
						nameAnimation = "moveFallBack";
						nameAnimationSecond = "moveFallBack";
						break;
					}
					case moveType.yDownElevator:
					{
						moveVector = new Vector3(0, -1, 0);
						moveVectorSecond = new Vector3(0, -1, 0);
						nameAnimation = "moveDownBlock";
						nameAnimationSecond = "moveDownBlock";
						break;
					}
					case moveType.zUp:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z);
						moveVector = new Vector3(0, 0, 1);
						moveVectorSecond = new Vector3(0, 0, 2);
						nameAnimation = "moveOne";
						nameAnimationSecond = "moveTwo";
						break;
					}
					case moveType.zDown:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z);
						moveVector = new Vector3(0, 0, -1);
						moveVectorSecond = new Vector3(0, 0, -2);
						nameAnimation = "moveOne";
						nameAnimationSecond = "moveTwo";
						break;
					}
				}
				
				// The first probe is one cell ahead. Its keys decide whether a second probe, two
				// cells ahead, is made at all.
				Hashtable		results = canMoveAt(moveVector, true);
				
				// ["groundAt"]
				if((bool)results["groundAt"] == true && (bool)results["collideAt"] == false && (bool)results["movingAt"] == false)
				{
					// Move.
					// Double.
					Hashtable		resultsSecond = canMoveAt(moveVectorSecond, false);
					
					// ["groundAt"] && ["importance"] == ["minImportance"]
						if((bool)resultsSecond["groundAt"] == true && (bool)resultsSecond["collideAt"] == false && (bool)resultsSecond["movingAt"] == false && (object.Equals(resultsSecond["importance"], resultsSecond["minImportance"]) || (mMove == moveType.yUp || mMove == moveType.yDown)))
						{
							// Case action.
							if(moveVector != moveVectorSecond)
							{
								ArrayList	cases = mGame.getStage().getCaseEntitiesAt(getPosition() + moveVector);
								foreach(EntityInteractive _case in cases)
								{
									if(_case.getType() == entityType.Case && _case.getSubtype() == entitySubtype.CaseBlock)
									{
										if(_case.getColor() == colorType.None || mColor == _case.getColor()) 
										{
											(_case as EntityCaseBlock).activateBlock(0.25f);
										}
									}
								}
							}
							
							// Count.
							mGame.setIncreaseNbrMove();
							
							// The transform moves immediately and the animation covers the visual
							// travel. mIsPlaced is taken from the probe of the landing cell.
							mGameObject.transform.position += moveVectorSecond;
							if(nameAnimationSecond != string.Empty) mGameObject.animation.Play(nameAnimationSecond);
							mAnimating = true;
							mIsPlaced = (bool)resultsSecond["isPlacedAt"];
							
							mMove = moveType.Wait;
							stopMoving();
							mTryMoving = false;
							mMoveTry = 0;
							mFall = -1;
						}
						// ["movingAt"] == false && ["importance"] == ["minImportance"] || (mMoveTry >= 8 &&["importance"] == ["minImportance"])
						else if((bool)resultsSecond["movingAt"] == false && object.Equals(resultsSecond["importance"], resultsSecond["minImportance"]) || 
								(mMoveTry >= 8 && object.Equals(results["importance"], results["minImportance"])))
						{
							// Count.
							mGame.setIncreaseNbrMove();
							
							mGameObject.transform.position += moveVector;
							if(nameAnimation != string.Empty) mGameObject.animation.Play(nameAnimation);
							mAnimating = true;
							mIsPlaced = (bool)results["isPlacedAt"];
							
							mMove = moveType.Wait;
							stopMoving();
							mTryMoving = false;
							mMoveTry = 0;
							mFall = -1;
						}
				}
				// ["collideAt"] == true && ["movingAt"] == false || (mMoveTry >= 8 && ["importance"] == ["minImportance"])
				else if( ((bool)results["collideAt"] == true && (bool)results["movingAt"] == false) || 
						(mMoveTry >= 8 && object.Equals(results["importance"], results["minImportance"])) )
				{
					mMove = moveType.Wait;
					stopMoving();
					mTryMoving = false;
					mMoveTry = 0;
					mFall = -1;
				}
				// Special push.
				else if((bool)results["collideAt"] == true && mCollideWith != null && mCollideWith.getCollideWith() == this)
				{
					mMove = moveType.Wait;
					stopMoving();
					mTryMoving = false;
					mMoveTry = 0;
					mFall = -1;
				}
				// ["groundAt"] == false && ["collideAt"] == false && ["movingAt"] == false && mFall < 0 && ["importance"] == ["minImportance"]
				else if((bool)results["groundAt"] == false && (bool)results["collideAt"] == false && (bool)results["movingAt"] == false && mFall < 0 && object.Equals(results["importance"], results["minImportance"]))
				{
					// Count.
					mGame.setIncreaseNbrMove();
					
					mGameObject.transform.position += moveVector;
					mGameObject.animation.Play("moveFallOne");
					mAnimating = true;
					mIsPlaced = false;
					
					mMove = moveType.WaitFall;
					stopMoving();
					mTryMoving = true;
					mMoveTry = 0;
					mFall = 10;
				}
				else if(mFall >= 0)
				{
					mGameObject.transform.position += moveVector;
					mGameObject.animation.Play("moveFall");
					mAnimating = true;
					mIsPlaced = false;
					
					mMove = moveType.WaitFall;
					stopMoving();
					mTryMoving = true;
					mMoveTry = 0;
					
					if(mFall == 0)
					{
						mMove = moveType.Wait;
						stopMoving();
						mTryMoving = false;
						destroy();
						return;
					}
				}
			}
			else
			{
				// When all 17 attempts are spent, the cube returns to Wait with its movement
				// fields reset.
				mMove = moveType.Wait;
				stopMoving();
				mTryMoving = false;
				mMoveTry = 0;
				mFall = -1;
			}
		}
	}
}
