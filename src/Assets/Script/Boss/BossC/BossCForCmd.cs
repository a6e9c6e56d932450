using System.Collections.Generic;
using UnityEngine;

// a boss driven by a table of commands (CmdBossC): its state is the key of the running command, which moves the frames
public class BossCForCmd : Enemy
{
    public string soundOnHitPlayer = string.Empty;
    public string soundOnHitPlayerExtra = string.Empty;
    protected Dictionary<int, IBossCmd> _cmdDict = new Dictionary<int, IBossCmd>();

    public override void reset()
    {
        base.reset();
        initCmdList();
    }

    protected virtual void initCmdList()
    {
    }

    // the running command sets the frame (and so raises its events): no state zone is played
    public override void handleAnimation(float dt)
    {
    }

    public virtual void CmdPrepare()
    {
    }

    public virtual void CmdExcute()
    {
    }

    public virtual void CmdKeyFrame()
    {
    }

    public virtual void CmdStiff()
    {
    }

    public virtual void CmdDoubleStiff()
    {
    }

    public virtual void CmdComplete()
    {
    }

    public virtual void CmdForceComplete()
    {
    }
}
