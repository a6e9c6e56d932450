/// <summary>
/// Camera view whose screen shake only logs intensity and duration.
/// </summary>
public class CamView
{
	public void screenShake (float intensity, float duration)
	{
		Game.log ("screenShake " + intensity + " " + duration);
	}
}
