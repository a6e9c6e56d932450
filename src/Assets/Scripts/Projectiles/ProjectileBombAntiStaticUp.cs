/*
 * Static bomb that hangs in place with no gravity until startDownDelay's timer gives it gravity.
 * Because collisionDie is set, it dies on collision. On death it spreads nine
 * ProjectileBombAntiRange blasts in a 3 by 3 grid spaced 16 units apart, and only the center blast
 * can hit. The player bomb sound plays once for the whole group.
 */
using UnityEngine;
public class ProjectileBombAntiStaticUp : SimpleProjectile
{
    public ProjectileBombAntiStaticUp()
    {
    }

    public override void abs_resetProjectileConfig()
    {
        config = new SimpleProjectileConfig();
        config.aniName = "projectileBombStatic";
        config.testWall = true;
        config.collisionDie = true;
        config.damageValue = 0f;
        config.duration = int.MaxValue;
        config.testEntityType = new TestEntityType[1];
        config.isDieWhenAniEnd = false;
        config.gravity = 0f;
        config.effectScale = 1f;
        config.dieParticleTypes = FXParticleTypes.None;
        config.isIgnoreOwnerScaleX = true;
        config.dirX = owner.scaleX > 0 ? 1 : -1;
        config.disappearMode = ProjectileDisappearType.HitCheckOnce;
        config.dieEffectName = string.Empty;
        config.isPlayer = false;
        config.ignorePlatformCollisions = false;
        config.boxColliderCenter = new Vector2(0f, 0f);
        config.boxColliderSize = new Vector2(8f, 8f);
    }

    public void startDownDelay(float delay = 3f)
    {
        // The timer calls startDown once after delay seconds, 3 by default. Until then gravity
        // stays 0 from the config.
        TimemachineMng.Instance.pushTimeMachine(delay, startDown, false);
    }

    void startDown()
    {
        this.gravity = 1f;
    }

    public override void reset()
    {
        base.reset();
    }

    public override void emitProjectileWhenDie()
    {
        base.emitProjectileWhenDie();
        // Unit grid offsets, scaled by 16 below. Index 0 is the center cell.
        Vector3[] offsetXY = new Vector3[]
        {
            new Vector3(0f,0f),
            new Vector3(-1f,-1f),
            new Vector3(-1f,0f),
            new Vector3(-1f,1f),
            new Vector3(0f,-1f),
            new Vector3(0f,1f),
            new Vector3(1f,-1f),
            new Vector3(1f,0f),
            new Vector3(1f,1f)
        };

        for (int i = 0; i < 9; i++)
        {
            ProjectileBombAntiRange bombRange = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileBombAntiRange>(this,false);
            bombRange.playerTag = this.playerTag;
            // Each blast is placed at its owner's position plus its offset times 16. For example,
            // (-1,1) puts it 16 units to the left and 16 units along +y.
            bombRange.config.forcePos = (Vector2)bombRange.owner.transform.position + (Vector2)offsetXY[i] * 16f;
            // The eight outer blasts get an empty test list and zero damage, so they only show
            // smoke. The one damaging hit comes from the center blast.
            if (i != 0)
            {
                bombRange.config.testEntityType = new TestEntityType[0];
                bombRange.config.damageValue = 0f;
            }
            bombRange.ReadyToShoot();
        }
        AudioManager.Instance.PlaySound(AudioSoundType.player_bomb.ToString());
    }
}
