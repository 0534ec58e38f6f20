using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class EntityCaseDoor : EntityCase {	
	//
	// Variables
	//
	// Si la trougrainge n'as pas doonné de couleur, alors s'ouvre au contact d'un cubot
	// Si a a une couleur, alors s'ouverure au contact uniquement d'un cubin ou cubot de la même couleur
	protected GameObject	mDriver;
	protected EntityCaseButton mDriverEntity;
	protected bool			mActivate;
	protected Entity		mEntityActivate;
	
	//
	// Fonctions
	//
	// Constructeur
	public EntityCaseDoor(GameObject _gameObject, colorType _color, GameObject _driver) : base(_gameObject, _color, true, true, false){
		mSubtype=entitySubtype.CaseDoor;
		mDriver=_driver;
		mActivate=false;
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	public virtual GameObject getDriver()	  { return mDriver; } // GameObject en relation
	public virtual bool getActivate()		  { return mActivate; } // Pour savoir si on se trouve dessus ou pas
	public virtual Entity getEntityActivate() { return mEntityActivate; } // Entity qui à ouvert la porte
	
	// Intégration de l'entité de la porte a ouvrir ou pas
	public override bool getIsMoving(){
		// The door reports moving while the entity that opened it is moving, or while the driver
		// button is flipping. Without a driver button it only follows that entity.
		bool mChanging;
		if(mEntityActivate!=null){
			mChanging=mEntityActivate.getIsMoving();
			if(!mChanging){
				mChanging=(mDriverEntity!=null)?mDriverEntity.getIsChange():false;
			}
		}else mChanging=(mDriverEntity!=null)?mDriverEntity.getIsChange():false;
		
		return mChanging;
	}
	
	// Récuprérer le bouton à l'initialisation
	public override void start(){
		// Must run before update. update reads mDriverEntity unchecked, so the driver must hold an
		// EntityObject whose entity is an EntityCaseButton.
		mDriverEntity=((mDriver.GetComponent("EntityObject") as EntityObject)).getEntity() as EntityCaseButton;
	}
	
	// Update
	public override void update(){
		// Si on le bouton sur lequel cette porte identifiée s'ouvre
		if(mDriverEntity.getActivate()){
			// mActivate detects the press edge, so the animation, sound and collider change happen
			// once per press.
			if(!mActivate){ // Si on vient juste d'appuyé dessus, si on a pas ouvert la porte alors oui car if précédant le test à échoué
				// Placer le flag mActivate à true
				mActivate=true;
				
				// Démmarer animation
				mGameObject.animation.Play("opening");
				
				// Démarrer son d'ouverture de porte
				MusicManager.DefaultMusicManager().playMusic(Resources.Load ("Sounds/Sound_Door_Open") as AudioClip);
				
				// Desactiver le collider pour que le cubot puisse passer dessus
				mCollider=false;
				
				// Remembers whoever pressed the button, so getIsMoving can wait on that entity.
				mEntityActivate=mDriverEntity.getEntityActivate();
			}
		} else if(mActivate){ // Sinon si on n'appuye plus dessus et la porte est ouverte alors reset variables
			// Placer le flag mActivate à false
			mActivate=false;
			
			// Démmarer animation
			mGameObject.animation.Play("closing");
			
			// Démarrer son de fermeture de porte
			MusicManager.DefaultMusicManager().playMusic(Resources.Load ("Sounds/Sound_Door_Close") as AudioClip);
			
			// Activer le collider pour que le cubot ne puisse plus passer dessus
			mCollider=true;
			
			mEntityActivate=null;
			
			//
			// Si il y a un cubot sur la case à la fermeture, il meurt
			//
			ArrayList entitiesEntity=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position); // Recupérer ce qui est au dessus
			// Skips the door itself and non-colliding entities. Only cubots are moved.
			foreach(EntityInteractive entity in entitiesEntity)
				if(getId()!=entity.getId() && entity.getCollide() && entity.getType()==entityType.Cubot){
					(entity as EntityCubot).move(moveType.yUp);
				}
		}
	}
}
