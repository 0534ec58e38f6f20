/*
 * Provides the shared movement, collision and undo logic for cubots. `move` records a direction
 * and the support under the cubot. Subclass `update` methods then call `canMoveAt` each frame,
 * which reads the target cell and the current movers' importance and returns flags in a Hashtable.
 * Undo uses three parallel lists that get one entry per `saveStateForUndo` call. `undoToState`
 * trims them and restores position, color and follow target. When the color changed, it replaces
 * the object with a new prefab instance.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EntityCubot : EntityInteractive
{
	protected bool mIsPlaced;
	protected moveType mMove;
	protected int mMoveTry;
	protected EntityInteractive mOnCase;
	protected int mFall;
	protected EntityCubot mCollideWith;
	/// <summary>
	/// `savePosition`, `saveColorType` and `saveCubotFollow` stay index-aligned: entry i of each
	/// list describes undo state i.
	/// </summary>
	protected ArrayList savePosition;
	protected ArrayList saveColorType;
	protected ArrayList saveCubotFollow;


	public EntityCubot(GameObject _gameObject, colorType _color) : base(_gameObject, _color, true)
	{
		savePosition = new ArrayList();
		saveColorType = new ArrayList();
		saveCubotFollow = new ArrayList();
		
		mType = entityType.Cubot;

		mIsPlaced = false;
		mMove = moveType.Wait;
		mMoveTry = 0;
		mFall = -1;
		mImportance = 5;
		mCollideWith = null;
	}

	/// <summary>
	/// Applies the material to the child transform named "cubot".
	/// </summary>
	public virtual void setMaterial(Material _mat) {
		Component[] childrens = mGameObject.GetComponentsInChildren(typeof(Transform));
		GameObject gameObjectTmp = null;
		foreach (Transform child in childrens)
		{
			gameObjectTmp = child.gameObject;	
			if (gameObjectTmp.name == "cubot") {
				break;
			}
		}
		gameObjectTmp.renderer.material = _mat;
	}

	public virtual bool getIsPlaced()
	{
		return mIsPlaced;
	}

	public virtual moveType getMove()
	{
		return mMove;
	}

	public virtual EntityCubot getCollideWith()
	{
		return mCollideWith;
	}

	public virtual void setSavePosition(ArrayList _savePosition)
	{
		savePosition = _savePosition;
	}

	public virtual ArrayList getSavePosition()
	{
		return savePosition;
	}

	public virtual void setSaveColorType(ArrayList _saveColorType)
	{
		saveColorType = _saveColorType;
	}

	public virtual ArrayList getSaveColorType()
	{
		return saveColorType;
	}

	public virtual void setSaveCubotFollow(ArrayList _saveCubotFollow)
	{
		saveCubotFollow = _saveCubotFollow;
	}

	public virtual ArrayList getSaveCubotFollow()
	{
		return saveCubotFollow;
	}

	/// <summary>
	/// Recomputes `mIsPlaced` from arrival cases of the same color at the restored position. It
	/// also resets any teleport case there on both sides.
	/// </summary>
	public virtual void checkUndo() {
        mIsPlaced = false;
		ArrayList cases = mGame.getStage().getCaseEntitiesAt(getPosition());
		foreach (EntityCase _case in cases)
		{
			if (_case.getArrival() && _case.getColor() == getColor()) {
                mIsPlaced = true;
            }
			if (_case.getSubtype() == entitySubtype.CaseTeleport) {
                (_case as EntityCaseTeleport).undoResetTwoSide();
			}
		}
	}

    public virtual void saveStateForUndo() {
		savePosition.Add(getPosition());
		saveColorType.Add(getColor());
        if (getColor() == colorType.Orange) {
			// For an orange cubot the follow target is saved as well; other colors store null so
			// the lists stay aligned.
			saveCubotFollow.Add((this as EntityCubotOrange).getCubotFollow());
		} else {
			saveCubotFollow.Add(null);
		}
	}

	public virtual bool undoToState(int _state) {
		bool changeEntity = false;
		// Keeps entries 0.._state. For example, with 5 entries and _state 2, `RemoveRange(3, 2)`
		// leaves 3 entries, and index 2 is the restored state.
		savePosition.RemoveRange(_state+1, savePosition.Count - _state - 1);
		saveColorType.RemoveRange(_state+1, saveColorType.Count - _state - 1);
		saveCubotFollow.RemoveRange(_state+1, saveCubotFollow.Count - _state - 1);
		Vector3 statePosition = (Vector3)savePosition[_state];
		colorType stateColor = (colorType)saveColorType[_state];
		EntityCubot stateFollow = (EntityCubot)saveCubotFollow[_state];
		// A color change cannot be applied in place, so a new cubot of the saved color is spawned
		// at the saved position.
		if (getColor() != stateColor) {
			changeEntity = true;
			string nameCubot = string.Empty;
			if (stateColor == colorType.Blue) {
				nameCubot = "Prefabs/Cubots/CubotBlue";
			} else if (stateColor == colorType.Red) {
				nameCubot = "Prefabs/Cubots/CubotRed";
			} else if (stateColor == colorType.Green) {
				nameCubot = "Prefabs/Cubots/CubotGreen";
			} else if (stateColor == colorType.Purple) {
				nameCubot = "Prefabs/Cubots/CubotPurple";
			} else if (stateColor == colorType.Orange) {
				nameCubot = "Prefabs/Cubots/CubotOrange";
			}
			GameObject cubot = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(nameCubot, typeof(GameObject)), statePosition, Quaternion.identity);
            EntityObject entityObject = (cubot.GetComponent("EntityObject") as EntityObject);
            EntityCubot entityCubot = (EntityCubot)entityObject.getEntity();
			// The new cubot takes over these same history lists, so later undos continue from this
			// history.
			entityCubot.setSavePosition(getSavePosition());
			entityCubot.setSaveColorType(getSaveColorType());
			entityCubot.setSaveCubotFollow(getSaveCubotFollow());
			if (entityCubot.getColor() == colorType.Orange) {
				(entityCubot as EntityCubotOrange).setCubotFollow(stateFollow);
			}
			// Returns true so the caller knows this entity was replaced by a new one.
			destroy();
		} else {
			setPosition(statePosition);
			if (getColor() == colorType.Orange) {
				(this as EntityCubotOrange).setCubotFollow(stateFollow);
			}
		}
		return changeEntity;
	}

	public override void update()
	{
        base.update();
		// `mAnimating` drops only once none of the listed move animations is still playing.
		if (mAnimating && !mGameObject.animation.IsPlaying("moveOne") && !mGameObject.animation.IsPlaying("moveTwo") && !mGameObject.animation.IsPlaying("moveFallOne") && !mGameObject.animation.IsPlaying("moveFallTwo") && !mGameObject.animation.IsPlaying("moveFall") && !mGameObject.animation.IsPlaying("moveFallBack") && !mGameObject.animation.IsPlaying("moveUpBlock") && !mGameObject.animation.IsPlaying("moveDownBlock")) {
			mAnimating = false;
		}
		// Cleared every frame. It is only meaningful between a `canMoveAt` call that sets it and
		// later reads in the same frame, such as another cubot's exchange check.
		mCollideWith = null;
	}

	public virtual void move(moveType _move)
	{
		mMoving = true;
		mTryMoving = true;
		
		mMove = _move;
		mMoveTry = 0;
		mImportanceBlock = 0;
		mOnCase = null;
		// The last case found at the current position becomes `mOnCase`. Buttons and blocks under
		// it are told the cubot is leaving.
		ArrayList cases = mGame.getStage().getCaseEntitiesAt(mGameObject.transform.position);
		foreach (EntityCase _case in cases)
		{
			mOnCase = _case;
			if (_case.getSubtype() == entitySubtype.CaseButton) {
                (_case as EntityCaseButton).setIsChange(true);
            }
			if (_case.getSubtype() == entitySubtype.CaseBlock) {
				(_case as EntityCaseBlock).setIsChange(this);
            }
		}
		if (RuntimeServices.EqualityOperator(mOnCase, null))
		{
			// With no case underneath, the last interactive entity one cell below is treated as
			// the support.
			ArrayList entities = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position + new Vector3(0, -1, 0));
			foreach (EntityInteractive entity in entities)
			{
				mOnCase = entity;
			}
		}
	}

	public virtual Hashtable canMoveAt(Vector3 _moveVector, bool _simpleMove)
	{
		Hashtable results = new Hashtable();
		results["groundAt"] = false;
		results["isPlacedAt"] = false;
		results["collideAt"] = false;
		results["movingAt"] = false;
		results["elevatorDownAt"] = false;
		
		// A moving support marks the move as blocked, except for a moving block that has an
		// activating entity.
		if (!RuntimeServices.EqualityOperator(mOnCase, null))
		{
			results["movingAt"] = mOnCase.getIsMoving();
			if (mOnCase.getSubtype() == entitySubtype.CaseDoor && !RuntimeServices.EqualityOperator((mOnCase as EntityCaseDoor).getEntityActivate(), null) && mOnCase.getIsMoving()) {
				bothImportanceBlock((mOnCase as EntityCaseDoor).getEntityActivate());
			}
			if (mOnCase.getSubtype() == entitySubtype.CaseBlock && !RuntimeServices.EqualityOperator((mOnCase as EntityCaseBlock).getEntityActivate(), null) && mOnCase.getIsMoving()) {
				results["movingAt"] = false;
			}
		}
		ArrayList entities = mGame.getStage().getEntitiesAt((mGameObject.transform.position + _moveVector));
		foreach (Entity entity in entities)
		{
			if (getId() != entity.getId())
			{
				if (entity.getIsMoving()) {
					results["movingAt"] = true;
					// A door or block moving because of an activating entity lowers that entity's
					// priority on a real step (non-zero vector). On a stay-in-place check, the
					// block's movement is ignored instead.
					if (entity.getSubtype() == entitySubtype.CaseDoor && _moveVector != Vector3.zero && !RuntimeServices.EqualityOperator((entity as EntityCaseDoor).getEntityActivate(), null))
					{
						if (_simpleMove) {
							importanceBlock((entity as EntityCaseDoor).getEntityActivate());
						}
					}
					if (entity.getSubtype() == entitySubtype.CaseBlock && _moveVector != Vector3.zero && !RuntimeServices.EqualityOperator((entity as EntityCaseBlock).getEntityActivate(), null))
					{
						if (_simpleMove) {
							importanceBlock((entity as EntityCaseBlock).getEntityActivate());
						}
					}
					if (entity.getSubtype() == entitySubtype.CaseBlock && _moveVector == Vector3.zero && !RuntimeServices.EqualityOperator((entity as EntityCaseBlock).getEntityActivate(), null))
					{
						if (_simpleMove) {
							results["movingAt"] = false;
						}
					}
				}
                entityType type = entity.getType();
				if (type == entityType.Cubot) {
					if ((entity as EntityInteractive).getCollide()) {
						results["collideAt"] = true;
						mCollideWith = (EntityCubot)entity;
						if (_simpleMove) {
							bothImportanceBlock(entity);
						} else {
							// Without `_simpleMove`, only red against blue and purple against
							// green adjust the importance of both cubots.
							if ((getColor() == colorType.Red && entity.getColor() == colorType.Blue) || (getColor() == colorType.Purple && entity.getColor() == colorType.Green)) {
								bothImportanceBlock(entity);
							}
						}
					}
				} else if (type == entityType.Case) {
					if ((entity as EntityCase).getGroundable()) {
						results["groundAt"] = true;
					}
					if ((entity as EntityCase).getArrival() && (entity as EntityCase).getColor() == getColor()) {
						results["isPlacedAt"] = true;
					}
					if ((entity as EntityInteractive).getCollide()) {
						results["collideAt"] = true;
						if (_simpleMove) {
							importanceBlock(entity);
						}
					}
				} else if (type == entityType.Interactive) {
					if ((entity as EntityInteractive).getCollide()) {
						results["collideAt"] = true;
						if (_simpleMove) {
							importanceBlock(entity);
						}
					}
				}
			}
		}
		// With no ground or obstacle in the target cell, the cell below it decides. Any non-swap
		// entity there sets `elevatorDownAt`, and it gives ground only if it collides.
		if (!RuntimeServices.ToBool(results["collideAt"]) && !RuntimeServices.ToBool(results["groundAt"]))
		{
			ArrayList elevators = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position + _moveVector + new Vector3(0, -1, 0));
			foreach (EntityInteractive elevator in elevators)
			{
				if (getId() != elevator.getId() && elevator.getSubtype() != entitySubtype.CaseSwap)
				{
					results["groundAt"] = RuntimeServices.ToBool(results["groundAt"]) || elevator.getCollide();
					results["movingAt"] = RuntimeServices.ToBool(results["movingAt"]) || elevator.getIsMoving();
					results["elevatorDownAt"] = true;
				}
			}
		}
		results["importance"] = getImportance();
		ArrayList interactives = mGame.getStage().getInteractives();
		// Sentinels: with no moving interactives, max stays -512 and min stays 512. For example,
		// moving importances 5 and 3 give max 5 and min 3.
		results["maxImportance"] = -512;
		results["minImportance"] = 512;
		foreach (EntityInteractive interactive in interactives)
		{
			if (interactive.getIsMoving())
			{
				int importanceInteractive = interactive.getImportance();
				int max = RuntimeServices.UnboxInt32(results["maxImportance"]);
				int min = RuntimeServices.UnboxInt32(results["minImportance"]);
				results["maxImportance"] = (max > importanceInteractive ? max : importanceInteractive);
				results["minImportance"] = (min < importanceInteractive ? min : importanceInteractive);
			}
		}
		return results;
	}
}
