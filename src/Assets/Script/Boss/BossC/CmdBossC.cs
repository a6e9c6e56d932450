/*
 * Runs one boss animation command, one call to Excute per tick. The first tick moves the boss to
 * the start of the frame zone for _aniState and calls CmdPrepare. Each later tick calls CmdExcute
 * and advances the frame, either one frame per tick or by fixed-timer time scaled by _aniTime. It
 * fires CmdKeyFrame at the key-frame offset and holds the frame for a stiff window at the stiff
 * offset. The command completes when the zone end is reached (after an optional loop count) or
 * when a frame or time cap runs out. The chained setters configure it before use, and Complete or
 * ForceComplete reset it so it can run again.
 */
using UnityEngine;

public class CmdBossC : AbsBaseCmd<BossCForCmd>
{
    private int _stiffTime;
    private int _stiffFrameOffset;
    private bool _isStiff;
    private int _stiffMax;
    /// <summary>
    /// An offset of 0 turns off the key-frame callback, so the zone's first frame can never be the
    /// key frame; the same holds for _stiffFrameOffset.
    /// </summary>
    private int _keyFrameOffset;

    private int _lastFramesClock;
    /// <summary>
    /// A value of 0 means no frame cap; _lastTime works the same way in seconds.
    /// </summary>
    private int _lastFrames;

    private bool isPrepare;

    private int _doubleStiffTime;
    private int _doubleStiffMax;
    private bool _hasDoubleStiff;

    private float _lastTime;
    private float _lastTimeClock;

    private float _aniClock;


