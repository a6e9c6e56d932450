using System.Collections.Generic;

// what the player holds: the goods of each show type (an empty list for each type of Data/items.txt)
public class PlayerStats
{
	public Dictionary<int, List<object>> DicItemShowTypeToList = new Dictionary<int, List<object>> ();

	public PlayerStats ()
	{
		foreach (var item in ConfigItem.dicItem.Values) {
			DicItemShowTypeToList [item.showType] = new List<object> ();
		}
	}

	public void addItem (int id)
	{
		var good = new Good ();
		good.ConfigItem = ConfigItem.dicItem [id];
		DicItemShowTypeToList [good.ConfigItem.showType].Add (good);
	}
}
