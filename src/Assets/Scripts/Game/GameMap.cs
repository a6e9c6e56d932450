// the level's tiles: rows top first, '#' a solid tile; tile (0,0) at the bottom-left
public class GameMap
{
	public int tileW = 16;
	public int tileH = 16;
	public int mapW;
	public int mapH;
	private bool[,] solid;

	public GameMap (string[] rows)
	{
		int cols = 0;
		foreach (var row in rows) {
			cols = System.Math.Max (cols, row.Length);
		}
		// The grid is as wide as the longest row; shorter rows leave their missing tiles empty.
		solid = new bool[cols, rows.Length];
		for (int i = 0; i < rows.Length; i++) {
			for (int j = 0; j < rows [i].Length; j++) {
				// Rows are flipped so the first row is the top: with 3 rows, row 0 lands at tileY
				// 2.
				solid [j, rows.Length - 1 - i] = rows [i] [j] == '#';
			}
		}
		mapW = cols * tileW;
		mapH = rows.Length * tileH;
	}

	public bool isSolid (int tileX, int tileY)
	{
		// Tiles outside the grid are never solid.
		if (tileX < 0 || tileY < 0 || tileX >= solid.GetLength (0) || tileY >= solid.GetLength (1)) {
			return false;
		}
		return solid [tileX, tileY];
	}
}
