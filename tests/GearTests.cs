/*
 * checks the saw, spike ball, platforms, spring, balloon zone, single sprite and simple gear by
 * placing them in a scripted scene and reading their fields and the trace. Count, Pieces and the
 * hand-wired event handlers turn that output into values that can be compared. Counts and the
 * trace come from lines, which the constructor gives to the scene for each test
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the gears and platforms: saw, spike ball, platforms and their track, spring, hint balloon, fading decor
public class GearTests : SceneTest
{
	/// <summary>
	/// gets each trace line the scene reports; Count and the event tests read it
	/// </summary>
	private readonly List<string> lines = new List<string> ();
	/// <summary>
	/// seven empty rows over a floor row, 20 tiles wide, leaving room for vertical tracks and jumps
	/// </summary>
	private const string Tall = "map\n....................\n....................\n....................\n....................\n"
	                            + "....................\n....................\n....................\n####################\n\n";

	public GearTests ()
	{
		scene = new Scene (lines.Add);
	}

	private int Count (string text)
	{
		// counts lines that contain text anywhere, so "buff 13" also matches "player buff 13"
		return lines.Count (line => line.Contains (text));
	}

	// the sprites under a part, by position
	private static string[] Pieces (Transform root)
	{
		// sorting by x + y puts a horizontal track's pieces left to right and a vertical one's
		// bottom to top; each child must carry a tk2dSprite or GetComponent returns null and the
		// call throws
		return Enumerable.Range (0, root.childCount).Select (i => root.GetChild (i)).OrderBy (t => t.position.x + t.position.y)
			.Select (t => t.GetComponent<tk2dSprite> ().spriteName + "@" + t.position.x + "," + t.position.y).ToArray ();
	}

	[Fact]
	public void SawSpinsAndShuttlesOverTheTrackItDraws ()
	{
		// the same sprite bindings are appended to both saws, so only their params differ
		const string parts = " spriteHead=in:transPointRoot spriteCenter=in:transPointRoot spriteEnd=in:transPointRoot";
		Play (Floor + "player 300 16\nspawn GearSaw 48 16 name=saw params=10,1,1,0,0,4" + parts + "\nspawn GearSaw 200 16 name=still" + parts + "\nrun 10");
		GearSaw saw = Get<GearSaw> ("saw"), still = Get<GearSaw> ("still");
		Assert.Equal (100, saw.currentSprite.transform.rotation.eulerAngles.z, 1);
		Assert.Equal (240, still.currentSprite.transform.rotation.eulerAngles.z, 1);
		// 10 frames take the saw from 48 to 66
		Assert.Equal (66, saw.x);
		var track = Enumerable.Range (0, saw.transPointRoot.childCount).Select (i => saw.transPointRoot.GetChild (i).position.x).OrderBy (x => x);
		// five track points 16 px apart, from 56 to 120
		Assert.Equal (new float[]{ 56, 72, 88, 104, 120 }, track);
		Play ("run 60");
		// 60 frames later it is at 114, while the saw spawned without params has not moved
		Assert.Equal (114, saw.x);
		Assert.Equal (200, still.x);
	}

	[Fact]
	public void SpikeBallPatrolsItsSegmentAndHurtsOnContact ()
	{
		Play (Floor + "player 72 16\nspawn GearSpikeBall 120 16 name=ball params=2,3,-1,0,0,0,2\nspawn GearSpikeBall 24 32 name=hook");
		var ball = Get<GearSpikeBall> ("ball");
		var xs = new List<float> ();
		for (int i = 0; i < 60; i++) {
			Play ("run 1");
			xs.Add (ball.x);
		}
		// over 60 frames it covers x 70 to 122, starting from its spawn at 120
		Assert.Equal (70, xs.Min ());
		Assert.Equal (122, xs.Max ());
		// the player at 72 lies inside that range, yet only one hit in the 60 frames is logged
		Assert.Equal (1, Count ("player hit 1"));
		// with no params the collider's centre sits at 16,32, 8 px left of its spawn x of 24
		Assert.Equal (new Vector3 (16, 32), Get<GearSpikeBall> ("hook").selfCollider.bounds.center);
	}

	[Fact]
	public void MobilePlatformHidesItsTrackAndItsSpikesHurtThePlayerOnceASecond ()
	{
		Play (Floor + "player 136 48\nspawn GearMobilePlatform 136 32 name=spiky params=1,2,1,0,0,0 spikeCollider=16x16 decorTrack=parts\nrun 125");
		var spiky = Get<GearMobilePlatform> ("spiky");
		Assert.False (spiky.decorTrack.gameObject.activeSelf);
		Assert.Equal (139, spiky.x);
		// three hits in 125 frames while the player stands on the spikes
		Assert.Equal (3, Count ("player hit 1"));
	}

	[Fact]
	public void TrackIsDrawnWithHeadBodyPiecesAndTail ()
	{
		Play (Tall + "player 300 16\nspawn GearDynamicPlatform 40 32 name=across params=1,4,1,0,0,0 decorTrack=parts\n"
		+ "spawn GearDynamicPlatform 200 32 name=up params=0,0,0,1,3,1 decorTrack=parts\nrun 1");
		// across (params 1,4,1) draws head 3 at 40, three body pieces 4 and tail 6 at 104: five
		// pieces 16 px apart at y 40, 8 px above its spawn y
		Assert.Equal (new[] { "GearDynamicPlatform 3@40,40", "GearDynamicPlatform 4@56,40", "GearDynamicPlatform 4@72,40",
			"GearDynamicPlatform 4@88,40", "GearDynamicPlatform 6@104,40"
		}, Pieces (Get<GearDynamicPlatform> ("across").decorTrack.transform));
		// up (params 0,0,0,1,3,1) draws four pieces upward from y 40 to 88 with sprites 2, 5, 5
		// and 1, so vertical tracks use other sprite names
		Assert.Equal (new[] { "GearDynamicPlatform 2@200,40", "GearDynamicPlatform 5@200,56", "GearDynamicPlatform 5@200,72",
			"GearDynamicPlatform 1@200,88"
		}, Pieces (Get<GearDynamicPlatform> ("up").decorTrack.transform));
	}

	[Fact]
	public void SpringBouncesThePlayerWhoLandsOnItAndIgnoresOthers ()
	{
		// the player falls onto the spring at 72 and the bird onto the other at 136; only spring
		// is reset
		Play (Tall + "player 72 64\nspawn GearSpring 72 16 name=spring params=12\nspawn GearSpring 136 16 name=other\nspawn EnemyTallBird 136 48 name=bird\nrun 1\ncall spring reset\nrun 7");
		GearSpring spring = Get<GearSpring> ("spring"), other = Get<GearSpring> ("other");
		var player = Get<Player> ("player");
		Assert.Equal (1, Count ("player buff 13"));
		// the static jump speed takes the first param, 12
		Assert.Equal (12, GearSpring.curSpringJumpSpeed);
		Assert.Equal (EntityState.State1, spring.state);
		Play ("run 11");
		// 11 frames later the player is at y 102 and the spring is still in State1; it returns to
		// Normal 2 frames after that
		Assert.Equal (36 + 66, player.y);
		Assert.Equal (EntityState.State1, spring.state);
		Play ("run 2");
		Assert.Equal (EntityState.Normal, spring.state);
		Assert.Equal (EntityState.Normal, other.state);
		// "buff 13" appears once in the whole trace, so the bird landing on other gives nothing
		Assert.Equal (1, Count ("buff 13"));
	}

	[Fact]
	public void BalloonZoomReleasesOneRisingTipBalloonThenNoneForTenSeconds ()
	{
		Play (Tall + "player 104 48\nspawn BalloonZoom 104 16 name=zone params=105,dash\nrun 20");
		Assert.Equal (40, Get<Player> ("player").y);
		// the balloon is released at 104,56 and is 14 px higher by frame 20
		Assert.Equal (56 + 14, Game.Instance.entities.Single (e => e.name == "TipBalloon").y);
		// each pass moves the player away, waits, brings them back and runs 10 frames; the first
		// pass runs to frame 590 and the second to frame 620
		foreach (var wait in new[]{ 560, 20 }) {
			Play ("call player resetInitPosition 2 1\nrun " + wait + "\ncall player resetInitPosition 6 3\nrun 10");
		}
		// the return at frame 580 releases nothing, and the one at frame 610 releases a balloon at
		// f=616, 610 frames after the first release
		Assert.Equal (new[]{ "f=6 tip balloon TipBalloon 105 at 104,56", "f=616 tip balloon TipBalloon 105 at 104,56" }, lines.Where (line => line.Contains ("tip balloon")));
	}

	[Fact]
	public void SingleSpriteFadesWithThePlayersDistanceAndTakesItsSpriteFromParams ()
	{
		Play (Floor + "player 24 16\nspawn GearSingleSprite 120 16 name=near\nspawn GearSingleSprite 184 16 name=far params=Pillar,1,-1\nrun 1");
		GearSingleSprite near = Get<GearSingleSprite> ("near"), far = Get<GearSingleSprite> ("far");
		var alphas = new List<float> ();
		foreach (var d in new[]{ 0, 100, 150 }) {
			Get<Player> ("player").x = 120 - d;
			Play ("run 1");
			alphas.Add (near.alpha);
		}
		// at distances 0, 100 and 150 from near the alpha is 1, 0.5 and 0
		Assert.Equal (new[]{ 1f, 0.5f, 0f }, alphas);
		Assert.Equal ("GearSpike", near.currentSprite.spriteName);
		Assert.Equal ("Pillar", far.currentSprite.spriteName);
		// far's params give its sprite name Pillar, collection index 1 and scaleX -1; near, with
		// none, shows GearSpike
		Assert.Same (CollectionManager.Instance.collectionDataList [1], far.currentSprite.Collection);
		Assert.Equal (-1, far.scaleX);
	}

	[Fact]
	public void GearTileStopsEntitiesAndCarriesWhatStandsOnIt ()
	{
		Play (Tall + "player 40 16\nspawn GearDynamicPlatform 104 16 name=block\nspawn GearSpring 72 16 name=spring\n"
		+ "spawn GearDynamicPlatform 200 16 name=lift params=0,0,0,1,3,1 decorTrack=parts\nrun 1");
		var player = Get<Player> ("player");
		var lift = Get<GearDynamicPlatform> ("lift");
		player.xVel = 2;
		Play ("run 30");
		// at 2 px/frame the player walks past the spring at 72 and stops at 88, 16 px short of the
		// block at 104
		Assert.Equal (88, player.x);
		player.x = 200;
		player.y = lift.y + 16;
		Play ("run 5");
		Assert.Equal (60, lift.y);
		// over 5 frames the lift climbs to 60 and carries the player with it, still 16 px above
		Assert.Equal (lift.y + 16, player.y);
	}

	[Fact]
	public void TopInIsOnlyForWhatComesFromAbove ()
	{
		Play (Tall + "player 40 80\nspawn SimpleGear 40 16 name=pad\nspawn SimpleGear 104 16 name=side\nspawn SimpleGear 168 48 name=roof\nrun 1");
		var player = Get<Player> ("player");
		var counts = new Dictionary<string, int> ();
		foreach (var name in new[]{ "pad", "side", "roof" }) {
			var gear = Get<SimpleGear> (name);
			// foreach gives each pass a new name, so each handler keys its own counts
			gear.onIn += e => counts [name + " in"] = counts.GetValueOrDefault (name + " in") + 1;
			gear.onTopIn += e => counts [name + " top"] = counts.GetValueOrDefault (name + " top") + 1;
			gear.onBottomIn += e => counts [name + " bottom"] = counts.GetValueOrDefault (name + " bottom") + 1;
		}
		Play ("run 40");
		player.xVel = 2;
		Play ("run 40");
		player.xVel = 0;
		player.x = 168;
		player.yVel = 7;
		Play ("run 10");
		// the dictionaries must hold the same keys and values: falling onto pad raises in and top,
		// walking into side only in, and jumping up into roof in and bottom
		Assert.Equal (new Dictionary<string, int> { { "pad in", 1 }, { "pad top", 1 }, { "side in", 1 }, { "roof in", 1 }, { "roof bottom", 1 } }, counts);
	}
}
