using UnityEngine;
using System.Collections;

// Component of the "Stage" object: the registry of the entities of the level
[System.Serializable]
public class Stage : MonoBehaviour
{
	protected ArrayList mEntities = new ArrayList();
	
	public virtual void addEntity(Entity _entity)		{ mEntities.Add(_entity); }
	public virtual void removeEntity(Entity _entity)	{ mEntities.Remove(_entity); }
	
	// All the entities at the position
	public virtual ArrayList getEntitiesAt(Vector3 _position)
	{
		ArrayList entities = new ArrayList();
		foreach (Entity entity in mEntities)
			if (entity.getPosition() == _position)
				entities.Add(entity);
		return entities;
	}
	
	// The cases at the position
	public virtual ArrayList getCaseEntitiesAt(Vector3 _position)
	{
		ArrayList entities = new ArrayList();
		foreach (Entity entity in getEntitiesAt(_position))
			if (entity.getType() == entityType.Case)
				entities.Add(entity);
		return entities;
	}
	
	// The interactive entities at the position, cases and cubots included
	public virtual ArrayList getInteractiveEntitiesAt(Vector3 _position)
	{
		ArrayList entities = new ArrayList();
		foreach (Entity entity in getEntitiesAt(_position))
			if (entity is EntityInteractive)
				entities.Add(entity);
		return entities;
	}
	
	// All the interactive entities
	public virtual ArrayList getInteractives()
	{
		ArrayList entities = new ArrayList();
		foreach (Entity entity in mEntities)
			if (entity is EntityInteractive)
				entities.Add(entity);
		return entities;
	}
	
	// The cubots on the four neighbouring cases, at the same height
	public virtual ArrayList getCubotEntitiesAround(Vector3 _position)
	{
		ArrayList entities = new ArrayList();
		Vector3[] around = { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1) };
		foreach (Vector3 side in around)
			foreach (Entity entity in getEntitiesAt(_position + side))
				if (entity.getType() == entityType.Cubot)
					entities.Add(entity);
		return entities;
	}
}
