// the zombie that throws ProjectileZombieBone: the bone's return puts it in its break state
public class EnemyZombie : Enemy
{
    public override void reset()
    {
        currentAnimationName = "EnemyZombie";
        base.reset();
        state = 1;
    }

    public void TurnToBreakState()
    {
        // 1 walk, 2 throw, 3 break
        state = 3;
    }
}
