/*
 * Produces, on each call, countSpectrum weights in [0,1] that light up the indices near one or
 * more moving peaks. Each subclass moves its peak or peaks by time and writes a triangular
 * falloff, (4 - distance) / 4, which is zero at distance 4 or more. The same list instance is
 * overwritten and returned on every call, so callers that keep values must copy them. The base
 * class returns all zeros.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicSpectrum
{
    public int countSpectrum=1;
    protected List<float> listResult;
    public MagicSpectrum(int count)
    {
        this.countSpectrum = count;
        listResult = new List<float>(countSpectrum);
        for (int i = 0; i < countSpectrum; i++)
        {
            listResult.Add(0);
        }
    }

    public virtual List<float> getSpectrumList(float dt)
    {
        return listResult;
    }
}

public class MagicSpectrumLinear : MagicSpectrum
{
    private float currentSpectrum = 0;

    private float stepRate = 0.333f;
    public MagicSpectrumLinear(int count) : base(count)
    {

    }
    public override List<float> getSpectrumList(float dt)
    {
        // The peak moves countSpectrum × 0.333 indices per second, so it sweeps the whole range in
        // about 3 seconds and wraps to 0.
        currentSpectrum += dt * (countSpectrum * stepRate);
        currentSpectrum = currentSpectrum % countSpectrum;
        for (int i = 0; i < countSpectrum; i++)
        {
            // Distance does not wrap around the ends, so the peak fades out at the last index and
            // reappears at 0. With count 10 and the peak at 2.5, index 0 gets 0.375.
            var distance = Mathf.Abs(i - currentSpectrum);
            if (distance>=4)
            {
                listResult[i] = 0;
            }
            else
            {
                listResult[i] = (4 - distance) / 4;
            }
        }

        return base.getSpectrumList(dt);
    }
}


public class MagicSpectrumLinearDouble : MagicSpectrum
{
    private float currentSpectrum = 0;

    private float stepRate = 0.333f;
    public MagicSpectrumLinearDouble(int count) : base(count)
    {

    }
    public override List<float> getSpectrumList(float dt)
    {
        currentSpectrum += dt * (countSpectrum * stepRate);
        currentSpectrum = currentSpectrum % countSpectrum;

        float p1 = currentSpectrum;
        // The second peak mirrors the first across the range. With count 10 and p1 at 2, p2 is 8,
        // and the two peaks meet in the middle.
        float p2 = countSpectrum - currentSpectrum;


        for (int i = 0; i < countSpectrum; i++)
        {
            var distance = Mathf.Min(Mathf.Abs(i - p1),Mathf.Abs(i-p2));
            if (distance>=4)
            {
                listResult[i] = 0;
            }
            else
            {
                listResult[i] = (4 - distance) / 4;
            }
        }

        return base.getSpectrumList(dt);
    }
}
public class MagicSpectrumSin : MagicSpectrum
{
    private float currentSpectrum = 0;
    private float peak;


    public MagicSpectrumSin(int count) : base(count)
    {

    }
    public override List<float> getSpectrumList(float dt)
    {
        // The dt parameter is ignored here in favour of the fixed timer. The phase grows by π/2
        // per second, so one full back-and-forth takes 4 seconds.
        currentSpectrum += Game.Instance.fixedTimer.dt * Mathf.PI / 2;

        // The cosine maps the phase onto the range from countSpectrum - 1 down to 0 and back, so
        // the peak eases at both ends.
        peak =( Mathf.Cos(currentSpectrum) + 1) * (countSpectrum - 1) / 2;

        for (int i = 0; i < countSpectrum; i++)
        {
            var distance = Mathf.Abs(i - peak);

            if (distance>=4)
            {
                listResult[i] = 0;
            }
            else
            {
                listResult[i] = (4 - distance) / 4;
                
            }
        }

        return base.getSpectrumList(dt);
    }
}

public class MagicSpectrumTogether : MagicSpectrum
{
    private float currentSpectrum=0;



    private float stepRate = 0.3f;

    public MagicSpectrumTogether(int count) : base(count)
    {

    }

    public override List<float> getSpectrumList(float dt)
    {
        currentSpectrum += dt;

        currentSpectrum = currentSpectrum % 2;

        for (int i = 0; i < countSpectrum; i++)
        {
            // A clock in (0,1] gives 0 and one in (1,2) gives 1, so every index switches off and
            // on together each second. At exactly 0 the result is -1, which is clamped to 0.
            listResult[i] = Mathf.Clamp01( Mathf.CeilToInt(currentSpectrum)-1);
        }

        return base.getSpectrumList(dt);
    }
}
