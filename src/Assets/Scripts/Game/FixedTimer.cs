// the fixed step: the seconds of one frame
public class FixedTimer
{
	public float dt = 1f / 60f;
}
