/// <summary>
/// Attribute kinds: base strike damage and the player's final damage.
/// </summary>
public enum AttrType
{
	DMG,
	DMG_FINAL
}