    /// <summary>
    /// 0 means one frame per tick; otherwise frames per second of fixed-timer time.
    /// </summary>
    public float _aniTime;
    private int _aniFrames;
    public int _aniState;
    public CmdBossC(BossCForCmd boss, int aniState, int endState,int keyFrameOffset =0)
    {
        this._boss = (boss);
        this._aniState = aniState;
        this._endState = endState;
        this._stiffTime = 0;
        this._keyFrameOffset = keyFrameOffset;
    }
    public CmdBossC UseAniTimeCtrl(float aniTime)
    {
        this._aniTime = aniTime;
        return this;
    }
    public CmdBossC ExcuteLoopMax(int excuteLoopMax)
    {
        this._excuteLoopMax = excuteLoopMax;
        return this;
    }
    public CmdBossC StiffFrameAndMax(int stiffFrameOffset,int stiffMax)
    {
        this._stiffFrameOffset = stiffFrameOffset;
        this._stiffMax = stiffMax;
        return this;
    }
    public CmdBossC LastFrames(int lastMax)
    {
        this._lastFrames = lastMax;
        return this;
    }
    public CmdBossC LastTime(float lastMax)
    {
        this._lastTime = lastMax;
        return this;
    }
    public CmdBossC DoubleStiff(int doubleStiffMax)
    {
        this._doubleStiffMax = doubleStiffMax;
        return this;
    }
    public override void Excute()
    {
        if (!isPrepare)
        {
            isPrepare = true;
            // Zone x and y are inclusive, so x=10, y=19 gives 10 frames.
            this._aniFrames = (int)(this._boss.dicFrameZone[this._aniState].y - this._boss.dicFrameZone[this._aniState].x + 1);
            this._boss.frame = ((int)this._boss.dicFrameZone[this._aniState].x);
            this._boss.CmdPrepare();
        }

        // _doubleStiffTime counts only stiff ticks and is not cleared when a stiff window ends, so
        // CmdDoubleStiff fires at most once per run, after _doubleStiffMax stiff ticks in total.
        if (_isStiff&&!_hasDoubleStiff&&_doubleStiffMax>0)
        {
            _doubleStiffTime++;
            if (_doubleStiffTime>= _doubleStiffMax)
            {
                _hasDoubleStiff = true;
                _doubleStiffTime = 0;
                _boss.CmdDoubleStiff();
            }
        }

        // The caps are checked before CmdExcute, so the completing tick does no animation work.
        if (_lastFrames>0)
        {
            _lastFramesClock++;
            if (_lastFramesClock>= _lastFrames)
            {
                _lastFramesClock = 0;
                this.Complete();
                return;
            }
        }

        if (_lastTime>0)
        {
            _lastTimeClock += Game.Instance.fixedTimer.dt;
            if (_lastTimeClock>=_lastTime)
            {
                _lastTimeClock = 0;
                this.Complete();
                return;
            }
        }


        this._boss.CmdExcute();

        // A frame outside the zone is reset to its start. This is skipped while stiff, so the held
        // frame is kept.
        if (!this._isStiff)
        {
            if (this._boss.frame < (int)this._boss.dicFrameZone[this._aniState].x)
            {
                this._boss.frame = ((int)this._boss.dicFrameZone[this._aniState].x);
            }

            if (this._boss.frame> (int)this._boss.dicFrameZone[this._aniState].y)
            {
                this._boss.frame = ((int)this._boss.dicFrameZone[this._aniState].x);
            }
        }


        if (!this._isStiff)
        {
            if (_aniTime == 0)
            {
                this._boss.frame++;
            }
            else
            {
                // With _aniTime=20 and dt=0.02 the clock gains 0.4 frame per tick. The cast
                // truncates, so the shown frame changes about every third tick.
                _aniClock += Game.Instance.fixedTimer.dt * _aniTime;
                var offset = (int)(_aniClock % _aniFrames);
                this._boss.frame = ((int)this._boss.dicFrameZone[this._aniState].x) + offset;
            }

        }
        if (_keyFrameOffset!=0)
        {
            // Equality test: the callback fires on every tick the frame sits on this offset, and
            // in time mode it can be skipped when a tick advances more than one frame.
            if (this._boss.frame == ((int)this._boss.dicFrameZone[this._aniState].x)+_keyFrameOffset)
            {
                this._boss.CmdKeyFrame();
            }
        }

        if (_stiffFrameOffset!=0)
        {
            // With _stiffMax=3, CmdStiff fires once on entry and the tick returns with stiff time
            // 1, then 2. At 3 the stiff ends and that tick goes on to the end check. A _stiffMax
            // of 0 or less ends the stiff on the same tick it starts.
            if (this._boss.frame == ((int)this._boss.dicFrameZone[this._aniState].x) + _stiffFrameOffset)
            {
                if (!this._isStiff)
                {
                    this._isStiff = true;
                    this._boss.CmdStiff();
                }

                this._stiffTime++;

                if (this._stiffTime>= this._stiffMax)
                {
                    this._stiffTime = 0;
                    this._isStiff = false;
                }
                else
                {
                    return;
                }
            }
        }


        bool end = false;


        if (_aniTime == 0)
        {
            end = (this._boss.frame >= (int)this._boss.dicFrameZone[this._aniState].y);
        }
        else
        {
            // The modulo keeps the clock's overshoot, so the next loop starts partway through.
            end = (_aniClock >= _aniFrames);
            _aniClock %= _aniFrames;
        }

        if (end)
        {
            // A loop max of 0 or less completes at the first end; otherwise every end counts one
            // loop.
            if (this._excuteLoopMax > 0)
            {
                this._excuteLoopCount++;
                if (this._excuteLoopCount >= this._excuteLoopMax)
                {
                    this._excuteLoopCount = 0;
                    this.Complete();
                }
            }
            else
            {
                this.Complete();
            }

        }
    }

    public override void Complete()
    {
        this._boss.CmdComplete();
        // Clearing isPrepare makes the next Excute prepare again from the zone start.
        this.ClearCmd();

        base.Complete();
    }

    private void ClearCmd()
    {
        this._excuteLoopCount = 0;
        this._isStiff = false;
        this._stiffTime = 0;
        this._lastFramesClock = 0;
        this._doubleStiffTime = 0;
        this._hasDoubleStiff = false;

        // The boss takes _endState on both normal and forced completion.
        this._boss.state = _endState;
        isPrepare = false;
        _lastTimeClock = 0;
        _aniClock = 0;
    }

    public override void ForceComplete()
    {
        _boss.CmdForceComplete();
        ClearCmd();
        // Unlike Complete, this calls CmdForceComplete, skips base.Complete, and leaves the frame
        // on the zone's last frame with the loop count at its max.
        this._boss.frame = (int)this._boss.dicFrameZone[this._aniState].y;
        this._excuteLoopCount = this._excuteLoopMax;
    }
}
