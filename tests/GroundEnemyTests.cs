/*
 * runs walking, swimming, ambushing and crawling enemies through scripted scenes, each map and
 * spawn written into the test. The results are read back from the enemies' fields, the player's
 * health and the trace in lines. Several tests move the player partway through with
 * resetInitPosition to set off or stop an enemy's next behaviour
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the walking, swimming and ambushing enemies and the crawlers, each in a scene of its own
public class GroundEnemyTests : SceneTest
{
	/// <summary>
	/// gets the scene's trace lines; the ghost and guarder tests search them for sounds and camera
	/// shake
	/// </summary>
	private readonly List<string> lines = new List<string> ();

	public GroundEnemyTests ()
	{
		scene = new Scene (lines.Add);
	}

	private Player Player {
		// read afresh on each access from Game.Instance
		get { return Game.Instance.player; }
	}

	[Fact]
	public void TallBirdTurnsAtALedgeThenStopsAndShootsThePlayerInRange ()
	{
		// the bird's platform x 96..208 and the next one x 336..416, both with their top at y=48
		Play ("map\n..............................\n......#######........#####....\n..............................\n"
		+ "##############################\n\nplayer 456 16\nspawn EnemyTallBird 136 48 name=bird watchCollider=320x32\nrun 70");
		var bird = Get<EnemyTallBird> ("bird");
		// after 70 frames it has turned to scaleX -1 at 194, 14 px short of the platform's right
		// end at 208
		Assert.Equal (new[]{ -1f, 194f }, new[]{ bird.scaleX, bird.x });
		Play ("call player resetInitPosition 22 3\nrun 70");
		// after the player moves, 70 frames leave it in state 2 still at 194, with three bullets
		// out and the player down to health 9
		Assert.Equal (new[]{ 2f, 194f }, new[]{ bird.state, bird.x });
		Assert.Equal (3, Game.Instance.entities.OfType<ProjectileTallBirdBullet> ().Count ());
		Assert.Equal (9, Player.health);
	}

	[Fact]
	public void UndeadSlimeCollapsesIntoAHarmlessPuddleAndReforms ()
	{
		Play (Floor + "player 40 16\nspawn EnemyUndeadSlime 40 16 name=slime\nrun 1\ncall slime takeHit 3\nrun 200");
		var slime = Get<EnemyUndeadSlime> ("slime");
		// 200 frames after the hit it lies in state 4 under the player, who is still at health 9
		Assert.Equal (new[]{ 4, 9 }, new[]{ slime.state, Player.health });
		Play ("run 14");
		Assert.True (slime.alive);
		// by 14 frames later it is back in state 1 and has hurt the player once, down to 8
		Assert.Equal (new[]{ 1, 8 }, new[]{ slime.state, Player.health });
	}

	[Fact]
	public void FishSwimsWithoutGravityAndTurnsAtTheTunnelsWalls ()
	{
		Play ("map\n..........\n##########\n#........#\n##########\n\nplayer 72 48\nspawn EnemyFish 40 16 name=fish\nrun 1\ncall fish reset\nrun 29");
		var fish = Get<EnemyFish> ("fish");
		// the map's middle row is the tunnel; 30 frames in, the fish has turned to face left and
		// moved from 40 to 37 while y stays 24
		Assert.Equal (new[]{ -1f, 37f, 24f }, new[]{ fish.scaleX, fish.x, fish.y });
		Play ("run 120");
		// 120 frames later it has turned again and moved on to 116
		Assert.Equal (new[]{ 1f, 116f }, new[]{ fish.scaleX, fish.x });
	}

	[Fact]
	public void GhostStrikesThenItsShieldBlocksHitsFromTheFrontForFiveSeconds ()
	{
		Play (Floor + "player 152 16\nspawn EnemyGhost 56 16 name=ghost canAttackCollider=64x32 damageCollider=80x32\nrun 90");
		var ghost = Get<EnemyGhost> ("ghost");
		// after 90 frames the ghost is in state 5 and the player, 96 px away, has taken one hit
		Assert.Equal (new[]{ 5, 9 }, new[]{ ghost.state, Player.health });
		Player.scaleX = -1;
		ghost.takeHit (1);
		// with the player facing -1 the hit leaves health at 3, and after flipping to 1 the next
		// hit takes it to 2
		Assert.Equal (3, ghost.health);
		Play ("run 1");
		Player.scaleX = 1;
		ghost.takeHit (1);
		Assert.Equal (2, ghost.health);
		// both hits play the sound, blocked or not
		Assert.Equal (2, lines.Count (line => line.EndsWith ("sound Tortoise_hit")));
		Play ("run 298");
		Assert.Equal (5, ghost.state);
		Play ("run 1");
		// state 5 lasts through 298 more frames and gives way to 2 on the frame after
		Assert.Equal (2, ghost.state);
	}

	[Fact]
	public void HauntedChairWakesChasesAndStrikesThenSleepsWhenThePlayerLeaves ()
	{
		Play (Floor + "player 232 16\nspawn EnemyHauntedChair 104 16 name=chair watchCollider=160x32 canAttackCollider=40x32 ruaCollider=48x32\nrun 1");
		var chair = Get<EnemyHauntedChair> ("chair");
		Assert.Equal (1, chair.state);
		Play ("call player resetInitPosition 11 1\nrun 50");
		// 50 frames after the player moves in, the chair is in state 4 at 160 and the player is
		// down to health 9
		Assert.Equal (new[]{ 4, 9 }, new[]{ chair.state, Player.health });
		Assert.Equal (160, chair.x);
		Play ("call player resetInitPosition 19 1\nrun 40");
		Assert.Equal (1, chair.state);
		// once the player moves off to the second place, 40 frames bring it back to state 1 and it
		// no longer takes hits from the player
		Assert.True (chair.isIgnorePlayerHitBySelf);
	}

	[Fact]
	public void GuarderThrustsShakesTheCameraAndIgnoresAHitFromNothing ()
	{
		Play (Floor + "player 184 16\nspawn EnemyGuarder 152 16 name=guarder canAttackCollider=64x32 thornCollider=16x16\nrun 30");
		var guarder = Get<EnemyGuarder> ("guarder");
		// after 30 frames it is in state 3 with the camera shaken, and the player, 32 px away,
		// still has health 10
		Assert.Equal (new[]{ 3, 10 }, new[]{ guarder.state, Player.health });
		Assert.Contains (lines, line => line.EndsWith (" screenShake 4 0.6"));
		// takeHit returns false and health stays 3
		Assert.False (guarder.takeHit (5));
		Assert.Equal (3, guarder.health);
	}

	[Fact]
	public void UnicornFacesThePlayerLeapsThenBreaksUprightAndTrotsOnOutOfRange ()
	{
		Play (Floor + "player 56 16\nspawn EnemyUnicorn 88 16 name=unicorn canAttackCollider=96x32\nrun 1");
		var unicorn = Get<EnemyUnicorn> ("unicorn");
		// on the first frame it has turned left toward the player at 56, entered state 2 and risen
		// 6 px to 30
		Assert.Equal (new[]{ 2f, -1f, 30f }, new[]{ unicorn.state, unicorn.scaleX, unicorn.y });
		Play ("run 20");
		// 20 frames later it is in state 3 at 74, 14 px toward the player, back at y 24 with no z
		// rotation on its sprite
		Assert.Equal (new[]{ 3f, 74f, 24f, 0f }, new[]{ unicorn.state, unicorn.x, unicorn.y, unicorn.currentSprite.transform.localRotation.z });
		Play ("call player resetInitPosition 18 1\nrun 30");
		Assert.Equal (1, unicorn.state);
	}

	[Fact]
	public void FrogHopsInPlaceOrLeapsToThePlayersX ()
	{
		// two empty rows go on top of Floor to leave room for the leap
		Play (Floor.Replace ("map\n", "map\n....................\n....................\n") + "player 168 16\nspawn EnemyFrog 104 16 name=frog canAttackCollider=160x32\nspawn EnemyFrog 296 16 name=alone\nrun 82");
		var frog = Get<EnemyFrog> ("frog");
		Assert.Equal (3, frog.state);
		// 64 px over 10.2 frames up and 8 down to the player's y + 20
		Assert.Equal (3.52f, frog.xVel, 2);
		Play ("run 19");
		Assert.Equal (1, frog.state);
		// 19 frames later it has landed in state 1 at 174.3, while the frog with no collider has
		// stayed at 296
		Assert.Equal (174.3f, frog.x, 1);
		Assert.Equal (296, Get<EnemyFrog> ("alone").x);
	}

	[Fact]
	public void WormGoesRoundABlocksCorners ()
	{
		Play ("map\n................\n.....###........\n................\n################\n\nplayer 232 16\nspawn EnemyWorm 104 48 name=worm");
		var worm = Get<EnemyWorm> ("worm");
		var turns = new List<float> ();
		for (int i = 0; i < 130; i++) {
			Play ("run 1");
			// a rotation is added only when it differs from the last one, so turns lists each
			// orientation once in order
			if (turns.Count == 0 || turns.Last () != worm.rotation) {
				turns.Add (worm.rotation);
			}
		}
		// four quarter turns and back to 0: once round the block, ending on top again with gravity
		// down at y 56
		Assert.Equal (new[]{ 0f, 90f, 180f, 270f, 0f }, turns);
		Assert.Equal (Vector3.down, worm.gravityDir);
		Assert.Equal (56, worm.y);
	}

	[Fact]
	public void WormSetOnASideWallCrawlsDownItAndOnUnderTheBlock ()
	{
		Play ("map\n................\n.....###........\n.....###........\n.....###........\n................\n################\n\n"
		+ "player 232 16\nspawn EnemyWorm 72 72 name=side params=1,0\nrun 100");
		var side = Get<EnemyWorm> ("side");
		Assert.Equal (Vector3.up, side.gravityDir);
		// params 1,0 start it on the block's left face; 100 frames later it is under the block
		// with gravity up, at y 24
		Assert.Equal (24, side.y);
	}

	[Fact]
	public void CrawlersReverseAtLedgesAndWallsOnFloorAndCeilingAndKeepTheFloorWithoutParams ()
	{
		// a 4-tile block x 80..144 (y 32..48), walls on the floor at x 64..80 (up to the block's left end) and 224..240
		Play ("map\n................\n.....####.......\n....#.........#.\n################\n\nplayer 24 16\n"
		+ "spawn EnemyCrawler 88 48 name=top params=0,-1,1,0,1,0\nspawn EnemyCrawler 104 16 name=under params=0,1,-1,0,1,180\n"
		+ "spawn EnemyCrawler 184 16 name=plain\nrun 1\ncall plain reset\nrun 99");
		var top = Get<EnemyCrawler> ("top");
		var under = Get<EnemyCrawler> ("under");
		var plain = Get<EnemyCrawler> ("plain");
		// after 100 frames top is at 133,56 heading left and flipped in y
		Assert.Equal (new[]{ 133f, 56f, -1f, -1f }, new[]{ top.x, top.y, top.moveDir.x, top.scaleY });
		Assert.Equal (new[]{ 122f, 24f, 1f }, new[]{ under.x, under.y, under.moveDir.x });
		// under ends at 122,24 heading right, and plain, with no params, at 198,24 heading left
		Assert.Equal (new[]{ 198f, 24f, -1f }, new[]{ plain.x, plain.y, plain.moveDir.x });
	}
}
