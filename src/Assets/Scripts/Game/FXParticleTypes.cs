/// <summary>
/// Particle kinds that emitParticles takes and logs by name.
/// </summary>
public enum FXParticleTypes
{
	None,
	STEEL,
	STONE,
	FIRE,
	SPARK
}
