using UnityEngine;

// how a projectile looks, moves, hits and dies
public class SimpleProjectileConfig
{
    public string aniName = string.Empty;
    public string singleSpriteName = string.Empty;
    public bool testWall;
    public bool collisionDie;
    public float damageValue;
    // seconds
    public float duration = int.MaxValue;
    public TestEntityType[] testEntityType;
    public bool isDieWhenAniEnd;
    public float gravity;
    public float effectScale = 1;
    public FXParticleTypes dieParticleTypes;
    public bool isIgnoreOwnerScaleX;
    public bool isIgnoreGravityScaleY;
    public int dirX = 1;
    public ProjectileDisappearType disappearMode = ProjectileDisappearType.HitCheckAll;
    public string dieEffectName = string.Empty;
    public Vector3 dieEffectPosOffset;
    public bool isPlayer;
    public bool ignorePlatformCollisions;
    public Vector2 boxColliderCenter;
    public Vector2 boxColliderSize;
    public Vector2 forcePos;
    // frames between two hits on one target; 0: each target once
    public int interval;
    public int hitCountLimit = int.MaxValue;
    public int[] targetBuffList;
    public bool mapBorderDie = true;
    // dies with its owner (blasts that outlive the bomb that made them turn it off)
    public bool isFollowParentLive = true;
    public Vector3 startPosOffset;
    public int realH;
    public int realW;
    public int realWOffset;
    public bool isAniOnce;
    public bool isShowSprite = true;
    public int[] dieProjectileList;
}
