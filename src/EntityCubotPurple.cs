using UnityEngine;
using System.Collections;

[System.Serializable]
public class EntityCubotPurple : EntityCubot
{
	// Constructor.
	public EntityCubotPurple(GameObject _gameObject) : base(_gameObject, colorType.Purple) { mImportance = 6; }
	
	// Update.
	public override void update()
	{
		base.update();
		
		// Not moving.
		if(mMove == moveType.Wait)
		{
			mMoveTry = 0;
			stopMoving();
			mTryMoving = false;
			mFall = -1;
			
			// Cannot move, check if it can go downwards.
			Hashtable downHelp = canMoveAt(Vector3.zero, true);
			if((bool)downHelp["groundAt"] == false)
			{
				if((bool)downHelp["elevatorDownAt"] == true)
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
			ArrayList	helpList = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
			foreach(EntityInteractive helpEntity in helpList)
			{
				if(this.getId() != helpEntity.getId() && helpEntity.getCollide() && helpEntity.getType() == entityType.Cubot)
				{
					(helpEntity as EntityCubot).move(moveType.yUp);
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
				
				// Help Vector3.
				Vector3 help = Vector3.zero; // Check next.
				Vector3 help2 = Vector3.zero; // Check last.
				string	helpString = null; // Animation name next.
				string	helpString2 = null; // Animation name last.
				
				// Check enumeration.
				switch(mMove)
				{
					case moveType.xUp:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z);
						help = new Vector3(-1, 0, 0);
						help2 = new Vector3(-2, 0, 0);
						helpString = "moveOne";
						helpString2 = "moveTwo";
						break;
					}
					case moveType.xDown:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z);
						help = new Vector3(1, 0, 0);
						help2 = new Vector3(2, 0, 0);
						helpString = "moveOne";
						helpString2 = "moveTwo";
						break;
					}
					case moveType.yDown:
					{
						help = new Vector3(0, -1, 0);
						help2 = new Vector3(0, -1, 0);
						helpString = "moveFallBack";
						helpString2 = "moveFallBack";
						break;
					}
					case moveType.yDownElevator:
					{
						help = new Vector3(0, -1, 0);
						help2 = new Vector3(0, -1, 0);
						helpString = "moveDownBlock";
						helpString2 = "moveDownBlock";
						break;
					}
					case moveType.zUp:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z);
						help = new Vector3(0, 0, -1);
						help2 = new Vector3(0, 0, -2);
						helpString = "moveOne";
						helpString2 = "moveTwo";
						break;
					}
					case moveType.zDown:
					{
						mGameObject.transform.eulerAngles = new Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z);
						help = new Vector3(0, 0, 1);
						help2 = new Vector3(0, 0, 2);
						helpString = "moveOne";
						helpString2 = "moveTwo";
						break;
					}
				}
				
				Hashtable		canMoveAtHelp = canMoveAt(help, true);
				
				// ["groundAt"]
				if((bool)canMoveAtHelp["groundAt"] == true && (bool)canMoveAtHelp["collideAt"] == false && (bool)canMoveAtHelp["movingAt"] == false)
				{
					// Move.
					// Double.
					Hashtable		canMoveAtHelp2 = canMoveAt(help2, false);
					
					// ["groundAt"] && ["importance"] == ["minImportance"]
						if((bool)canMoveAtHelp2["groundAt"] == true && (bool)canMoveAtHelp2["collideAt"] == false && (bool)canMoveAtHelp2["movingAt"] == false && (object.Equals(canMoveAtHelp2["importance"], canMoveAtHelp2["minImportance"]) || (mMove == moveType.yUp || mMove == moveType.yDown)))
						{
							// Case action.
							if(help != help2)
							{
								ArrayList	caseEntityList = mGame.getStage().getCaseEntitiesAt(getPosition() + help);
								foreach(EntityInteractive helpCase in caseEntityList)
								{
									if(helpCase.getType() == entityType.Case && helpCase.getSubtype() == entitySubtype.CaseBlock)
									{
										if(helpCase.getColor() == colorType.None || mColor == helpCase.getColor()) 
										{
											(helpCase as EntityCaseBlock).activateBlock(0.25f);
										}
									}
								}
							}
							
							// Count.
							mGame.setIncreaseNbrMove();
							
							mGameObject.transform.position += help2;
							if(helpString2 != string.Empty) mGameObject.animation.Play(helpString2);
							mAnimating = true;
							mIsPlaced = (bool)canMoveAtHelp2["isPlacedAt"];
							
							mMove = moveType.Wait;
							stopMoving();
							mTryMoving = false;
							mMoveTry = 0;
							mFall = -1;
						}
						// ["movingAt"] == false && ["importance"] == ["minImportance"] || (mMoveTry >= 8 &&["importance"] == ["minImportance"])
						else if((bool)canMoveAtHelp2["movingAt"] == false && object.Equals(canMoveAtHelp2["importance"], canMoveAtHelp2["minImportance"]) || 
								(mMoveTry >= 8 && object.Equals(canMoveAtHelp["importance"], canMoveAtHelp["minImportance"])))
						{
							// Count.
							mGame.setIncreaseNbrMove();
							
							mGameObject.transform.position += help;
							if(helpString != string.Empty) mGameObject.animation.Play(helpString);
							mAnimating = true;
							mIsPlaced = (bool)canMoveAtHelp["isPlacedAt"];
							
							mMove = moveType.Wait;
							stopMoving();
							mTryMoving = false;
							mMoveTry = 0;
							mFall = -1;
						}
				}
				// ["collideAt"] == true && ["movingAt"] == false || (mMoveTry >= 8 && ["importance"] == ["minImportance"])
				else if( ((bool)canMoveAtHelp["collideAt"] == true && (bool)canMoveAtHelp["movingAt"] == false) || 
						(mMoveTry >= 8 && object.Equals(canMoveAtHelp["importance"], canMoveAtHelp["minImportance"])) )
				{
					mMove = moveType.Wait;
					stopMoving();
					mTryMoving = false;
					mMoveTry = 0;
					mFall = -1;
				}
				// Special push.
				else if((bool)canMoveAtHelp["collideAt"] == true && mCollideWith != null && mCollideWith.getCollideWith() == this)
				{
					mMove = moveType.Wait;
					stopMoving();
					mTryMoving = false;
					mMoveTry = 0;
					mFall = -1;
				}
				// ["groundAt"] == false && ["collideAt"] == false && ["movingAt"] == false && mFall < 0 && ["importance"] == ["minImportance"]
				else if((bool)canMoveAtHelp["groundAt"] == false && (bool)canMoveAtHelp["collideAt"] == false && (bool)canMoveAtHelp["movingAt"] == false && mFall < 0 && object.Equals(canMoveAtHelp["importance"], canMoveAtHelp["minImportance"]))
				{
					// Count.
					mGame.setIncreaseNbrMove();
					
					mGameObject.transform.position += help;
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
					mGameObject.transform.position += help;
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
				mMove = moveType.Wait;
				stopMoving();
				mTryMoving = false;
				mMoveTry = 0;
				mFall = -1;
			}
		}
	}
}
