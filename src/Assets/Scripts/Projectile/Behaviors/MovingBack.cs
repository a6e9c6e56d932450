// flies out along startVec; acceleratedSpeed < 0 slows it, turns it and brings it back (a straight trace)
public class MovingBack : StraightTrace
{
}
