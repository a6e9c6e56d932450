using UnityEngine;

// moves along startVec from originPos, swinging range px across it; the phase grows by swingGap a frame
public class SineMove : EntityBehavior
{
	public Vector3 originPos;
	public Vector3 startVec;
	public float range;
	public float swingGap;
	private float phase;
	private Vector3 travelled;

	public override void start ()
	{
		phase = 0;
		travelled = Vector3.zero;
	}

	public override void update (float dt)
	{
		phase += swingGap;
		travelled += startVec;
		Vector3 side = CustomTools.GetVectorPerpendicular (startVec.normalized);
		Vector3 target = originPos + travelled + side * (range * Mathf.Sin (phase));
		entity.xVel = target.x - entity.x;
		entity.yVel = target.y - entity.y;
	}
}
