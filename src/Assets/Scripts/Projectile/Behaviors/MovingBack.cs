using UnityEngine;

// flies out along startVec; acceleratedSpeed < 0 slows it, turns it and brings it back
public class MovingBack : EntityBehavior
{
	public Vector3 startVec;
	public float acceleratedSpeed;
	private float speed;

	public override void start ()
	{
		speed = startVec.magnitude;
	}

	public override void update (float dt)
	{
		Vector3 dir = startVec.normalized;
		entity.xVel = dir.x * speed;
		entity.yVel = dir.y * speed;
		speed += acceleratedSpeed;
	}
}
