using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class Entity {
	//
	// Variables
	//
	protected GameObject	mGameObject;	// GameObject
	protected Game			mGame;			// Gestionnaire de jeu
	protected entityType	mType;			// Type de l'entitée
	protected entitySubtype mSubtype;		// Type de l'entitée
	protected colorType		mColor;			// Couleur
	
	// Variables animation & déplacement
	protected bool			mAnimating;	// Est en train d'animer
	protected bool			mMoving;	// En mouvement (bouger)
	protected bool			mStopMoving;// Pour arrêter le mouvement le prochain pas
	protected bool			mTryMoving;	// Essayer de bouger
	
	// Variables pour l'odre d'animation
	protected int			mImportance; // Plus la note est élevé plus l'animation concernant cet objet est executé en premier
	protected int			mImportanceBlock;
	
	//
	// Fonctions
	//
	// Constructeur prenant pour param le GameObject rattaché à cet Entity
	public Entity(GameObject _gameObject){
		// Every Entity needs a scene object named "Game" that carries a Game component. All the
		// stage queries below go through it.
		mGame=(GameObject.Find("Game").GetComponent("Game") as Game);
		
		// Initialisation des variables
		mGameObject=_gameObject;
		mType=entityType.Entity;
		mSubtype=entitySubtype.None;
		mColor=colorType.None;
		
		// Variable animation et déplacement
		mAnimating=false;
		mMoving=false;
		mStopMoving=false;
		mTryMoving=false;
		
		// Variable pour l'ordre d'animation
		mImportance=0;
		mImportanceBlock=0;
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	// Retourne le type d'enum de type d'entity
	public virtual entityType getType()					 { return mType; }
	// Retourne le sous type
	public virtual entitySubtype getSubtype()			 { return mSubtype; }
	// Retourne la position de cette entité
	public virtual Vector3 getPosition()				 { return mGameObject.transform.position; }
	// Palce l'entitée en jeu en fonction des 3 paramètres X Y Z
	public virtual void setPosition( Vector3 _position ) { mGameObject.transform.position=_position; }
	// Si on animation sur cette Entity
	public virtual bool getIsAnimating()				 { return mAnimating; }
	// Si En move
	public virtual bool getIsMoving()					 { return mMoving; }
	public virtual void setIsMoving(bool _isMoving)		 { mMoving=_isMoving; }
	// En case d'arrivé d'une téléportation
	public virtual bool getIsTeleport(){
		// Only the first teleport case at this position is checked. With no teleport case here,
		// the result is false.
		ArrayList entitiesEntity = mGame.getStage().getCaseEntitiesAt(getPosition());
		foreach(EntityCase entity in entitiesEntity)
			if(entity.getSubtype() == entitySubtype.CaseTeleport){
				return (entity as EntityCaseTeleport).getActive();
			}
					
		return false;
	}
	// En changement
	public virtual bool getIsOnButtonChanging(){
		// Same rule for buttons: the first button case here decides, otherwise false.
		ArrayList entitiesEntity = mGame.getStage().getCaseEntitiesAt(getPosition());
		foreach(EntityCase entity in entitiesEntity)
			if(entity.getSubtype() == entitySubtype.CaseButton){
				return (entity as EntityCaseButton).getIsChange();
			}
					
		return false;
	}
	// Essaye de bouger
	public virtual bool getIsTryMoving()				 { return mTryMoving; }
	// Zindex pour ordre d'animation
	public virtual int getImportance()					 { return (int) (mGameObject.transform.position.y*100 - getRealImportance() + mImportanceBlock); }
	/// <summary>
	/// getImportance above sorts by height, minus this value, plus the block offset. For example,
	/// y=1.5 with importance 0 and offset 0 gives 150, while a case at y=0 gives 1000.
	/// </summary>
	public virtual int getRealImportance()				 { return mImportance; }
	// ID
	public virtual int getId()							 { return mGameObject.GetInstanceID(); } // Id de l'object
	// Couleur
	public virtual colorType getColor()					 { return mColor; }
	public virtual void setImportanceBlock(int _importanceBlock)		 { mImportanceBlock=_importanceBlock; }
	
	// Fonction de lecture des variables protégés
	public virtual void start(){}													// Start
	/// <summary>
	/// Stopping is deferred. stopMoving only raises a flag, so getIsMoving stays true until this
	/// update clears both flags.
	/// </summary>
	public virtual void update() { 													// Update
		// Pour déplacement lors des apparitions et disparitions
		if(mStopMoving){
			mStopMoving=false;
			mMoving=false;
		}
	}
	/// <summary>
	/// Does nothing on an entity that isn't moving, so no stale stop request carries over to a
	/// later move.
	/// </summary>
	public virtual void stopMoving(){ if(mMoving) mStopMoving=true; }				// Arrête le mouvement dans le prochain update
	public virtual void destroy() { mMoving=false; (mGameObject.GetComponent("EntityObject") as EntityObject).destroy(this); } // Detruitb l'object physique de l'entity
	
	/// <summary>
	/// Sets the offset rather than adding to it, and only when this entity ranks higher by absolute
	/// value. For example, 150 against 100 gives 50. getImportance already includes the current
	/// offset.
	/// </summary>
	public virtual void importanceBlock(Entity _entity){
		int integerA=Mathf.Abs(getImportance());
		int integerB=Mathf.Abs(_entity.getImportance());
		if(integerA>integerB)	mImportanceBlock=integerA-integerB;
	}
	
	/// <summary>
	/// Like importanceBlock, but a lower rank stores the sum instead, e.g. 100 against 150 gives
	/// 250. Equal ranks leave the offset unchanged.
	/// </summary>
	public virtual void bothImportanceBlock(Entity _entity){
		int integerA=Mathf.Abs(getImportance());
		int integerB=Mathf.Abs(_entity.getImportance());
		if(integerA>integerB)		mImportanceBlock=integerA-integerB;
		else
		if(integerA<integerB)		mImportanceBlock=integerA+integerB;
	}
}
