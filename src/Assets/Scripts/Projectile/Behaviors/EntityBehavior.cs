// a motion a projectile runs each frame before it moves; added enabled
public class EntityBehavior
{
	public SimpleProjectile entity;
	public bool enabled;
	public bool started;

	public virtual void start ()
	{
	}

	public virtual void update (float dt)
	{
	}
}
