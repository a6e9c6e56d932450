// the player's attribute totals
public class AttrMng
{
	public static AttrMng Instance = new AttrMng ();

	public float getTotalAttrValue (AttrType type)
	{
		// DMG_FINAL reads the current player's Damage; other types go to AttrContainerGetter.
		if (type == AttrType.DMG_FINAL) {
			return Game.Instance.player.Damage;
		}
		return AttrContainerGetter.getTotalAttrValue (type);
	}
}
