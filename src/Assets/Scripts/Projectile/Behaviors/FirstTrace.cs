using UnityEngine;

// aims once at param.target, then flies straight, its speed growing by acceleratedSpeed a frame
public class FirstTrace : EntityBehavior
{
	public EntityBehaviorParam param;
	private Vector3 dir;
	private float speed;

	public override void start ()
	{
		Vector3 to = param.target - new Vector3 (entity.x, entity.y);
		to.z = 0;
		dir = to.sqrMagnitude > 0 ? to.normalized : Vector3.right;
		speed = param.startSpeed;
		if (param.needRotate) {
			entity.rotation = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		}
	}

	public override void update (float dt)
	{
		entity.xVel = dir.x * speed;
		entity.yVel = dir.y * speed;
		speed += param.acceleratedSpeed;
	}
}
