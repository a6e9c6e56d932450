/// <summary>
/// Holds one public integer key and has no behavior of its own.
/// </summary>
public class SingleStateInRing
{
    public int key;
}
