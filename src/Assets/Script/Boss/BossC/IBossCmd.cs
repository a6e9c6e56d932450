/// <summary>
/// A boss command that runs, then completes or is forced to.
/// </summary>
public interface IBossCmd
{
    void Excute();

    void Complete();

    void ForceComplete();
}
