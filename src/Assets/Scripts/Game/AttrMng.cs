// the player's attribute totals
public class AttrMng
{
	public static AttrMng Instance = new AttrMng ();

	public float getTotalAttrValue (AttrType type)
	{
		return AttrContainerGetter.getTotalAttrValue (type);
	}
}
