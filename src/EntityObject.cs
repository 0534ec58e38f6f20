/*
 * A scene component that builds the matching Entity in Awake from its inspector type, subtype and
 * color. It registers that Entity with the object named "Stage" and forwards Unity's Start and
 * Update to the entity's start and update. destroy removes a given entity from the stage and
 * destroys this GameObject.
 */
using UnityEngine;

[System.Serializable]
public class EntityObject : MonoBehaviour
{
	public entityType		type = entityType.Entity;
	public entitySubtype	subtype = entitySubtype.None;
	public colorType		color = colorType.None;
	public bool				collide;
	public bool				groundable;
	public bool				arrival;
	public GameObject		driver;
	
	private Stage			stage;
	private Entity			entity;
	
	// Awake.
	public virtual void Awake()
	{
		// A Cubot color or Case subtype that has no case below matches nothing and leaves entity
		// null.
		switch(type)
		{
			case entityType.Cubot:
			{
				switch(color)
				{
					case colorType.Blue:
					{
						entity = new EntityCubotBlue(gameObject);
						break;
					}

					case colorType.Red:
					{
						entity = new EntityCubotRed(gameObject);
						break;
					}

					case colorType.Green:
					{
						entity = new EntityCubotGreen(gameObject);
						break;
					}
					
					case colorType.Purple:
					{
						entity = new EntityCubotPurple(gameObject);
						break;
					}

					case colorType.Orange:
					{
						entity = new EntityCubotOrange(gameObject);
						break;
					}
				}
				break;
			}
			case entityType.Case:
			{
				switch(subtype)
				{
					case entitySubtype.None:
					{
						// Only plain cases take the collide, groundable and arrival flags. Doors
						// and teleports take the driver object instead.
						entity = new EntityCase(gameObject, color, collide, groundable, arrival);
						break;
					}
					
					case entitySubtype.CaseDoor:
					{
						entity = new EntityCaseDoor(gameObject, color, driver);
						break;
					}
					
					case entitySubtype.CaseButton:
					{
						entity = new EntityCaseButton(gameObject, color);
						break;
					}
					
					case entitySubtype.CaseSwap:
					{
						entity = new EntityCaseSwap(gameObject, color);
						break;
					}
					
					case entitySubtype.CaseTeleport:
					{
						entity = new EntityCaseTeleport(gameObject, color, driver);
						break;
					}
					case entitySubtype.CaseBlock:
					{
						entity = new EntityCaseBlock(gameObject, color);
						break;
					}
				}
				break;
			}
			case entityType.Interactive:
			{
				// Interactive entities created here always collide.
				entity = new EntityInteractive(gameObject, color, true);
				break;
			}
			case entityType.Entity:
			{
				entity = new Entity(gameObject);
				break;
			}
		}
		// The stage gets the entity in Awake, before this component's Start calls entity.start.
		stage = GameObject.Find("Stage").GetComponent("Stage") as Stage;
		stage.addEntity(entity);
	}
	
	// Start.
	public virtual void Start()
	{
		entity.start();
	}
	
	// Update.
	public virtual void Update()
	{
		entity.update();
	}
	
	// Get entity.
	public virtual Entity getEntity() { return entity; }

	// Destroy.
	public virtual void destroy(Entity _entity)
	{
		// The stage drops whichever entity is passed in, and the GameObject destroyed is always
		// this component's own.
		stage.removeEntity(_entity);
		Destroy(this.gameObject);
	}
}
