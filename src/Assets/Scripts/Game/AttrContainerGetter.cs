// attribute values before any item or buff: the damage of one enemy strike
public static class AttrContainerGetter
{
	public static int getTotalAttrValue (AttrType type)
	{
		switch (type) {
		case AttrType.DMG:
			return 1;
		default:
			return 0;
		}
	}
}
