public class CamView
{
	public float shakeIntensity;
	public float shakeDuration;

	public void screenShake (float intensity, float duration)
	{
		shakeIntensity = intensity;
		shakeDuration = duration;
		Game.log ("screenShake " + intensity + " " + duration);
	}
}
