// spins rotateSpeed degrees a frame
public class AutoRotateSelf : EntityBehavior
{
	public float rotateSpeed;

	public override void update (float dt)
	{
		entity.rotation += rotateSpeed;
	}
}
