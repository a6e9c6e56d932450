// the zombie that throws ProjectileZombieBone
public class EnemyZombie : Enemy
{
	public void TurnToBreakState ()
	{
	}
}
