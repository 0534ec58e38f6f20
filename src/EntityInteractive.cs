/*
 * An entity with a color and a collide flag. Cubot updates use getCollide to choose which cubots
 * at a position rise with them.
 */
using UnityEngine;

[System.Serializable]
public class EntityInteractive : Entity
{
	protected bool mCollider;

	// Constructor.
	public EntityInteractive(GameObject _gameObject, colorType _color, bool _collider) : base(_gameObject)
	{
		mType = entityType.Interactive;
		mColor = _color;
		mCollider = _collider;
	}
	
	// Properties.
	// Collide.
	public virtual bool getCollide() { return mCollider; }
	public virtual void setCollide(bool _collider) { mCollider = _collider; }
}
