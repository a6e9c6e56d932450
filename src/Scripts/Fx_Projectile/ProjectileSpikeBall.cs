/*
 * Configures a 32-by-32 spiked ball under gravity 1 that can hit both players and enemies, dies on
 * wall or collision and sprays 10 spark particles where it dies. Each hit also spawns a hit effect
 * near the ball, and against BossEvilCommander the damage is set to 2 before the base hit runs.
 */
using UnityEngine;
public partial class ProjectileSpikeBall : SimpleProjectile {

    public ProjectileSpikeBall()
    {

    }

    public override void abs_resetProjectileConfig ()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "spikeball";

        config.testWall = true;
        config.collisionDie = true;
        config.interval = 1;
        config.damageValue = 1;
        config.duration = 5;
        config.isPlayer = false;

        config.gravity = 1;
        config.effectScale = 1f;

        config.dirX = 1;

        config.isDieWhenAniEnd = false;

        config.boxColliderCenter = Vector2.zero;
        config.boxColliderSize = new Vector2 (32, 32);

        // The target list names PLAYER and ENEMY explicitly, so the ball can strike either side.
        config.testEntityType = new TestEntityType[] { TestEntityType.PLAYER, TestEntityType.ENEMY };
        config.hitCountLimit = int.MaxValue;
		config.dieParticleTypes = FXParticleTypes.None;
		config.disappearMode = ProjectileDisappearType.HitCheckOnce;
    }

    public override void die ()
    {
        base.die ();
        Game.Instance.fxManager.emitParticles (new Vector2(this.x, this.y), this.scaleX, FXParticleTypes.SPARK, 10);
        
    }

    /// <summary>
    /// damage is changed before base.hitTarget so that call uses the raised value.
    /// </summary>
    protected override void hitTarget(Entity target, bool isEnemy)
    {
        if (target is BossEvilCommander)
        {
            damage = 2;
        }

        base.hitTarget(target, isEnemy);
        // Random.Range with int arguments excludes the max, so the effect sits 0 to 9 whole units
        // above the ball's center.
        Game.Instance.fxManager.emitEffect("hitEffect01", this.x, this.y + Random.Range(0,10));

    }
}
