using UnityEngine;

// creates projectiles and effects
public class FxManager
{
	public T emitNewSimpleProjectileByT<T> (Entity owner, bool shootAtOnce = false) where T : SimpleProjectile
	{
		var projectile = new GameObject (typeof(T).Name).AddComponent<T> ();
		projectile.isStarted = true;
		projectile.owner = owner;
		projectile.reset ();
		Game.Instance.addEntity (projectile);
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
		balloon.y = Game.Instance.player.selfCollider.bounds.max.y;
		balloon.reset ();
		Game.Instance.addEntity (balloon);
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
