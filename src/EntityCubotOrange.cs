/// <summary>
/// Drives an orange cubot that moves only by copying the neighbouring cubot it follows. updateColor
/// picks that leader from the cubots around it. getColorFollow and getRealImportance walk a chain
/// of orange followers to the first non-orange cubot, and updateMaterial reskins the cubot with
/// that colour. In update, the followed colour decides how a directional move is mapped. A Green or
/// Purple leader keeps the direction a green cubot takes, a Blue or Red leader reverses it, and Red
/// or Purple cover two cells. Without a leader, directional moves are cancelled, while falls,
/// elevator descents and yUp pushes still run.
/// </summary>
[System.Serializable]
public class EntityCubotOrange : EntityCubot {
    /// <summary>
    /// mCubotFollow is the leader whose colour this cubot copies, and it is null when there is
    /// none. mColorMat records which colour the current material shows, so updateMaterial reloads
    /// only on a change.
    /// </summary>
    protected EntityCubot mCubotFollow; protected colorType mColorMat;
    public EntityCubotOrange(UnityEngine.GameObject _gameObject) : base(_gameObject, colorType.Orange) { mCubotFollow = null; mColorMat = colorType.None; }
    /// <summary>
    /// Importance is taken from the end of the follow chain, and an orange with no leader reports
    /// 8. For example, if orange A follows orange B, which follows a non-orange cubot reporting 4,
    /// then A reports 4.
    /// </summary>
    public override int getRealImportance() { return (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCubotFollow, null)) ? ((mCubotFollow.getColor() != colorType.Orange) ? mCubotFollow.getRealImportance() : (mCubotFollow as EntityCubotOrange).getRealImportance()) : 8; }
    /// <summary>
    /// Walks the same chain and returns None when it ends at an orange with no leader.
    /// </summary>
    public virtual colorType getColorFollow() { return (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCubotFollow, null)) ? ((mCubotFollow.getColor() != colorType.Orange) ? mCubotFollow.getColor() : (mCubotFollow as EntityCubotOrange).getColorFollow()) : colorType.None; }
    public virtual bool getIfFollow() { return (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCubotFollow, null)); }
    public virtual EntityCubot getCubotFollow() { return mCubotFollow; }
    public virtual void setCubotFollow(EntityCubot _CubotFollow) { mCubotFollow = _CubotFollow; }
    /// <summary>
    /// Re-chooses the leader from the cubots around this one and reports whether the choice
    /// changed.
    /// </summary>
    public virtual bool updateColor() {
        EntityCubot cubotFollow = mCubotFollow;
        System.Collections.ArrayList tabAround = mGame.getStage().getCubotEntitiesAround(mGameObject.transform.position);
        System.Collections.ArrayList tabCubotsAround = new System.Collections.ArrayList();
        System.Collections.ArrayList tabCubotsOrangeAround = new System.Collections.ArrayList();
        if (tabAround.Count > 0) {
            for (int i = 0; i < tabAround.Count; ++i) {
                EntityCubot entity = tabAround[i] as EntityCubot;
                // Non-orange neighbours are candidates directly. Orange neighbours count only if
                // they already follow something other than this cubot, which keeps two oranges
                // from choosing each other.
                if (entity.getColor() != colorType.Orange) tabCubotsAround.Add(entity);
                else if ((entity as EntityCubotOrange).getIfFollow() && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator((entity as EntityCubotOrange).getCubotFollow(), this)) tabCubotsOrangeAround.Add(entity);
            }
            if (tabCubotsAround.Count > 0 || tabCubotsOrangeAround.Count > 0) {
                bool isSearchCubots = false; bool isSearchCubotsCurrent = false;
                if (tabCubotsAround.Count > 0) {
                    int cubotMax = 0;
                    // Picks the highest real importance, and the >= lets the last of tied cubots
                    // win, but the current leader is kept as soon as it is met. Example:
                    // importances 4, 6, 6 give index 2. If the current leader sits at index 1, the
                    // loop stops there and index 1 is kept.
                    for (int i = 0; i < tabCubotsAround.Count; ++i) { if ((tabCubotsAround[i] as EntityCubot).getRealImportance() >= (tabCubotsAround[cubotMax] as EntityCubot).getRealImportance()) cubotMax = i; if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tabCubotsAround[i], cubotFollow)) { cubotMax = i; break; } }
                    isSearchCubots = true;
                    mCubotFollow = tabCubotsAround[cubotMax] as EntityCubot;
                }
                // Orange candidates are ranked the same way, and isSearchCubotsCurrent marks that
                // the current leader is among them.
                if (tabCubotsOrangeAround.Count > 0) {
                    int cubotOrangeMax = 0;
                    for (int i = 0; i < tabCubotsOrangeAround.Count; ++i) {
                        if ((tabCubotsOrangeAround[i] as EntityCubotOrange).getRealImportance() >= (tabCubotsOrangeAround[cubotOrangeMax] as EntityCubotOrange).getRealImportance()) cubotOrangeMax = i;
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tabCubotsOrangeAround[i], cubotFollow)) { cubotOrangeMax = i; isSearchCubotsCurrent = true; break; }
                    }
                    // An orange candidate replaces the non-orange choice only when there was no
                    // non-orange neighbour or when the current leader is that orange. An existing
                    // orange leader is therefore not dropped for a newly adjacent non-orange
                    // cubot.
                    if (!isSearchCubots || isSearchCubotsCurrent) mCubotFollow = tabCubotsOrangeAround[cubotOrangeMax] as EntityCubot;
                }
            }
            else mCubotFollow = null;
        }
        else mCubotFollow = null;
        // Compares against the leader saved on entry, so reselecting the same cubot returns false.
        return (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCubotFollow, cubotFollow));
    }
    /// <summary>
    /// Loads the orange material tinted for the followed colour from Resources. Any colour other
    /// than Blue, Red, Green or Purple uses the plain orange material and records None.
    /// </summary>
    public virtual void updateMaterial() {
        if (mColorMat != this.getColorFollow()) {
            colorType tempColor = this.getColorFollow();
            if (tempColor == colorType.Blue) { this.setMaterial(UnityEngine.Resources.Load("Materials/Cubots/cubot_orange_blue_mat", typeof(UnityEngine.Material)) as UnityEngine.Material); mColorMat = colorType.Blue; }
            else if (tempColor == colorType.Red) { this.setMaterial(UnityEngine.Resources.Load("Materials/Cubots/cubot_orange_red_mat", typeof(UnityEngine.Material)) as UnityEngine.Material); mColorMat = colorType.Red; }
            else if (tempColor == colorType.Green) { this.setMaterial(UnityEngine.Resources.Load("Materials/Cubots/cubot_orange_green_mat", typeof(UnityEngine.Material)) as UnityEngine.Material); mColorMat = colorType.Green; }
            else if (tempColor == colorType.Purple) { this.setMaterial(UnityEngine.Resources.Load("Materials/Cubots/cubot_orange_purple_mat", typeof(UnityEngine.Material)) as UnityEngine.Material); mColorMat = colorType.Purple; }
            else { this.setMaterial(UnityEngine.Resources.Load("Materials/Cubots/cubot_orange_mat", typeof(UnityEngine.Material)) as UnityEngine.Material); mColorMat = colorType.None; }
        }
    }
    public override void update() {
        base.update();
        if (mMove == moveType.Wait) {
            mMoveTry = 0;
            this.stopMoving(); mTryMoving = false; mFall = -1;
            System.Collections.Hashtable infoPlaced = this.canMoveAt(UnityEngine.Vector3.zero, true);
            if (!Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"])) {
                // Unlike the green cubot, losing ground here also sets the game's update-colour
                // flag before any descent starts.
                mGame.setUpdateColor(true);
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["elevatorDownAt"])) {
                    // The elevator descent waits for the running animation, and this Wait branch
                    // tries it again on the next update.
                    if (!mAnimating)
                    { mMove = moveType.yDownElevator; mMoving = true; mTryMoving = true; }
                }
                else { mMove = moveType.WaitFall; mFall = 10; }
            }
        }
        else if (mMove == moveType.WaitFall) { if (!mAnimating) { mMove = moveType.yDown; mMoving = true; mTryMoving = true; mFall--; } }
        else if (mMove == moveType.yUp) {
            mGameObject.transform.position += new UnityEngine.Vector3(0, 1, 0);
            mGameObject.animation.Play("moveUpBlock");
            mAnimating = true; mIsPlaced = false; mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1;
            // Colliding cubots now sharing the raised position are given yUp as well, so the push
            // passes upward through a stack even when this cubot has no leader.
            System.Collections.ArrayList interactifEntities = mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
            foreach (EntityInteractive interactifEntity in interactifEntities) {
                if (this.getId() != interactifEntity.getId() && interactifEntity.getCollide() && interactifEntity.getType() == entityType.Cubot) (interactifEntity as EntityCubot).move(moveType.yUp);
            }
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCubotFollow, null) && mMove != moveType.yDown && mMove != moveType.yDownElevator) { mAnimating = false; mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
        else if (mMove != moveType.Wait && mMove != moveType.WaitFall && mMove != moveType.yUp) {
            // Up to 17 attempts are made, one per update, but a blocked move is given up after 8
            // tries rather than the green cubot's 10.
            if (mMoveTry <= 16) {
                mMoveTry++;
                UnityEngine.Vector3 posAdd = new UnityEngine.Vector3();
                // posAdd is the first cell crossed and posAddSecond the final offset. They are
                // equal for one-cell moves, and for Red or Purple leaders the second is twice the
                // first.
                UnityEngine.Vector3 posAddSecond = new UnityEngine.Vector3();
                string animationDo = null;
                string animationDoSecond = null;
                switch (mMove) {
                    case moveType.xUp:
                        // Example: xUp with a Blue leader moves +1 on x facing 180, where a Green
                        // leader gives -1 facing 0. A Red leader gives +1 and then +2, and plays
                        // moveOne or moveTwo depending on which cell is finally reached.
                        switch (this.getColorFollow()) {
                            case colorType.Blue: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(1, 0, 0); posAddSecond = new UnityEngine.Vector3(1, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Green: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(-1, 0, 0); posAddSecond = new UnityEngine.Vector3(-1, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Red: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(1, 0, 0); posAddSecond = new UnityEngine.Vector3(2, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            case colorType.Purple: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(-1, 0, 0); posAddSecond = new UnityEngine.Vector3(-2, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            default: break;
                        }
                        break;
                    case moveType.xDown:
                        switch (this.getColorFollow()) {
                            case colorType.Blue: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(-1, 0, 0); posAddSecond = new UnityEngine.Vector3(-1, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Green: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(1, 0, 0); posAddSecond = new UnityEngine.Vector3(1, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Red: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 0, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(-1, 0, 0); posAddSecond = new UnityEngine.Vector3(-2, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            case colorType.Purple: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 180, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(1, 0, 0); posAddSecond = new UnityEngine.Vector3(2, 0, 0); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            default: break;
                        }
                        break;
                    // Vertical moves ignore the leader's colour and go one cell down, so the first
                    // and final offsets match.
                    case moveType.yDown: posAdd = new UnityEngine.Vector3(0, -1, 0); posAddSecond = new UnityEngine.Vector3(0, -1, 0); animationDo = "moveFallBack"; animationDoSecond = "moveFallBack"; break;
                    case moveType.yDownElevator: posAdd = new UnityEngine.Vector3(0, -1, 0); posAddSecond = new UnityEngine.Vector3(0, -1, 0); animationDo = "moveDownBlock"; animationDoSecond = "moveDownBlock"; break;
                    case moveType.zUp:
                        switch (this.getColorFollow()) {
                            case colorType.Blue: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, 1); posAddSecond = new UnityEngine.Vector3(0, 0, 1); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Green: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, -1); posAddSecond = new UnityEngine.Vector3(0, 0, -1); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Red: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, 1); posAddSecond = new UnityEngine.Vector3(0, 0, 2); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            case colorType.Purple: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, -1); posAddSecond = new UnityEngine.Vector3(0, 0, -2); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            default: break;
                        }
                        break;
                    case moveType.zDown:
                        switch (this.getColorFollow()) {
                            case colorType.Blue: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, -1); posAddSecond = new UnityEngine.Vector3(0, 0, -1); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Green: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, 1); posAddSecond = new UnityEngine.Vector3(0, 0, 1); animationDo = "moveOne"; animationDoSecond = "moveOne"; break;
                            case colorType.Red: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, -90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, -1); posAddSecond = new UnityEngine.Vector3(0, 0, -2); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            case colorType.Purple: mGameObject.transform.eulerAngles = new UnityEngine.Vector3(mGameObject.transform.eulerAngles.x, 90, mGameObject.transform.eulerAngles.z); posAdd = new UnityEngine.Vector3(0, 0, 1); posAddSecond = new UnityEngine.Vector3(0, 0, 2); animationDo = "moveOne"; animationDoSecond = "moveTwo"; break;
                            default: break;
                        }
                        break;
                    default: break;
                }
                // The first cell is checked with the true flag, and only if it has ground and is
                // free is the final cell checked with false. If the first cell fails, the
                // remaining branches mirror the green cubot's. They cancel on a static collider or
                // from the 8th try when importance matches, and cancel on mutual collision.
                // Otherwise they step into a gap and start a fall with mFall 10, or continue a
                // fall until mFall reaches 0 and the cubot is destroyed.
                System.Collections.Hashtable infoPlaced = this.canMoveAt(posAdd, true);
                if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"]))) {
                    System.Collections.Hashtable infoPlacedSecond = this.canMoveAt(posAddSecond, false);
                    // The full move succeeds when the final cell has ground, is free, is not
                    // moving and passes the importance check, which yDown skips.
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlacedSecond["groundAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlacedSecond["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlacedSecond["movingAt"]) && (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlacedSecond["importance"], infoPlacedSecond["minImportance"]) || mMove == moveType.yUp || mMove == moveType.yDown)) {
                        // On a two-cell move, case blocks in the cell passed over are activated
                        // when they are uncoloured or share this cubot's own colour.
                        if (posAdd != posAddSecond) {
                            System.Collections.ArrayList entities = mGame.getStage().getCaseEntitiesAt(this.getPosition() + posAdd);
                            foreach (EntityInteractive entity in entities) { if (entity.getType() == entityType.Case && entity.getSubtype() == entitySubtype.CaseBlock && (entity.getColor() == colorType.None || mColor == entity.getColor())) (entity as EntityCaseBlock).activateBlock(0.25f); }
                        }
                        mGame.setIncreaseNbrMove(); mGameObject.transform.position += posAddSecond;
                        if (animationDoSecond != string.Empty) mGameObject.animation.Play(animationDoSecond);
                        mAnimating = true; mIsPlaced = Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlacedSecond["isPlacedAt"]); mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1;
                    }
                    else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlacedSecond["movingAt"]) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlacedSecond["importance"], infoPlacedSecond["minImportance"]) || (mMoveTry >= 8 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"]))) {
                        // Falls back to stopping on the first cell in two cases. One is when the
                        // final cell is not moving and passes importance but lacks ground or holds
                        // a collider. The other is from the 8th try when the first cell passes
                        // importance. Otherwise the move stays pending for the next update.
                        mGame.setIncreaseNbrMove(); mGameObject.transform.position += posAdd;
                        if (animationDo != string.Empty) mGameObject.animation.Play(animationDo);
                        mAnimating = true; mIsPlaced = Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["isPlacedAt"]); mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1;
                    }
                }
                else if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"])) || (mMoveTry >= 8 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"]))) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
                else if ((Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCollideWith, null)) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCollideWith.getCollideWith(), this)) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
                else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["groundAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["collideAt"]) && !Boo.Lang.Runtime.RuntimeServices.ToBool(infoPlaced["movingAt"]) && mFall < 0 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(infoPlaced["importance"], infoPlaced["minImportance"])) { mGame.setIncreaseNbrMove(); mGameObject.transform.position += posAdd; mGameObject.animation.Play("moveFallOne"); mAnimating = true; mIsPlaced = false; mMove = moveType.WaitFall; this.stopMoving(); mTryMoving = true; mMoveTry = 0; mFall = 10; }
                else if (mFall >= 0) { mGameObject.transform.position += posAdd; mGameObject.animation.Play("moveFall"); mAnimating = true; mIsPlaced = false; mMove = moveType.WaitFall; this.stopMoving(); mTryMoving = true; mMoveTry = 0; if (mFall == 0) { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; this.destroy(); } }
            }
            else { mMove = moveType.Wait; this.stopMoving(); mTryMoving = false; mMoveTry = 0; mFall = -1; }
        }
    }
}
