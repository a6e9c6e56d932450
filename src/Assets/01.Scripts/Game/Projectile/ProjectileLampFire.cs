// the fire a broken ProjectileGhostLamp leaves
public class ProjectileLampFire : SimpleProjectile
{
	public int emitDir;

	public override void abs_resetProjectileConfig ()
	{
		config = new SimpleProjectileConfig ();
	}
}
