using UnityEngine;

// flies along startVec, its speed growing by acceleratedSpeed a frame; needRotate turns it along startVec once
public class StraightTrace : EntityBehavior
{
	public Vector3 startVec;
	public float acceleratedSpeed;
	public bool needRotate;
	public float rotateOffset;
	private float speed;

	public override void start ()
	{
		speed = startVec.magnitude;
		if (needRotate) {
			entity.rotation = Mathf.Atan2 (startVec.y, startVec.x) * Mathf.Rad2Deg + rotateOffset;
		}
	}

	public override void update (float dt)
	{
		Vector3 dir = startVec.normalized;
		entity.xVel = dir.x * speed;
		entity.yVel = dir.y * speed;
		speed += acceleratedSpeed;
	}
}
