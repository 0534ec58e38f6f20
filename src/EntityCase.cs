using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable] // Permet de modifier l'exécution des scripts directement depuis l'éditeur d'Unity
public class EntityCase : EntityInteractive {	
	//
	// Variables
	//
	protected bool	mGroundable;	// Si Cubot, scifi peut marcher sur cet case
	protected bool	mArrival;		// Si cet entité peut être un objectif
	
	//
	// Fonctions
	//
	// Constructeur
	public EntityCase(GameObject _gameObject, colorType _color, bool _collider, bool _groundable, bool _arrival) : base(_gameObject, _color, _collider){
		mType=entityType.Case; // Type Case
		mGroundable=_groundable;
		mArrival=_arrival;
		// getImportance subtracts this, so a case at y=0 scores 1000 and is ordered ahead of
		// non-case entities at the same height.
		mImportance=-1000; // Les cases sont calculés bien avant les autres pour définir les bloques
	}
	
	//
	// Fonction de lecture et d'écriture des variables protégés
	// GET & SET
	//
	public virtual bool getGroundable()	{ return mGroundable; }	// Si on peux poser un cubot dessus (pour l'interacion d'entité interactive)
	/// <summary>
	/// Arrival cases are the only ones a cubot can count as standing on for a win.
	/// </summary>
	public virtual bool getArrival()	{ return mArrival; }	// Si un cubot peux être en pleine sur la case (pour la victoire)
}
