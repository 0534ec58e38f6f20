/// <summary>
/// Runs a green cubot's movement as a state machine held in mMove and advanced once per update
/// call. Wait checks the cell the cubot stands on and starts an elevator descent or a fall.
/// WaitFall waits for the current animation to end before stepping down, and yUp lifts the cubot
/// and pushes colliding cubots above it. Directional moves retry one cell per update. mFall counts
/// the remaining fall steps and mMoveTry counts attempts, and both are reset whenever the cubot
/// returns to Wait.
/// </summary>
[System.Serializable]
public class EntityCubotGreen : EntityCubot {
    public EntityCubotGreen(UnityEngine.GameObject _gameObject) : base(_gameObject, colorType.Green) { mImportance = 4; }
    public override void update() {
        base.update();
        if (mMove == moveType.Wait) {
            mMoveTry = 0;
            this.stopMoving(); mTryMoving = false; mFall = -1;
            // A zero offset makes canMoveAt describe the current cell, so a false groundAt means
            // nothing supports the cubot.
            System.Collections.Hashtable infoPlaced = this.canMoveAt(UnityEngine.Vector3.zero, true);
            if (!Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"])) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["elevatorDownAt"])) {
                    // The elevator descent is deferred while an animation plays, and this Wait
                    // branch tries it again on the next update.
                    if (!mAnimating)
                    { mMove = moveType.yDownElevator; mMoving = true; mTryMoving = true; }
                }
                else { mMove = moveType.WaitFall; mFall = 10; }
            }
        }
        else if (mMove == moveType.WaitFall) { if (!mAnimating) { mMove = moveType.yDown; mMoving = true; mTryMoving = true; mFall--; } }
        else if (mMove == moveType.yUp) {
            // The lift is applied directly, without consulting canMoveAt.
            mGameObject.transform.position += new UnityEngine.Vector3(0, 1, 0);
            mGameObject.animation.Play("moveUpBlock");
            mAnimating = true; mIsPlaced = false; mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1;
            // Any other colliding cubot now at the new position is also given yUp, so cubots
            // resting on this one are lifted in a chain.
            System.Collections.ArrayList interactifEntities = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
            foreach (EntityInteractive interactifEntity in interactifEntities) {
                if (this.getId() != interactifEntity.getId() && interactifEntity.getCollide() && interactifEntity.getType() == entityType.Cubot) (interactifEntity as EntityCubot).move(moveType.yUp);
            }
        }
        else if (mMove != moveType.Wait && mMove != moveType.WaitFall && mMove != moveType.yUp) {
            // mMoveTry runs from 1 to 17 across updates, and once it exceeds 16 the pending move
            // is abandoned.
            if (mMoveTry <= 16) {
                mMoveTry++;
                UnityEngine.Vector3 posAdd = new UnityEngine.Vector3();
                string animationDo = null;
                switch (mMove) {
                    case moveType.xUp: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(-1, 0, 0); animationDo = "moveOne"; break;
                    case moveType.xDown: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(1, 0, 0); animationDo = "moveOne"; break;
                    case moveType.yDown: posAdd = new UnityEngine.Vector3(0, -1, 0); animationDo = "moveFallBack"; break;
                    case moveType.yDownElevator: posAdd = new UnityEngine.Vector3(0, -1, 0); animationDo = "moveDownBlock"; break;
                    case moveType.zUp: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, -1); animationDo = "moveOne"; break;
                    case moveType.zDown: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, 1); animationDo = "moveOne"; break;
                    default: break;
                }
                // The outcomes are tried in this order. The cubot steps onto the cell, or cancels
                // on a static collider or from the 10th try when importance matches. It also
                // cancels when two cubots collide with each other. Otherwise it steps off into a
                // gap and starts a fall with mFall 10, or keeps falling. WaitFall lowers mFall
                // before each yDown, so after ten further cells without ground mFall reaches 0 and
                // the cubot is destroyed. If nothing matches, the move stays pending.
                System.Collections.Hashtable infoPlaced = this.canMoveAt(posAdd, true);
                // yDown skips the importance comparison, so a falling cubot lands on any cell that
                // has ground, is free and is not moving.
                if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"])) && (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"]) || mMove == moveType.yUp || mMove == moveType.yDown)) {
                    mGame.setIncreaseNbrMove(); mGameObject.transform.position += posAdd;
                    if (animationDo != string.Empty) mGameObject.animation.Play(animationDo);
                    mAnimating = true; mIsPlaced = Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["isPlacedAt"]); mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1;
                }
                else if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"])) || (mMoveTry >= 10 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"]))) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
                else if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCollideWith, null)) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCollideWith.getCollideWith(), this)) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
                else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"]) && mFall < 0 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"])) { mGame.setIncreaseNbrMove(); mGameObject.transform.position += posAdd; mGameObject.animation.Play("moveFallOne"); mAnimating = true; mIsPlaced = false; mMove = moveType.WaitFall; this.stopMoving(); mTryMoving = true; mMoveTry = 0; mFall = 10; }
                else if (mFall >= 0) { mGameObject.transform.position += posAdd; mGameObject.animation.Play("moveFall"); mAnimating = true; mIsPlaced = false; mMove = moveType.WaitFall; this.stopMoving(); mTryMoving = true; mMoveTry = 0; if (mFall == 0) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; this.destroy(); } }
            }
            else { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
        }
    }
}
