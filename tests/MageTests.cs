/*
 * runs the skeletal mage's lasers, fire projectiles and bone, and the zombie's bone, in scripted
 * scenes and checks where each one is after a counted number of frames. Most tests spawn the mage
 * first and give it as owner or parent, because several projectiles act on it when they finish:
 * the mage returns to IDLE and the zombie goes to state 3. Emit builds projectiles straight from
 * the fxManager, while the script's emit command builds named ones that Get can find
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the skeletal mage's lasers and spells, and the zombie's bone
public class MageTests : SceneTest
{
	/// <summary>
	/// seven empty rows over a floor, so the circle bone has room to arc under the mage at y 72
	/// </summary>
	private const string Hall = "map\n....................\n....................\n....................\n....................\n....................\n....................\n....................\n####################\n\n";
	private readonly List<string> lines = new List<string> ();

	public MageTests ()
	{
		scene = new Scene (lines.Add);
	}

	private T Emit<T> (Entity owner) where T : SimpleProjectile
	{
		// builds a projectile of type T for owner through the game's fxManager
		return Game.Instance.fxManager.emitNewSimpleProjectileByT<T> (owner, false);
	}

	[Fact]
	public void StaticLaserGrowsPulsesShrinksThenSendsTheMageBackToIdle ()
	{
		Play (Floor + "player 200 24\nspawn BossSkeletalMage 104 40 name=mage\nspawn EnemyStaticLaser 200 24 name=laser owner=mage\nrun 1\nset mage state=2\nrun 29");
		// 29 frames after the mage enters state 2 the laser is 20 tall, and the player standing in
		// it is down to health 9
		Assert.Equal (20f, Get<EnemyStaticLaser> ("laser").scaleY);
		Assert.Equal (9, Game.Instance.player.health);
		Play ("run 132");
		// 1 + 29 + 132 = 162 frames, and it dies where it was spawned
		Assert.Contains ("f=162 laser die at 200,24", lines);
		Assert.Equal (EntityState.IDLE, Get<BossSkeletalMage> ("mage").state);
	}

	[Fact]
	public void DynamicLaserFollowsItsParentForFiveSecondsThenTellsIt ()
	{
		Play (Floor + "player 300 24\nspawn BossSkeletalMage 104 40 name=mage\nspawn EnemyDynamicLaser 40 40 name=beam parent=mage\nrun 1\nset mage state=2 xVel=1\nrun 298");
		var beam = Get<EnemyDynamicLaser> ("beam");
		var mage = Get<BossSkeletalMage> ("mage");
		// after 298 frames the beam is still on the mage as the mage drifts at xVel 1
		Assert.Equal (new Vector2 (mage.x, mage.y), new Vector2 (beam.x, beam.y));
		Assert.Equal (2, mage.state);
		Play ("run 1");
		// on the 300th frame after the set, the beam is gone and the mage is IDLE
		Assert.False (beam.alive);
		Assert.Equal (EntityState.IDLE, mage.state);
	}

	[Fact]
	public void LasersWithoutAMageOwnerOrParentJustDie ()
	{
		Play (Floor + "player 300 24\nspawn EnemyGyro 104 40 name=gyro\nspawn EnemyStaticLaser 200 24 name=laser\nspawn EnemyDynamicLaser 40 40 name=beam parent=gyro\nrun 300");
		// neither a laser with no owner nor one whose parent is not a mage is alive after 300
		// frames
		Assert.False (Get<EnemyStaticLaser> ("laser").alive);
		Assert.False (Get<EnemyDynamicLaser> ("beam").alive);
	}

	[Fact]
	public void PreLaserFollowsThePlayerForASecondThenHidesAndCallsBack ()
	{
		Play (Floor + "player 40 24\nspawn PreLaser 0 0 name=pre\nrun 1\nset player xVel=1");
		var pre = Get<PreLaser> ("pre");
		int done = 0;
		pre.onComplete = () => done++;
		pre.StartShow ();
		Play ("run 59");
		// for 59 frames it stays on the moving player
		Assert.Equal (Game.Instance.player.transform.position, pre.transform.position);
		Assert.True (pre.gameObject.activeSelf);
		Play ("run 1");
		Assert.False (pre.gameObject.activeSelf);
		// on the 60th frame it hides and calls onComplete once
		Assert.Equal (1, done);
	}

	[Fact]
	public void MageFiresSpiralOutOrRingTowardThePlayer ()
	{
		Play (Floor + "player 280 24\nspawn BossSkeletalMage 104 24 name=mage\nrun 1");
		var mage = Get<BossSkeletalMage> ("mage");
		var spiral = Emit<ProjectileMageFire> (mage);
		spiral.SetFireIndex1 (3);
		spiral.ReadyToShoot ();
		// ReadyToShoot places the spiral 30 px above the mage's y of 24
		Assert.Equal (new Vector2 (104, 54), new Vector2 (spiral.x, spiral.y));
		var ring = Emit<ProjectileMageFire> (mage);
		ring.SetFireIndex2 (0);
		ring.ReadyToShoot ();
		Play ("run 60");
		// radius 60 at 90 deg + 1.2 rad round 104,44
		Assert.Equal (104 + 60 * Mathf.Cos (Mathf.PI / 2 + 1.2f), spiral.x, 1);
		Assert.Equal (44 + 60 * Mathf.Sin (Mathf.PI / 2 + 1.2f), spiral.y, 1);
		// radius 41 at 1.2 rad round a centre 60 px on toward the player
		var centre = new Vector2 (104, 44) + new Vector2 (176, -20).normalized * 60;
		Assert.Equal (centre.x + 41 * Mathf.Cos (1.2f), ring.x, 1);
		Assert.Equal (centre.y + 41 * Mathf.Sin (1.2f), ring.y, 1);
	}

	[Fact]
	public void MageHeadLungesAtThePlayerThenComesBackAboveItsDriftingBody ()
	{
		Play (Floor + "player 296 24\nspawn BossSkeletalMage 104 24 name=mage\nrun 1\nemit ProjectileMageBody owner=mage name=body x=104 y=24\nemit ProjectileMageHead owner=mage name=head x=104 y=44\nset head body=body\nrun 53");
		var head = Get<ProjectileMageHead> ("head");
		var body = Get<ProjectileMageBody> ("body");
		Assert.Equal (-1, head.dir);
		// 53 frames in, the head has lunged right to 230.7 while the body has drifted from 104 to
		// 156
		Assert.Equal (230.7f, head.x, 1);
		Assert.Equal (156f, body.x);
		Play ("run 60");
		Assert.InRange (head.x - body.x, -3, 3);
		// 60 frames later the head is back within 3 px of the body in x and 19 to 21 px above it
		Assert.InRange (head.y - body.y, 19, 21);
		// it stops at the player and does not drift on past them
		Play ("run 150");
		Assert.InRange (body.x, 295, 297);
	}

	[Fact]
	public void SnakeFireDivesThreeTimesAndHoldsWhileTheGameIsPaused ()
	{
		Play (Floor + "player 200 24\nspawn BossSkeletalMage 104 24 name=mage\nrun 1\nemit ProjectileSnakeFire owner=mage name=snake x=100 y=24");
		var snake = Get<ProjectileSnakeFire> ("snake");
		Play ("run 60\ncall Game.Instance set_Paused True");
		var held = new Vector2 (snake.x, snake.y);
		Play ("run 30\ncall Game.Instance set_Paused False");
		// 30 paused frames leave it where it was held
		Assert.Equal (held, new Vector2 (snake.x, snake.y));
		// the first dive: 180 px at 0.012 s/px, to 80 px past the player
		Play ("run 70");
		Assert.Equal (new Vector2 (280, 24), new Vector2 (snake.x, snake.y));
		// the full string is searched because the frame prefix of the death line is not asserted
		Play ("run 600");
		// it dies 100 px above the player's spot at 200,24
		Assert.Contains ("snake die at 200,124", string.Join ("\n", lines));
	}

	[Fact]
	public void StoneFireEruptsUnderThePlayerOrFromTheNearerWallAndPlaysOnce ()
	{
		Play ("map\n....................\n..............######\n....................\n....................\n....................\n....................\n####################\n\nplayer 280 104\nspawn BossSkeletalMage 104 24 name=mage\nrun 1\nemit ProjectileStoneFire owner=mage name=wall");
		var wall = Get<ProjectileStoneFire> ("wall");
		// with the player up at 280,104 it starts from the wall at 296, rotated 90
		Assert.Equal (new Vector3 (296, 104, 90), new Vector3 (wall.x, wall.y, wall.rotation));
		Game.Instance.player.x = 40;
		var left = Emit<ProjectileStoneFire> (Get<BossSkeletalMage> ("mage"));
		// with the player moved to x 40, a new one starts from the left wall at 24, rotated -90
		Assert.Equal (new Vector3 (24, -90), new Vector3 (left.config.forcePos.x, left.rotation));
		Play ("set player y=24\nemit ProjectileStoneFire owner=mage name=floor\nrun 32");
		var floor = Get<ProjectileStoneFire> ("floor");
		// with the player on the floor it starts under them at 40,24, rotated 0
		Assert.Equal (new Vector3 (40, 24, 0), new Vector3 (floor.x, floor.y, floor.rotation));
		Assert.True (floor.alive);
		Play ("run 1");
		// it is alive through 32 frames and gone on the 33rd
		Assert.False (floor.alive);
	}

	[Fact]
	public void StoneFireBallHomesOnThePlayerForSixSeconds ()
	{
		Play (Floor + "player 280 24\nspawn BossSkeletalMage 104 24 name=mage\nrun 1\nemit ProjectileStoneFireBall owner=mage name=ball x=104 y=24\nrun 20");
		var ball = Get<ProjectileStoneFireBall> ("ball");
		// 20 frames take it from 104 to 164, 60 px toward the player
		Assert.Equal (164f, ball.x, 0);
		Play ("run 340");
		// 360 frames after it is emitted it is no longer alive
		Assert.False (ball.alive);
	}

	[Fact]
	public void CircleBoneArcsOutAndBackThenSendsTheMageBackToIdle ()
	{
		Play (Hall + "player 300 24\nspawn BossSkeletalMage 104 72 name=mage\nrun 1\nset mage state=3\nemit ProjectileCircleBone owner=mage name=bone\ncall bone SetStartAndEnd 104,72 200,72\nrun 13");
		var bone = Get<ProjectileCircleBone> ("bone");
		// 13 frames in it is below y 72, and 26 frames later above it
		Assert.True (bone.y < 72);
		Play ("run 26");
		Assert.True (bone.y > 72);
		// the mage stays in state 3 while the bone is out
		Assert.Equal (3, Get<BossSkeletalMage> ("mage").state);
		Play ("run 20");
		Assert.False (bone.alive);
		// 59 frames after the launch the bone is gone and the mage is IDLE
		Assert.Equal (EntityState.IDLE, Get<BossSkeletalMage> ("mage").state);
	}

	[Fact]
	public void ZombieBoneArcsOutAndBackThenBreaksItsZombie ()
	{
		Play (Floor + "player 300 24\nspawn EnemyZombie 40 24 name=zombie\nrun 1\nemit ProjectileZombieBone owner=zombie name=bone\ncall bone SetStartAndEnd 40,24 120,24\nrun 34");
		var bone = Get<ProjectileZombieBone> ("bone");
		// the zombie stays in state 1 for the bone's first 34 frames
		Assert.Equal (1, Get<EnemyZombie> ("zombie").state);
		Play ("run 2");
		Assert.False (bone.alive);
		// 2 frames later the bone is gone and the zombie is in state 3
		Assert.Equal (3, Get<EnemyZombie> ("zombie").state);
	}
}
