using System.Collections.Generic;
using UnityEngine;

// a level gear: a hazard or device placed on the map. One whose currentTileType is not Empty is a tile
// to the entities that test gear tiles; the events tell which entity starts touching it, and from where
public class SimpleGear : Entity
{
	public Vector2 alignType;
	public int currentTileType;
	public EntityEvent onIn;
	public EntityEvent onTopIn;
	public EntityEvent onBottomIn;
	private List<Entity> touching = new List<Entity> ();

	public SimpleGear ()
	{
	}

	// the sprite (and its box) sits alignType half tiles off x, y: (-1,-1) centres it on the tile's corner
	public override void rebuildAnimationClip ()
	{
		base.rebuildAnimationClip ();
		currentSprite.transform.localPosition = new Vector3 (alignType.x * Game.Instance.map.tileW / 2, alignType.y * Game.Instance.map.tileH / 2);
	}

	public override void onEnterFrame (float dt)
	{
		base.onEnterFrame (dt);
		if (alive && isStarted) {
			testTouching ();
		}
	}

	// onIn for each entity that starts touching the gear; onTopIn or onBottomIn too when it came from above or below
	private void testTouching ()
	{
		Bounds box = selfCollider.bounds;
		var now = Game.Instance.entities.FindAll (e => !(e is SimpleGear) && e.alive && e.isTestGearTile && e.selfCollider != null && box.Intersects (e.selfCollider.bounds));
		foreach (var entity in now) {
			if (touching.Contains (entity)) {
				continue;
			}
			Bounds b = entity.selfCollider.bounds;
			if (b.min.y - entity.yVel >= box.max.y - 0.01f) {
				fire (onTopIn, entity);
			} else if (b.max.y - entity.yVel <= box.min.y + 0.01f) {
				fire (onBottomIn, entity);
			}
			fire (onIn, entity);
		}
		touching = now;
	}

	// a gear that is a tile, other than the entity itself, overlaps the box
	public static bool isGearTileAt (Entity entity, Bounds b)
	{
		foreach (var other in Game.Instance.entities) {
			var gear = other as SimpleGear;
			if (gear != null && gear != entity && gear.alive && gear.currentTileType != CTileType.Empty && overlaps (gear.selfCollider.bounds, b)) {
				return true;
			}
		}
		return false;
	}
}
