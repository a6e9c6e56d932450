using System.Collections.Generic;

public class PlayerStats
{
	public Dictionary<int, List<object>> DicItemShowTypeToList = new Dictionary<int, List<object>> ();
}
