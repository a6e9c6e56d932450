/// <summary>
/// An enum with a single member, whose value is zero.
/// </summary>
public enum AudioSoundType
{
	player_bomb
}
