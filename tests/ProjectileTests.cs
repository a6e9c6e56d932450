/*
 * Runs projectile scenarios through a script-driven scene and checks the resulting state. Each
 * test feeds Play a map, the player, spawned enemies, emitted projectiles and frame counts. It
 * then asserts on entity fields and on the text lines the scene reports. Play calls within one
 * test carry on from the same scene, so later scripts build on earlier state. The base class turns
 * off parallel test runs, because Game.Instance is shared.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// the projectiles: the player's weapons and skills, enemy bullets, bones, bombs, fires and the shock wave
public class ProjectileTests : SceneTest
{
	/// <summary>
	/// Gathers every line the scene hands to its callback; Count searches them.
	/// </summary>
	private readonly List<string> lines = new List<string> ();

	// a floor, a wall at x 224..240 and a ledge at x 368..416 (top y=48)
	private const string Map = "map\n..............................\n..............................\n..............................\n"
	                           + ".......................###....\n..............#...............\n##############################\n\n";

	public ProjectileTests ()
	{
		// Replaces the base class's scene with one that reports into lines; the derived field
		// initializer has already run, so lines exists here.
		scene = new Scene (lines.Add);
	}

	private Player Player {
		get { return Game.Instance.player; }
	}

	/// <summary>
	/// Counts lines that contain the text anywhere, so a line that holds it twice still counts
	/// once.
	/// </summary>
	private int Count (string text)
	{
		return lines.Count (line => line.Contains (text));
	}

	[Fact]
	public void MeleeRectHitsOneEnemyOnceAndOnlyTheHammerHurtsTheStatue ()
	{
		// The two enemies share a spot; afterwards a is expected at 2 and b untouched at 3.
		Play (Map + "player 24 16\nspawn Enemy 40 16 name=a\nspawn Enemy 40 16 name=b\nrun 1\nemit ProjectilePlayerSwordRect name=sword\nrun 13");
		Assert.Equal (new[]{ 2, 3 }, new[]{ Get<Enemy> ("a").health, Get<Enemy> ("b").health });
		Assert.False (Get<SimpleProjectile> ("sword").alive);
		// The same scene goes on: the sword's hit on the statue should log "statue hit 0" once,
		// and only the hammer takes its health to 2.
		Play ("set player x=408 y=56\nspawn EnemyStatue 424 32 name=statue\nrun 1\nemit ProjectilePlayerSwordRect\nrun 13\nemit ProjectilePlayerHammerRect\nrun 2");
		Assert.Equal (1, Count ("statue hit 0"));
		Assert.Equal (2, Get<EnemyStatue> ("statue").health);
	}

	[Fact]
	public void FireballFliesFromThePlayersMiddleAndBurstsOnAWall ()
	{
		Play (Map + "player 24 16\nrun 1\nemit ProjectilePlayerFireball name=ball\nrun 2");
		var ball = Get<SimpleProjectile> ("ball");
		// y 24 is the player's y 16 plus 8.
		Assert.Equal (new[]{ 34f, 24f }, new[]{ ball.x, ball.y });
		Play ("run 40");
		Assert.False (ball.alive);
		// The burst is logged at x 220, 4 px short of the wall's left edge at 224.
		Assert.Equal (1, Count ("particles FIRE x10 at 220,24"));
	}

	[Fact]
	public void SkillsFlyTheirCoursesHitEnemiesWithTheirBuffsAndALaserHoldsItsLastFrame ()
	{
		Play (Map + "player 24 16 Damage=4\nspawn Enemy 184 16 name=dummy maxHealth=1000\nspawn Enemy 184 16 name=immune isIgnoreThisHitByPlayer=true\nrun 1\nemit ProjectilePlayerDuren name=duren\nemit ProjectilePlayerSpittle name=spit\n"
		+ "emit ProjectilePlayerJianqi\nemit ProjectilePlayerJiguang name=laser x=-60 y=24\nemit ProjectilePlayerHuixuan name=boomerang x=24 y=100\nrun 25");
		var dummy = Get<Enemy> ("dummy");
		// Worked: 1000 - 70 - 50 - 4/2 (integer, so 2) - 400 = 478. The enemy flagged
		// isIgnoreThisHitByPlayer keeps 3.
		Assert.Equal (new[]{ 1000 - 70 - 50 - 4 / 2 - 400, 3 }, new[]{ dummy.health, Get<Enemy> ("immune").health });
		// After 25 frames the laser is still on frame 5.
		Assert.Equal (5, Get<SimpleProjectile> ("laser").frame);
		// startPosOffset (0,-4): below the player's middle
		Assert.Equal (20f, Get<SimpleProjectile> ("spit").y);
		// The two buffs are expected in this order, 2009 then 2010.
		Assert.Equal (new[]{ 2009, 2010 }, dummy.buffContainer.buffList);
		var duren = Get<SimpleProjectile> ("duren");
		// 180 - 625 = -445, a turn of 25 a frame over the 25 frames run.
		Assert.Equal (180 - 25 * 25, duren.rotation);
		// 10 px a frame + 0.1; the boomerang 16 px a frame - 0.8 turns back after 20 frames (at 192)
		Assert.Equal (304, duren.x, 3);
		// 184 is where the boomerang stands after it turns back.
		Assert.Equal (184, Get<SimpleProjectile> ("boomerang").x, 3);
	}

	[Fact]
	public void SpikeBallHurtsEnemiesTooAndTheEvilCommanderTwice ()
	{
		Play (Map + "player 24 16\nspawn Enemy 24 16 name=shooter\nspawn Enemy 168 16 name=dummy\nspawn BossEvilCommander 280 16 name=boss\nrun 1\n"
		+ "emit ProjectileSpikeBall owner=shooter x=168 y=70\nemit ProjectileSpikeBall owner=shooter x=280 y=70\nrun 10");
		// Though an enemy shot it, the ball takes the dummy from 3 to 2; the boss loses 2, and two
		// SPARK lines are logged.
		Assert.Equal (2, Get<Enemy> ("dummy").health);
		var boss = Get<BossEvilCommander> ("boss");
		Assert.Equal (2, boss.maxHealth - boss.health);
		Assert.Equal (2, Count ("particles SPARK"));
	}

	[Fact]
	public void BigBoneBreaksOnThePlayerIntoFourSmallBones ()
	{
		Play (Map + "player 136 16\nspawn Enemy 40 16 name=skull\nrun 1\nemit ProjectileSkullBigBone owner=skull name=big\nrun 44");
		Assert.False (Get<SimpleProjectile> ("big").alive);
		// 9 is one below the unhurt 10 that the hammer-wave test asserts.
		Assert.Equal (9, Player.health);
		var bones = Game.Instance.entities.OfType<ProjectileSkullSmallBone> ().ToList ();
		// Rounded to two places and sorted, so spawn order does not matter; the four speeds form
		// mirrored pairs.
		Assert.Equal (new[]{ -2.68, -1.34, 1.34, 2.68 }, bones.Select (b => System.Math.Round (b.xVel, 2)).OrderBy (v => v));
	}

	[Fact]
	public void StaticBombHangsThenFallsIntoANineSmokeBlastWhoseCentreAloneHurts ()
	{
		// After 170 frames the bomb must still hang at y 72.
		Play (Map + "player 104 16\nspawn Enemy 24 16 name=bomber\nrun 1\nemit ProjectileBombAntiStaticUp owner=bomber name=bomb x=120 y=72\ncall bomb startDownDelay\nrun 170");
		Assert.Equal (72, Get<SimpleProjectile> ("bomb").y);
		Play ("run 25");
		var blasts = Game.Instance.entities.OfType<ProjectileBombAntiRange> ().ToList ();
		Assert.Equal (9, blasts.Count);
		// Of the nine blasts only one carries damage, so the player loses a single point and the
		// bomb sound plays once.
		Assert.Equal (1, blasts.Count (b => b.damage > 0));
		Assert.Equal (9, Player.health);
		Assert.Equal (1, Count ("sound player_bomb"));
	}

	[Fact]
	public void BossStoneBouncesTwiceThenRests ()
	{
		Play (Map + "player 24 16\nspawn Enemy 40 16 name=boss\nrun 1\nemit ProjectileBossStone owner=boss name=stone x=184 y=80\nrun 61");
		var stone = Get<SimpleProjectile> ("stone");
		// Two landings at the floor's y 16 give two particle lines at the same x.
		Assert.Equal (2, Count ("particles STONE x10 at 184,16"));
		// After 61 frames the stone sits at y 24 with no vertical speed, on frame 2.
		Assert.Equal (new[]{ 24f, 0f, 2f }, new[]{ stone.y, stone.yVel, stone.frame });
		Assert.True (stone.alive);
	}

	[Fact]
	public void HammerWaveGrowsOntoThePlayerGivesBuff16OnceAndTriggersItsSpikeCollider ()
	{
		Play (Map + "player 88 16\nspawn Enemy 40 16 name=hammerer\nrun 1\nemit ProjectileHammerWave owner=hammerer name=wave x=40 y=24\nrun 30");
		var wave = Get<ProjectileHammerWave> ("wave");
		// After 30 frames the wave has not yet reached the player at x 88; after 80 it has.
		Assert.False (wave.rotateSpikeColl.isTriggerPlayer);
		Play ("run 50");
		Assert.True (wave.rotateSpikeColl.isTriggerPlayer);
		// Worked: 1 + 7 * 80 / 120 ≈ 5.67, a growth of 7 over 120 frames.
		Assert.Equal (1 + 7 * 80 / 120f, wave.scaleY, 2);
		Play ("run 40");
		Assert.False (wave.alive);
		// Buff 16 appears once though the wave overlaps the player over many frames, and the
		// player keeps 10 health.
		Assert.Equal (new[]{ 16 }, Player.buffContainer.buffList);
		Assert.Equal (10, Player.health);
	}

	[Fact]
	public void HitLimitCapsTheTargetsAndIntervalSpacesRepeatedHits ()
	{
		Play (Map + "player 24 16\n" + string.Concat (Enumerable.Range (0, 6).Select (i => "spawn Enemy 72 16 name=d" + i + "\n"))
		+ "spawn Enemy 184 16 name=target maxHealth=1000\nrun 1\nemit ProjectilePlayerFeihuang name=feihuang\nemit ProjectileTreeFire x=184 y=24\nrun 31");
		// it weaves 25 px about the player's middle, its phase 0.04 a frame
		Assert.Equal (24 + 25 * System.Math.Sin (31 * 0.04), Get<SimpleProjectile> ("feihuang").y, 2);
		// Six enemies overlap, but only five die.
		Assert.Equal (5, Enumerable.Range (0, 6).Count (i => !Get<Enemy> ("d" + i).alive));
		// 1000 - 80: four hits of 20 in 31 frames, spaced by the fire's interval.
		Assert.Equal (1000 - 4 * 20, Get<Enemy> ("target").health);
	}

	[Fact]
	public void HitCheckOnceTakesOneTargetAFrameAndHitCheckAllTakesEvery ()
	{
		Play (Map + "player 24 16\nspawn Enemy 104 16 name=a\nspawn Enemy 104 16 name=b\nspawn Enemy 184 16 name=c\nspawn Enemy 184 16 name=d\nrun 1\n"
		+ "emit ProjectilePlayerAxe x=104 y=8\nemit ProjectileTreeFire x=184 y=24\nrun 1");
		// In its first frame the axe takes a from 3 to 2 and leaves b, while the fire takes both c
		// and d from 3 to -17.
		Assert.Equal (new[]{ 2, 3, -17, -17 }, new[]{ "a", "b", "c", "d" }.Select (n => Get<Enemy> (n).health));
		Play ("run 1");
		// The axe's next frame takes b.
		Assert.Equal (2, Get<Enemy> ("b").health);
	}

	[Fact]
	public void CollisionDieEndsAShotOnATargetButNotOnASafePlayerOrAFloorItOnlyStandsOn ()
	{
		Play (Map + "player 104 16\nspawn Enemy 40 16 name=shooter\nspawn Enemy 184 16 name=dummy\nrun 1\nemit ProjectilePlayerMagic name=magic x=160 y=24\n"
		+ "emit ProjectileFloorFire owner=shooter name=fire x=280 y=60\nemit ProjectileZhangyuMozhi owner=shooter name=ink x=104 y=24\nrun 1\n"
		+ "emit ProjectileZhangyuMozhi owner=shooter name=ink2 x=104 y=24\nrun 30");
		// magic dies on the dummy and ink dies on the player. ink2, emitted a frame later at the
		// same spot, lives, and the fire lives on the floor, landing at y 26.
		Assert.Equal (new[]{ false, true, false, true }, new[]{ "magic", "fire", "ink", "ink2" }.Select (n => Get<SimpleProjectile> (n).alive));
		Assert.Equal (new[]{ 2, 9 }, new[]{ Get<Enemy> ("dummy").health, Player.health });
		// The one ink hit costs a point and gives buff 15.
		Assert.Equal (new[]{ 15 }, Player.buffContainer.buffList);
		Assert.Equal (26, Get<SimpleProjectile> ("fire").y);
	}

	[Fact]
	public void DeathsLeaveTheirProjectilesWhichOutliveOnlyWhatTheyMayOutlive ()
	{
		Play (Map + "player 24 16\nspawn Enemy 40 16 name=boss\nrun 1\nemit ProjectilePlayerTreeSeed name=seed x=160 y=24\n"
		+ "emit ProjectileGhostLamp owner=boss name=lamp x=300 y=60\nemit ProjectileBombAntiStaticDown owner=boss name=bomb x=200 y=20\n"
		+ "emit ProjectileFreeBullet owner=boss name=bullet x=104 y=60\nrun 50");
		// The seed's fire belongs to the player.
		Assert.Same (Player, Game.Instance.entities.OfType<ProjectileTreeFire> ().Single ().owner);
		var lampFire = Game.Instance.entities.OfType<ProjectileLampFire> ().Single ();
		// The lamp leaves its fire at its own x, 300.
		Assert.Equal (new[]{ 300f, 26f }, new[]{ lampFire.x, lampFire.y });
		var blast = Game.Instance.entities.OfType<ProjectileBombAntiRange> ().Single ();
		// shot at once, where its owner, the bomb, was
		Assert.Equal (new[]{ 200f, 20f }, new[]{ blast.x, blast.y });
		// When the boss dies, the bullet and lamp fire go with it, but the blast stays.
		Play ("call boss die\nrun 1");
		Assert.Equal (new[]{ false, false, true }, new[]{ Get<SimpleProjectile> ("bullet"), lampFire, blast }.Select (p => p.alive));
	}

	[Fact]
	public void BodyAndRollHitboxesDieOnTheSixthFrameFromThePlayersStateChange ()
	{
		// The hitboxes are expected alive 5 frames after the state change.
		Play (Map + "player 24 16\nrun 1\nemit ProjectilePlayerSelfRect name=self\nemit ProjectilePlayerRolling name=roll\nrun 3\nset player state=1\nrun 5");
		Assert.True (Get<SimpleProjectile> ("self").alive && Get<SimpleProjectile> ("roll").alive);
		Play ("run 1");
		Assert.False (Get<SimpleProjectile> ("self").alive || Get<SimpleProjectile> ("roll").alive);
		// The hitboxes' removal also leaves no state-change listener on the player.
		Assert.False (Player.HasListener (REvent.ENTITY_ACTION_STATE_CHANGE));
	}
}
