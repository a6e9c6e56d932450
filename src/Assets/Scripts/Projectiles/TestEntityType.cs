// what a projectile can hit; PLAYER is the default (an enemy's new TestEntityType[1])
public enum TestEntityType
{
    PLAYER,
    ENEMY,
    GEAR
}
