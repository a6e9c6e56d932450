// attribute values before any item or buff: the damage of one enemy strike and the player's own damage
public static class AttrContainerGetter
{
	public static int getTotalAttrValue (AttrType type)
	{
		switch (type) {
		case AttrType.DMG:
			return 1;
		case AttrType.DMG_FINAL:
			return 2;
		default:
			return 0;
		}
	}
}
