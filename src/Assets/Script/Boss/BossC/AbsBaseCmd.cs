// one command of a boss's table: it plays a zone, then puts the boss in _endState
public abstract class AbsBaseCmd<T> : IBossCmd
{
    protected T _boss;
    protected int _endState;
    protected int _excuteLoopMax;
    protected int _excuteLoopCount;

    public abstract void Excute();

    public virtual void Complete()
    {
    }

    public abstract void ForceComplete();
}
