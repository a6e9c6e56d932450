/*
 * Plays the boss through scripted rooms, stepping frames with "run N" and reading its state
 * number, x, alpha and both sides' health. The states the tests follow are 1 asleep, 0 picking a
 * move, 41 to 43 a dash, 11 to 13, 21 to 23 and 31 to 34 its three attacks, and 340 and 341 a dash
 * to the wall. A player 144 px away draws the dash, and one 48 px away draws an attack.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// the Evil Commander: its sleep, its three attacks and its dash, driven by its command table
public class BossTests : SceneTest
{
	// a 30-tile room with walls and a floor two tiles thick
	private static readonly string Room = "map\n" + new string ('#', 30) + "\n" + string.Concat (Enumerable.Repeat ("#" + new string ('.', 28) + "#\n", 8))
	                                      + new string ('#', 30) + "\n" + new string ('#', 30) + "\n\n";

	private BossEvilCommander boss;

	private void Start (int playerX, int bossX, string then)
	{
		Play (Room + "player " + playerX + " 32\nspawn BossEvilCommander " + bossX + " 48 name=boss watchCollider=320x32 canAttackCollider=64x32"
		+ " hackCollider=96x32 maxHealth=20 selfCollider=16x32\n");
		boss = Get<BossEvilCommander> ("boss");
		Play (then);
	}

	// the boss picks this attack as it wakes, facing the player
	private void Attack (int state)
	{
		// After 121 frames the sleep is over; setting the state forces one attack in place of the
		// boss's own pick among 11, 21 and 31, with the boss already facing the player 48 px to
		// its left.
		Start (200, 248, "run 121\ncall boss FaceToPlayer 32\nset boss state=" + state + "\n");
	}

	private void RunUntil (Func<bool> done)
	{
		// Capped at 600 frames, so a condition that is never met fails the assert instead of
		// hanging the test.
		for (int i = 0; i < 600 && !done (); i++) {
			Play ("run 1");
		}
		Assert.True (done ());
	}

	private static T[] All<T> ()
	{
		// An array snapshot, so the tests can keep reading the same projectiles frames later.
		return Game.Instance.entities.OfType<T> ().ToArray ();
	}

	[Fact]
	public void SleepsTwoSecondsThenDashesInvisiblyAtAFarPlayerOrAttacksANearOne ()
	{
		Start (216, 360, "set player inControl=false\nrun 119");
		Assert.Equal (1, boss.state);
		Play ("run 60");
		Assert.Equal (0, boss.state);
		Play ("set player inControl=true\nrun 1");
		Assert.Equal (41, boss.state);
		Assert.False (boss.takeHit (1));
		Play ("run 15");
		Assert.Equal (42, boss.state);
		Assert.Equal (0f, boss.alpha);
		Assert.Equal (335f, boss.x);
		RunUntil (() => boss.state == 43);
		Assert.False (boss.takeHit (1));
		Assert.True (Entity.overlaps (boss.selfCollider.bounds, Game.Instance.player.selfCollider.bounds));
		// The strike lands on the 11th frame after state 43 begins: health is still 10 after 10
		// frames and 9 after 11.
		Play ("run 10");
		Assert.Equal (10, Game.Instance.player.health);
		Play ("run 1");
		Assert.Equal (9, Game.Instance.player.health);
		Assert.Equal (20, boss.health);
		scene = new Scene ();
		Start (200, 248, "run 121");
		RunUntil (() => boss.state != 0);
		Assert.Contains (boss.state, new[]{ 11, 21, 31 });
		Assert.Equal (-1f, boss.moveDir.x);
	}

	[Fact]
	public void CounterStanceParriesFrontHitsThenStrikes ()
	{
		Attack (11);
		Play ("run 20");
		Assert.Equal (12, boss.state);
		// Whether the hit is parried follows the player's scaleX: at its starting facing the hit
		// is blocked, and at -1 it lands.
		boss.takeHit (1);
		Assert.Equal (20, boss.health);
		Game.Instance.player.scaleX = -1;
		boss.takeHit (1);
		Assert.Equal (19, boss.health);
		Play ("run 32");
		Assert.Equal (13, boss.state);
		Assert.Equal (9, Game.Instance.player.health);
		RunUntil (() => boss.state == 0);
	}

	[Fact]
	public void SwingLeavesFiresThenJavelinsThenDashesToTheWall ()
	{
		Attack (21);
		Play ("run 8");
		var fires = All<ProjectileEvilFire> ();
		// Ten fires 16 px apart, running from 232, which is 16 px in front of the boss at 248,
		// left to 88.
		Assert.Equal (Enumerable.Range (0, 10).Select (i => 232f - 16 * i), fires.Select (f => f.x));
		Assert.All (fires, f => Assert.Equal (0f, f.alpha));
		Play ("run 26");
		Assert.Equal (23, boss.state);
		var javelins = All<ProjectileEvilJavelin> ();
		Assert.Equal (5, javelins.Length);
		Assert.All (javelins, j => Assert.Equal (new Vector2 (248, 144), new Vector2 (j.x, j.y)));
		Play ("run 1");
		Assert.Equal (4, javelins.Count (j => j.x == 248));
		Play ("run 3");
		Assert.Equal (new[]{ 1f, 0f }, fires.Take (2).Select (f => f.alpha));
		Play ("run 9");
		Assert.Equal (1f, fires [1].alpha);
		Play ("run 22");
		Assert.Equal (8, Game.Instance.player.health); // the fire under the player, once the hack's safe second is over
		RunUntil (() => boss.state == 340);
		Assert.Empty (All<ProjectileEvilJavelin> ());
		Assert.Equal (7, Game.Instance.player.health);
		Assert.Equal (0f, boss.alpha);
		RunUntil (() => boss.state == 341);
		// x 24 is 8 px off the wall tile's edge at 16, so the boss's 16-px-wide selfCollider meets
		// the wall.
		Assert.Equal (24f, boss.x);
		Assert.Equal (1f, boss.alpha);
		Play ("run 11");
		Assert.Equal (91, boss.state);
		Play ("run 61");
		Assert.Equal (0, boss.state);
	}

	[Fact]
	public void GuardLightReleasesBallsAndTheBossChasesUntilTheyAreGone ()
	{
		Attack (31);
		Play ("run 14");
		var light = All<ProjectileEvilLight> ().Single ();
		Assert.Equal (new Vector2 (276, 80), new Vector2 (light.x, light.y));
		RunUntil (() => boss.state == 33 && boss.alpha == 0);
		RunUntil (() => !light.alive);
		Assert.Equal (34, boss.state);
		Assert.Equal (6, All<ProjectileEvilBall> ().Length);
		Play ("run 1");
		Assert.Equal (9, Game.Instance.player.health);
		Play ("run 118");
		Assert.NotEqual (340, boss.state);
		Play ("run 1");
		Assert.Empty (All<ProjectileEvilBall> ());
		// The balls last 120 frames after the light dies, and the boss reaches 340 in the same
		// frame they go.
		Assert.Equal (340, boss.state);
	}

	[Fact]
	public void CommandsCompleteByFramesLoopsTimeOrForce ()
	{
		Start (200, 248, "run 1");
		// Ten calls leave the boss in 22 at frame 130; the 11th completes the command and sets
		// state 23, its last argument.
		var frames = new CmdBossC (boss, 8, 23);
		boss.state = 22;
		for (int i = 0; i < 10; i++) {
			frames.Excute ();
		}
		Assert.Equal (new[]{ 22, 130 }, new[]{ boss.state, boss.frame });
		frames.Excute ();
		Assert.Equal (23, boss.state);
		Assert.Equal (5, All<ProjectileEvilJavelin> ().Length);
		var loops = new CmdBossC (boss, 8, 24).ExcuteLoopMax (4);
		for (int i = 0; i < 23; i++) {
			loops.Excute ();
		}
		Assert.Equal (23, boss.state);
		loops.Excute ();
		Assert.Equal (24, boss.state);
		// The loop limit is out of reach, so only LastTime(1) ends the command, at call 60 or 61.
		var timed = new CmdBossC (boss, 8, 25).ExcuteLoopMax (int.MaxValue).LastTime (1);
		for (int i = 0; i < 59; i++) {
			timed.Excute ();
		}
		Assert.Equal (24, boss.state);
		timed.Excute ();
		timed.Excute ();
		Assert.Equal (25, boss.state);
		// paced by the clock: 30 frames a second through the zone's 12 frames
		var paced = new CmdBossC (boss, 8, 32).UseAniTimeCtrl (30);
		boss.state = 31;
		for (int i = 0; i < 23; i++) {
			paced.Excute ();
		}
		Assert.Equal (31, boss.state);
		paced.Excute ();
		paced.Excute ();
		Assert.Equal (32, boss.state);
		boss.state = 22;
		frames.ForceComplete ();
		Assert.Equal (new[]{ 23, 131 }, new[]{ boss.state, boss.frame });
		Assert.Equal (5, All<ProjectileEvilJavelin> ().Length);
	}
}
