/*
 * Checks the engine rules the enemies rely on by building small tile maps with Play, stepping
 * frames and asserting positions, speeds, events and health. Tiles are 16 px and y rises from the
 * floor; the entities here come to rest 8 px from the tile edge they meet. ZoneProbe counts the
 * engine's zone, frame-event and after-death callbacks through its overrides.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules the enemies rest on: tile and border events, ledges, state zones and death, the player's
// invulnerability, facing the player and a projectile's lifetime
public class EngineTests : SceneTest
{
	// an enemy on the tall bird's clip that counts the passes of its zone, its frame events and its clean-up
	private class ZoneProbe : Enemy
	{
		public int passes;
		public int afterDie;
		public List<string> events = new List<string> ();

		public override void reset ()
		{
			currentAnimationName = "EnemyTallBird";
			base.reset ();
			dieAnimationIndex = 3;
			state = 2;
		}

		public override void doSthWhenStateEnd ()
		{
			passes++;
		}

		protected override void triggerCallback (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
		{
			events.Add (clip.frames [triggerIndex].eventInfo);
		}

		public override void abs_afterDie ()
		{
			afterDie++;
		}
	}

	private Player Player {
		get { return Game.Instance.player; }
	}

	[Fact]
	public void LandingRaisesCollideDownOnceWithItsSpeedAndWallsAndBordersTheirSide ()
	{
		Play ("map\n..........\n..........\n.......#..\n##########\n\nplayer 136 48\nspawn Enemy 40 40 name=box gravity=1");
		var box = Get<Enemy> ("box");
		var events = new List<string> ();
		box.onCollideDown += e => events.Add ("down " + box.yVelSrc);
		box.onCollideRight += e => events.Add ("right " + box.x);
		box.onMapBorderLeft += e => events.Add ("border " + box.x);
		box.onLedge += e => events.Add ("ledge " + box.x);
		Play ("run 20");
		box.xVel = 3;
		Play ("run 30");
		box.xVel = -3;
		Play ("run 40");
		// Collide-down fires once, at landing speed -6, though the box stays grounded afterward.
		// Collide-right fires at 104, 8 px short of the block at 112, and the left border at 0
		// stops the box at 8.
		Assert.Equal (new[]{ "down -6", "right 104", "border 8" }, events);
	}

	[Fact]
	public void ResterOnAnUpOrSideGravityKeepsNoSpeedThoughCollidersDoNotStopIt ()
	{
		Play ("map\n##########\n..........\n..........\n#........#\n##########\n\nplayer 24 16\n"
		+ "spawn Enemy 72 24 name=up gravity=1 gravityDir=0,1 isStopByCollider=False\nspawn Enemy 120 24 name=side gravity=1 gravityDir=1,0 isStopByCollider=False\nrun 40");
		Enemy up = Get<Enemy> ("up"), side = Get<Enemy> ("side");
		// Both come to rest 8 px from the tile they fall toward: up at 56 below the ceiling at 64,
		// and side at 136 beside the wall at 144. In each case the speed on that axis is held at
		// 0.
		Assert.Equal (new[]{ 0f, 56f, 0f, 136f }, new[]{ up.yVel, up.y, side.xVel, side.x });
	}

	[Fact]
	public void LedgeIsFoundAlongTheWalkWhereTheGroundEndsAndOnlyOnTheGround ()
	{
		// a platform x 48..112 with its top at y=48; the slime never turns its moveDir, the fish has no gravity
		Play ("map\n..........\n...####...\n..........\n##########\n\nplayer 136 16\n"
		+ "spawn EnemyUndeadSlime 88 48 name=slime\nspawn EnemyFish 88 48 name=fish");
		var slime = Get<Enemy> ("slime");
		var ledges = new List<float> ();
		slime.onLedge += e => ledges.Add (slime.x);
		Get<Enemy> ("fish").onLedge += e => ledges.Add (-1);
		Play ("run 120");
		// The slime reaches x 104, 8 px in from the platform's right end at 112, then 56 by its
		// left end at 48, then 104 again. The fish, with no gravity, raises no ledge, so no -1
		// appears.
		Assert.Equal (new[]{ 104f, 56f, 104f }, ledges);
	}

	[Fact]
	public void ZoneLoopsItsEventsAndPassesThenTheDeathZonePlaysOnceBeforeTheEnemyLeaves ()
	{
		Play (Floor + "player 280 16");
		var probe = new GameObject ("probe").AddComponent<ZoneProbe> ();
		probe.transform.position = new Vector3 (40, 16);
		Play ("run 72");
		Assert.Equal (new[]{ 2, 3 }, new[]{ probe.passes, probe.events.Count });
		Assert.InRange (probe.frame, 4, 9);
		// Setting frame to 7 raises that frame's emitProjectile event at once, taking the count
		// from 3 to 4 without running a frame.
		probe.frame = 7;
		Assert.Equal (new[]{ "emitProjectile" }, probe.events.Distinct ());
		Assert.Equal (4, probe.events.Count);
		probe.xVel = 1;
		probe.takeHit (3);
		// Once dead, the probe stays in zone 3 at x 40, though xVel is 1, and is still listed
		// after 12 frames. On the 13th frame abs_afterDie runs once and the probe leaves the list.
		// The death zone's end is not counted as a pass.
		Play ("run 12");
		Assert.Equal (new[]{ 3, 0, 40 }, new[]{ probe.state, probe.afterDie, (int)probe.x });
		Assert.Contains (probe, Game.Instance.entities);
		Play ("run 1");
		Assert.Equal (new[]{ 2, 1 }, new[]{ probe.passes, probe.afterDie });
		Assert.DoesNotContain (probe, Game.Instance.entities);
	}

	[Fact]
	public void PlayerHitEveryFrameByAThornLosesOneHpASecond ()
	{
		Play (Floor + "player 40 16\nspawn EnemyGuarder 40 16 thornCollider=16x16\nrun 100");
		// The player is hit at once and again a second later, so 100 frames on a thorn cost 2 of
		// its 10 points rather than one per frame.
		Assert.Equal (8, Player.health);
		Assert.True (Player.hit);
	}

	[Fact]
	public void FaceToPlayerTurnsOnlyPastItsDeadZone ()
	{
		Play (Floor + "player 120 16\nspawn Enemy 40 16 name=left\nspawn Enemy 88 16 name=near\nrun 1");
		var near = Get<Enemy> ("near");
		near.scaleX = -1;
		near.moveDir.x = -1;
		// The player at 120 is exactly 32 px away, so a dead zone of 32 keeps the facing and one
		// of 16 turns it. Given another entity as target, the enemy faces that entity instead.
		near.FaceToPlayer (32);
		Assert.Equal (new[]{ -1f, -1f }, new[]{ near.scaleX, near.moveDir.x });
		near.FaceToPlayer (16);
		Assert.Equal (new[]{ 1f, 1f }, new[]{ near.scaleX, near.moveDir.x });
		near.FaceToPlayer (0, Get<Enemy> ("left"));
		Assert.Equal (new[]{ -1f, -1f }, new[]{ near.scaleX, near.moveDir.x });
	}

	[Fact]
	public void ProjectileLivesItsDurationUnlessTheMapsBorderComesFirst ()
	{
		Play ("map\n" + new string ('.', 50) + "\n" + new string ('#', 50) + "\n\nplayer 792 16\n"
		+ "emit ProjectileTallBirdBullet name=long x=24 y=24\nemit ProjectileTallBirdBullet name=short x=600 y=24\nrun 179");
		var shot = Get<SimpleProjectile> ("long");
		Assert.True (shot.alive);
		// short starts 200 px from the right border at 800 and, at 3 px a frame, meets it long
		// before its 3 s run out.
		Assert.False (Get<SimpleProjectile> ("short").alive);
		// 3 s at 3 px/frame: about 540 px (a frame's rounding either way)
		Play ("run 2");
		Assert.False (shot.alive);
		Assert.InRange (shot.x, 561, 567);
	}

	[Fact]
	public void CrawlerLandsOnTheCeilingItRisesOntoAndGoesRoundItsEnd ()
	{
		// a ledge x 224..320 with its underside at y=48; the worm starts a tile below it
		Play ("map\n" + new string ('.', 24) + "\n..............######....\n" + new string ('.', 24) + "\n" + new string ('.', 24)
		+ "\n" + new string ('#', 24) + "\n\nplayer 40 16\nspawn EnemyWorm 232 24 name=below params=0,1\nrun 160");
		var worm = Get<Enemy> ("below");
		// y 72 with rotation 0 puts the worm upright on the ledge's top at 64.
		Assert.Equal (new[]{ 72f, 0f }, new[]{ worm.y, worm.rotation });
		Assert.InRange (worm.x, 224, 320);
	}

	[Fact]
	public void ShotSetDownInAWallOrFloorStepsOutUnlessItDiesOnCollision ()
	{
		// a wall x 400..416 from the floor (y=16) to y=64
		Play ("map\n" + new string ('.', 30) + string.Concat (Enumerable.Repeat ("\n" + new string ('.', 25) + "#....", 3))
		+ "\n" + new string ('#', 30) + "\n\nplayer 40 16\nemit ProjectileTreeFire name=tree x=390 y=42\n"
		+ "emit ProjectileStarFire owner=player name=star x=200 y=18\nrun 10");
		var tree = Get<SimpleProjectile> ("tree");
		var star = Get<SimpleProjectile> ("star");
		var fire = Game.Instance.entities.OfType<ProjectileFloorFire> ().Single ();
		// The tree fire ends at (384, 38), 16 px left of the wall at 400. The star, 2 px above the
		// floor top at 16, dies where it is at 18. The single floor fire stands at 26.
		Assert.Equal (new[]{ 384f, 38f, 18f, 26f }, new[]{ tree.x, tree.y, star.y, fire.y });
		Assert.False (star.alive);
	}
}
