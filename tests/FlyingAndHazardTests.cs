/*
 * drives whole scenes through scripts passed to Play and checks the fliers, phantoms and boss
 * props by the positions, states, health and trace lines they leave afterwards. Every test builds
 * its scene on the lines list, so the trace of one test never shows up in another. Frame counts
 * add up across the Play calls of a test, and the trace's f= numbers count them from the first
 * frame
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the flying enemies, the track hazards and the boss phantoms and props
public class FlyingAndHazardTests : SceneTest
{
	/// <summary>
	/// gets every trace line the scene reports, in order; assertions search it by whole line or by
	/// substring
	/// </summary>
	private readonly List<string> lines = new List<string> ();
	private const string Room = "map\n##########\n#........#\n#........#\n#........#\n#........#\n#........#\n##########\n\n";

	public FlyingAndHazardTests ()
	{
		// the scene reports each trace line through lines.Add, so that list is filled only while
		// Play runs
		scene = new Scene (lines.Add);
	}

	/// <summary>
	/// steps one frame per call and samples the state after each one, so states[i] is the state i +
	/// 1 frames after the call began; the frames it runs add to the scene's frame count like any
	/// other run
	/// </summary>
	private List<int> States (Entity entity, int frames)
	{
		var states = new List<int> ();
		for (int i = 0; i < frames; i++) {
			Play ("run 1");
			states.Add (entity.state);
		}
		return states;
	}

	[Fact]
	public void FatBirdFloatsUpThenDivesThroughThePlayerInItsDashPose ()
	{
		Play (Floor + "player 200 24\nspawn EnemyFatBird 104 24 name=bird watchCollider=240x64\nrun 90");
		var bird = Get<EnemyFatBird> ("bird");
		// after 90 frames the bird hovers 30 px above its spawn y of 24
		Assert.Equal (new Vector2 (104, 54), new Vector2 (bird.x, bird.y));
		var states = States (bird, 66);
		// states 1, 2 and 1 at the 1st, 34th and 66th sampled frames give a rise, a dive and a
		// return to rest within the 66 frames
		Assert.Equal (1, states [0]);
		Assert.Equal (2, states [33]);
		Assert.Equal (1, states [65]);
		// 80 px past the player along the dive
		Assert.Equal (276.36f, bird.x, 1);
		Assert.Equal (0.14f, bird.y, 1);
	}

	[Fact]
	public void GrimaceBouncesOffWallsHomesOnThePlayerAndIsHarmlessAsAPhantom ()
	{
		Play (Room + "player 24 24\nspawn EnemyGrimace 104 56 name=drifter\nspawn EnemyGrimace 72 24 name=hunter watchCollider=120x32\nrun 1");
		var drifter = Get<EnemyGrimace> ("drifter");
		// 0.7071 is 1/√2, so the free drifter starts on a diagonal at speed 1
		Assert.Equal (0.7071f, Mathf.Abs (drifter.xVel), 3);
		Assert.Equal (0.7071f, Mathf.Abs (drifter.yVel), 3);
		var hunter = Get<EnemyGrimace> ("hunter");
		// the player at 24,24 lies level with the hunter at 72,24, so its homing speed of 1 is all
		// in x, toward the left
		Assert.Equal (-1f, hunter.xVel, 2);
		// both components are forced positive; after 60 frames both being negative means it
		// bounced off a wall in x and one in y
		drifter.xVel = 0.7071f;
		drifter.yVel = 0.7071f;
		Play ("run 60");
		Assert.True (drifter.xVel < 0 && drifter.yVel < 0);
		Play ("emit ProjectilePlayerHammerRect x=" + hunter.x + " y=" + hunter.y + "\nrun 1");
		// health stays 3 with the hammer on it until its state is forced to 2, and the frame after
		// that takes one point
		Assert.Equal (3, hunter.health);
		hunter.state = 2;
		Play ("run 1");
		Assert.Equal (2, hunter.health);
	}

	[Fact]
	public void GyroChasesThenPunchesWithTwoHandsThatComeBack ()
	{
		Play (Floor + "player 200 24\nspawn EnemyGyro 40 24 name=gyro watchCollider=320x48 canAttackCollider=48x32\nrun 12");
		var gyro = Get<EnemyGyro> ("gyro");
		// from its start 4 px left of and above the tile's centre, 2 px/frame toward the player
		Assert.Equal (new Vector2 (60, 24), new Vector2 (gyro.x, gyro.y));
		var states = States (gyro, 110);
		// 110 frames later it stands at 170, 30 px short of the player at 200
		Assert.Equal (170f, gyro.x);
		Assert.True (states.IndexOf (2) < states.IndexOf (4));
		Assert.Equal (1, states [states.LastIndexOf (4) + 1]);
		// joined into one string so that fragments such as "x=144 y=24" can match without knowing
		// the rest of the line
		var trace = string.Join ("\n", lines);
		foreach (var seen in new[]{ "emit ProjectileGyroHand at 160,24", "x=144 y=24", "x=196 y=24", "ProjectileGyroHand die at 180,24" }) {
			Assert.Contains (seen, trace);
		}
	}

	[Fact]
	public void StatueShuttlesAndAHitFreezesItForTwoSecondsWithoutHurtingIt ()
	{
		Play (Floor + "player 300 24\nspawn EnemyStatue 24 40 name=statue params=1,4,1,0,0,0\nrun 66");
		var statue = Get<EnemyStatue> ("statue");
		// 66 frames carry it from 24 to 88, 64 px along its track
		Assert.Equal (88f, statue.x);
		Play ("call statue takeHit 3\nrun 119");
		// 119 frames after the hit it is still at 88 in state 2, and its health is still 3
		Assert.Equal (new Vector3 (88, 2, 3), new Vector3 (statue.x, statue.state, statue.health));
		Play ("call statue takeHit 3\nrun 2");
		// two frames after a second hit it is back in state 1 and 1 px on, at 87, so the hit taken
		// in state 2 does not hold it there
		Assert.Equal (new Vector2 (87, 1), new Vector2 (statue.x, statue.state));
	}

	[Fact]
	public void SpiderDropsAndClimbsOnItsThreadPausesWithTheGameAndDiesWhereItsBodyIs ()
	{
		Play (Floor + "player 300 24\nspawn EnemySpider 200 56 name=spider params=1,3\nrun 90");
		var spider = Get<EnemySpider> ("spider");
		Assert.Equal (-52f, spider.currentSprite.transform.localPosition.y);
		Assert.Equal (3f, spider.line.scale.y);
		Play ("call Game.Instance set_Paused True\nrun 30\ncall Game.Instance set_Paused False\nrun 45");
		// 45 unpaused frames move the body from -52 to -28, 24 px up the thread
		Assert.Equal (-28f, spider.currentSprite.transform.localPosition.y);
		Play ("run 45\ncall spider die");
		// 90 + 30 + 45 + 45 = 210 frames; it dies at its body's place, 4 px above its spawn y of
		// 56
		Assert.Contains ("f=210 spider die at 200,60", lines);
	}

	[Fact]
	public void GhostFacesThePlayerFadesInWhileGlidingAndVanishesOnSpread ()
	{
		Play (Floor + "player 24 24\nspawn EnemyBossGhost 200 40 name=ghost\nrun 1");
		var ghost = Get<EnemyBossGhost> ("ghost");
		// the player at x 24 is to its left, so it flips to a negative scaleX
		Assert.True (ghost.scaleX < 0);
		int arrived = 0;
		// the callback counts arrivals, so arrived shows that it fired exactly once
		ghost.moveTo (new Vector3 (100, 50), () => arrived++);
		Play ("run 30");
		Assert.Equal (1f, ghost.alpha);
		Play ("run 90");
		Assert.Equal (new Vector2 (100, 50), new Vector2 (ghost.x, ghost.y));
		Assert.Equal (1, arrived);
		ghost.spread (Vector3.zero);
		Play ("run 18");
		Assert.False (ghost.gameObject.activeSelf);
	}

	[Fact]
	public void FireSkullStoneSlidesToAStopAndTurnsAtALedge ()
	{
		// the one-row block sits on the floor row; stone starts on the floor and ledge on the
		// block, and only ledge is reset
		Play ("map\n..........\n.....###..\n##########\n\nspawn EnemyBossFireSkullStone 24 24 name=stone\nspawn EnemyBossFireSkullStone 104 40 name=ledge\nrun 1\ncall ledge reset");
		var stone = Get<EnemyBossFireSkullStone> ("stone");
		var ledge = Get<EnemyBossFireSkullStone> ("ledge");
		stone.xVel = 3;
		ledge.xVel = 3;
		Play ("run 20");
		Assert.Equal (0f, stone.xVel);
		// from x 24 at 3 px/frame it comes to a stop after sliding roughly 21 to 31 px
		Assert.InRange (stone.x, 45, 55);
		Assert.Equal (-1f, ledge.scaleX);
	}
}
