public class ProjectileEvilJavelin : SimpleProjectile
{
	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
	}

	public void DelayShoot (float time)
	{
	}
}
