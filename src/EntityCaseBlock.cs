using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class EntityCaseBlock : EntityCase {
	//
	// Variables
	//
	protected bool		mActivate;
	protected bool		mOpen;
	protected bool 		mChange;
	protected Entity	mEntityActivate;	// Entité qui est avec lui
	protected int 		mLastMoveActivate;	// Dernier moment ou {getEntityActivate} a été activé
	
	// Count
	protected float		mClosingTime;
	
	//
	// Fonctions
	//
	// Constructeur, pose l'entité à la position X Y Z (renseigné dans le 2nd param sous un format Vector3)
	public EntityCaseBlock(GameObject _gameObject, colorType _color) : base(_gameObject, _color, false, true, false){
		mSubtype=entitySubtype.CaseBlock;
		mActivate=false;
		mOpen=false;
		mChange=false;
		mEntityActivate=null;
		// The block starts non-colliding. Only activateBlock turns the collider on, and only
		// undoReset turns it back off.
		mCollider=false;
		mLastMoveActivate=-1;
		mClosingTime=0;
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	public virtual bool getActivate()				{ return mActivate; } // Pour savoir si on se trouve dessus ou pas
	public virtual Entity getEntityActivate()		{ return mEntityActivate; } // Entity sur ce bouton
	public virtual bool getIsOpen()					{ return mOpen; }
	public virtual bool getIsChange()				{ return mChange; }
	/// <summary>
	/// The change flag is set only when the block is uncoloured or matches the given entity's
	/// colour.
	/// </summary>
	public virtual void setIsChange(Entity _entity)	{ mChange=(mColor==colorType.None || mColor==_entity.getColor())?true:false; }
	
	// Pour recupérer si il y a un mouvement, doit etre renseigné pour ne pas passer sur le prochain boutton avant la fin de l'animation du 1er 
	public override bool getIsMoving(){
		// With nobody on the block it reports its own change flag. Otherwise it follows the
		// occupant, so others wait for that move to finish.
		return (mEntityActivate==null)?mChange:mEntityActivate.getIsMoving();
	}
	
	// Jouer animation idle
	public override void start(){
		mGameObject.animation.Play("open");
	}
	
	// Update
	public override void update(){	
		mMoving=false;
		
		// Zero means no pending close. The closing animation and sound play once, 0.2 seconds
		// after the stored time.
		if(mClosingTime!=0 && mClosingTime+0.2f<Time.time){
			mGameObject.animation.Play("closing");
			MusicManager.DefaultMusicManager().playMusic(Resources.Load ("Sounds/Sound_Door_Close") as AudioClip);
			mClosingTime=0;
		}
		
		// Si porte n'est pas fermée
		if(!mOpen){
			// Si mActivate est a true
			if(mActivate && mLastMoveActivate==mGame.getNbrMove()){
				// Checked only during the move in which activation was stamped. If the recorded
				// entity is no longer on top, it has stepped off and the block opens.
				ArrayList entitiesEntity=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position); // Recupérer ce qui est au dessus
				bool isActivate=false;
				
				foreach(Entity entity in entitiesEntity){
					if( mEntityActivate == entity ){
						isActivate=true;
						break;
					}
				}
				
				// Si mEntityActivate est null alors sa veut dire que on as bouger temporairement un CaseBlock et la porte est ouverte
				// Et si il n'y a pas de cubot sur le bouton mais mEtityActive ne l'est pas alors le bloc a bouger
				if(!isActivate && mEntityActivate!=null)
					activateBlock();
			}
			
			// Recupérer info concernant ce qui se trouve sur ce bloc Bouton
			ArrayList entitiesEntity2=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
			bool isActivate2=false;
			Entity entityActivate2=null;
			
			foreach(Entity entity in entitiesEntity2){
				// Skips itself, animating entities and non-colliding ones. The first entity of
				// matching colour wins.
				if(getId()!=entity.getId() && !entity.getIsAnimating() && (entity as EntityInteractive).getCollide())
					if(mColor==colorType.None || mColor==entity.getColor()){
						isActivate2=true;
						entityActivate2=entity;
						// The current move count is stamped here, so the check above only applies
						// within that same move.
						mLastMoveActivate=mGame.getNbrMove();
						break;
					}
			}
			
			// Déscriminatoire des informations I
			mActivate=isActivate2;
			mEntityActivate=entityActivate2;
		}
	}
	
	// Activer le bloc et faire venir les cubots qui peuvent se trouver au dessus se poser en bas
	public virtual void activateBlock(){
		activateBlock(0);
	}
	
	/// <summary>
	/// Opens the block until undoReset. Colliding cubots on top are sent yUp; other entity types
	/// are left alone.
	/// </summary>
	public virtual void activateBlock(float _time){
		// Recupérer info concernant ce qui se trouve sur ce bloc Bouton
		mLastMoveActivate=mGame.getNbrMove();
		
		mOpen=true;
		mChange=false;
		mActivate=false;
		// With no delay, the closing animation starts on the first update at least 0.2 seconds
		// later.
		mClosingTime=Time.time+_time;
		mCollider=true;
		mEntityActivate=null;
			
		ArrayList entitiesEntity=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position); // Recupérer ce qui est au dessus
		foreach(EntityInteractive entity in entitiesEntity)
			if(getId()!=entity.getId() && entity.getCollide() && entity.getType()==entityType.Cubot){
				(entity as EntityCubot).move(moveType.yUp);
			}
	}
	
	public virtual void undoReset(int _undoNbrMove){
		// Restores the closed state only when the undo goes back to or before the activating move.
		// Later undos leave the block open.
		if(_undoNbrMove<=mLastMoveActivate){
			mLastMoveActivate=_undoNbrMove;
			mActivate=false;
			mOpen=false;
			mChange=false;
			mEntityActivate=null;
			mCollider=false;
			mGameObject.animation.Play("open");
		}
	}
}
