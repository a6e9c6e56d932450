/// <summary>
/// Tile kind numbers for empty and solid tiles.
/// </summary>
public static class CTileType
{
	public const int Empty = 0;
	public const int Solid = 1;
}
