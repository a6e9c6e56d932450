// what an enemy's prefab configures
public class PrefabConfigEnemy
{
	public string hitSound = string.Empty;
}
