public class ProjectileEvilBall : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
	}

	public void SetAniFrame (int frame)
	{
	}
}
