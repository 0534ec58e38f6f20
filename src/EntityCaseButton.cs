using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class EntityCaseButton : EntityCase {	
	//
	// Variables
	//
	protected bool		mActivate;
	protected bool 		mChange;
	protected Entity	mEntityActivate;	// Entité qui est avec lui
	
	//
	// Fonctions
	//
	// Constructeur, pose l'entité à la position X Y Z (renseigné dans le 2nd param sous un format Vector3)
	public EntityCaseButton(GameObject _gameObject, colorType _color) : base(_gameObject, _color, false, true, false){
		mSubtype=entitySubtype.CaseButton;
		mActivate=false;
		mChange=false;
		mEntityActivate=null;
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	public virtual bool getActivate()				{ return mActivate; } // Pour savoir si on se trouve dessus ou pas
	public virtual Entity getEntityActivate()		{ return mEntityActivate; } // Entity sur ce bouton
	public virtual bool getIsChange()				{ return mChange; }
	public virtual void setIsChange(bool _isChange) { mChange=_isChange; }
	
	/// <summary>
	/// Recomputed every update. mChange is true only on the update in which the pressed state
	/// flips.
	/// </summary>
	public override void update(){		
		mMoving=false;
		
		ArrayList entitiesEntity=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position); // Recupérer ce qui est au dessus
		// The previous state is kept here to detect that flip.
		bool isActivate=mActivate;
		bool isActivate2=false;
		Entity entityActivate2=null;
		
		foreach(Entity entity in entitiesEntity){
			// Skips itself, animating entities and non-colliding ones. The first entity of
			// matching colour presses the button.
			if(getId()!=entity.getId() && !entity.getIsAnimating() && (entity as EntityInteractive).getCollide())
				if(mColor==colorType.None || mColor==entity.getColor()){
					isActivate2=true;
					entityActivate2=entity;
					break;
				}
		}
	
		mActivate=isActivate2;
		mEntityActivate=entityActivate2;
		
		if(isActivate==mActivate)	mChange=false;
		else						mChange=true;
	}
}
