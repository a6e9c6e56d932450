using UnityEngine;

// a level gear: a hazard or device placed on the map
public class SimpleGear : Entity
{
	public Vector2 alignType;
	public int currentTileType;
	public EntityEvent onIn;
	public EntityEvent onTopIn;

	public SimpleGear ()
	{
	}
}
