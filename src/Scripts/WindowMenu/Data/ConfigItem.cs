/*
 * Builds the item table once, on first use of ConfigItem, from the embedded items.txt. Text after
 * '#' is dropped, each line splits on single spaces into at most three words, and shorter lines
 * are skipped.
 */
using System.Collections.Generic;
using System.IO;

// an item of the game, from Data/items.txt: "ID SHOWTYPE description"
public class ConfigItem
{
	public static Dictionary<int, ConfigItem> dicItem = load ();

	public int id;
	public int showType;
	public string desc = string.Empty;

	static Dictionary<int, ConfigItem> load ()
	{
		var dic = new Dictionary<int, ConfigItem> ();
		using (var reader = new StreamReader (typeof(ConfigItem).Assembly.GetManifestResourceStream ("items.txt"))) {
			string line;
			while ((line = reader.ReadLine ()) != null) {
				var words = line.Split ('#') [0].Trim ().Split (new[]{ ' ' }, 3);
				if (words.Length == 3) {
					var item = new ConfigItem { id = NHelper.ParseInt (words [0]), showType = NHelper.ParseInt (words [1]), desc = words [2] };
					// A repeated id keeps the later line.
					dic [item.id] = item;
				}
			}
		}
		return dic;
	}
}
