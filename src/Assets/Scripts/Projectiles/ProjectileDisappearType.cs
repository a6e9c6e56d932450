public enum ProjectileDisappearType
{
    // one target a frame
    HitCheckOnce,
    // every target it touches
    HitCheckAll
}
