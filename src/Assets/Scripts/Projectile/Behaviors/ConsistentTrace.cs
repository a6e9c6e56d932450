/*
 * start aims dir at the player. Each update turns dir toward the player by a clamped signed angle,
 * then sets the velocity to dir times param.startSpeed.
 */
using UnityEngine;

// homes on the player, turning at most turnRate degrees a frame
public class ConsistentTrace : EntityBehavior
{
	public EntityBehaviorParam param;
	private Vector3 dir;

	public override void start ()
	{
		dir = toTarget ();
	}

	private Vector3 toTarget ()
	{
		var player = Game.Instance.player;
		Vector3 to = new Vector3 (player.x, player.y) - new Vector3 (entity.x, entity.y);
		return to.sqrMagnitude > 0 ? to.normalized : Vector3.right;
	}

	public override void update (float dt)
	{
		Vector3 want = toTarget ();
		// atan2(cross, dot) gives the signed angle from dir to want; dir (1,0) and want (0,1) give
		// 90, which is cut to turnRate.
		float angle = Mathf.Atan2 (dir.x * want.y - dir.y * want.x, dir.x * want.x + dir.y * want.y) * Mathf.Rad2Deg;
		float turn = Mathf.Clamp (angle, -param.turnRate, param.turnRate);
		dir = CustomTools.rotateVector3 (dir, turn * Mathf.Deg2Rad);
		entity.xVel = dir.x * param.startSpeed;
		entity.yVel = dir.y * param.startSpeed;
		if (param.needRotate) {
			entity.rotation = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		}
	}
}
