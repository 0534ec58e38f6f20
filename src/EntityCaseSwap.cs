using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class EntityCaseSwap : EntityCase {
	//
	// Variables
	//
	protected EntityCubot	mEntityActivate;
	protected bool			mChange;
	
	//
	// Fonctions
	//
	// Constructeur
	public EntityCaseSwap(GameObject _gameObject, colorType _color) : base(_gameObject, _color, false, true, false){
		mType=entityType.Case;
		mSubtype=entitySubtype.CaseSwap;
		mEntityActivate=null;
		mChange=false;
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	public virtual Entity getEntityActivate()		{ return mEntityActivate; } // Entity qui est parmis nous
	public virtual bool getIsChange()				{ return mChange; }
	public virtual void setIsChange(bool _isChange) { mChange=_isChange; }
	
	// Update
	public override void update(){		
		//
		// Suivre une entité de type cubot interactive
		// 
		// On vérifie qu'il y a un cubot et le seul présent
		ArrayList entitiesEntity=mGame.getStage().getInteractiveEntitiesAt(mGameObject.transform.position);
		// Only the first colliding entity other than the swap itself counts, even if several share
		// the tile.
		Entity entityActivate=null;
		foreach(Entity entity in entitiesEntity)
			if(getId()!=entity.getId() && (entity as EntityInteractive).getCollide()){
				entityActivate=entity;
				break;
			}
		
		// On joue les enter et exit en fonction du changement
		if(mEntityActivate!=entityActivate && !mChange){
			if(entityActivate!=null){ 
				mGameObject.animation.Play("openSwap");
				MusicManager.DefaultMusicManager().playMusic(Resources.Load ("Sounds/Sound_Swap_Enter") as AudioClip);
			}else{ 
				mGameObject.animation.Play("closeSwap");
				MusicManager.DefaultMusicManager().playMusic(Resources.Load ("Sounds/Sound_Swap_Out") as AudioClip);
				mGameObject.animation.PlayQueued("idleSwap");
			}
		}
		
		// Déscriminatoir
		mEntityActivate=(entityActivate as EntityCubot);
		
		// Logique du jeu
		if(mEntityActivate!=null)
		if(mEntityActivate.getColor()!=mColor && !mChange){ // Si la couleur de ce qui se trouve sur CaseSwap n'est pas la même couleur que le CaseSwap et qu'il ne change pas actuellement de couleur
			// Waits until the cubot is still, so it is not replaced in the middle of a move.
			if(!mEntityActivate.getIsMoving() && !mEntityActivate.getIsAnimating()){ // Le cubot n'est pas bouger ne bouge pas
				string path=string.Empty;
				switch(mColor){
				case colorType.Blue:	path="Prefabs/Cubots/CubotBlue"; break;
				case colorType.Red:		path="Prefabs/Cubots/CubotRed"; break;
				case colorType.Green:	path="Prefabs/Cubots/CubotGreen"; break;
				case colorType.Purple:	path="Prefabs/Cubots/CubotPurple"; break;
				case colorType.Orange:	path="Prefabs/Cubots/CubotOrange"; break;
				}
					
				// The lock is set before the replacement exists. Every later update skips this
				// branch until the new cubot carries the swap's colour.
				mChange=true; // Verouillage
				mCollider=true; // Cubot ne peut plus bougé
				// Création du nouveau cubot changé
				GameObject cubot=UnityEngine.Object.Instantiate(Resources.Load (path, typeof(GameObject)), mEntityActivate.getPosition(), Quaternion.identity) as GameObject;
				EntityObject entityCubot=(cubot.GetComponent("EntityObject") as EntityObject);
				EntityCubot entityObjectCubot=(entityCubot.getEntity() as EntityCubot);
				// Copies the saved position, colour and follow state across, so undo history
				// survives the swap. The old cubot is destroyed only afterwards.
				entityObjectCubot.setSavePosition(mEntityActivate.getSavePosition());
				entityObjectCubot.setSaveColorType(mEntityActivate.getSaveColorType()); // Couleur n'as pas pris le temps de s'appliqué
				entityObjectCubot.setSaveCubotFollow(mEntityActivate.getSaveCubotFollow());
				mEntityActivate.destroy();
				mGame.setUpdateColor(true); // Mettre à jour la couleur après avoir détruit un ancien cubot et instancié un nouveau
			}
		} else if(mEntityActivate.getColor()==mColor){ // Le cubot a changé de couleur avec le CaseSwap
			mChange=false;
			mCollider=false;
		}
	}
}
