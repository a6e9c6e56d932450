using System;
using System.Collections.Generic;
using UnityEngine;

// creates projectiles and effects
public class FxManager
{
	// the projectiles a config names by id (dieProjectileList)
	public static Dictionary<int, Type> projectileTypes = new Dictionary<int, Type> { { 1001, typeof(ProjectileTreeFire) } };

	public T emitNewSimpleProjectileByT<T> (Entity owner, bool shootAtOnce = false) where T : SimpleProjectile
	{
		return (T)emitNewSimpleProjectile (typeof(T), owner, shootAtOnce);
	}

	public SimpleProjectile emitNewSimpleProjectile (Type type, Entity owner, bool shootAtOnce = false)
	{
		var projectile = (SimpleProjectile)new GameObject (type.Name).AddComponent (type);
		projectile.isStarted = true;
		projectile.owner = owner;
		projectile.reset ();
		if (shootAtOnce) {
			projectile.ReadyToShoot ();
		}
		return projectile;
	}

	// a balloon over the player's head about item goodId (or skill tipType); it floats with the velocity the caller gives it
	// until a tile or the map's edge stops it
	public Entity createTipBaloon (int a, int goodId, string tipType)
	{
		var balloon = new GameObject ("TipBalloon").AddComponent<Entity> ();
		balloon.isStarted = true;
		balloon.isSingleFrame = true;
		balloon.singleSpriteName = "TipBalloon " + (goodId >= 0 ? goodId.ToString () : tipType);
		balloon.isTestGearTile = false;
		balloon.x = Game.Instance.player.x;
		balloon.y = Game.Instance.player.selfCollider.bounds.max.y + Game.Instance.map.tileH / 2;
		balloon.reset ();
		Game.log ("tip balloon " + balloon.singleSpriteName + " at " + balloon.x + "," + balloon.y);
		return balloon;
	}

	public tk2dSprite emitSingleClipSprite (string clipName, tk2dSpriteCollectionData collection, float x, float y)
	{
		var sprite = new GameObject (clipName).AddComponent<tk2dSprite> ();
		sprite.SetSprite (collection, clipName);
		sprite.transform.position = new Vector3 (x, y);
		Game.log ("sprite " + clipName + " x=" + x + " y=" + y);
		return sprite;
	}

	public void emitParticles (Vector2 pos, float scale, FXParticleTypes type, int count)
	{
		Game.log ("particles " + type + " x" + count + " at " + pos.x + "," + pos.y);
	}

	public void emitEffect (string name, float x, float y)
	{
		Game.log ("effect " + name + " at " + x + "," + y);
	}
}
