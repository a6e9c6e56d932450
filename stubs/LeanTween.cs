// Stand-in for the LeanTween plug-in (the game's modified copy, with RatioPassed and alphaTK2dSprite), written from the game's callers because the plug-in is not available.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only seven ease types exist here, where LeanTweenType has many more, such as notUsed, easeInQuad
/// and easeOutElastic.
/// </summary>
public enum LeanTweenType { linear, easeInOutQuint, easeInOutExpo, easeOutBack, easeOutQuad, easeOutCubic, easeInSine }

public class LTDescr
{
    internal GameObject go;
    internal float time, delay;
    internal double passed;
    internal bool paused, started, removed, pingPong, back;
    internal int loopCount, loopsDone;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete, begin;
    internal Action<float, float> apply;   // (raw ratio along from->to, eased ratio)

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }
}

/// <summary>
/// Unlike LeanTween, which makes a hidden object whose component advances the tweens each frame,
/// nothing here runs on its own: a tween moves only when the host calls the static update.
/// </summary>
public class LeanTween : MonoBehaviour
{
    /// <summary>Raw (un-eased) ratio 0..1 along from->to of the tween whose callback is running.</summary>
    public static float RatioPassed;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr add(GameObject go, float time, Action begin, Action<float, float> apply)
    {
        var t = new LTDescr { go = go, time = time, begin = begin, apply = apply };
        tweens.Add(t);
        return t;
    }

    static float lerp(float from, float to, float raw, float e) => raw >= 1 ? to : raw <= 0 ? from : from + (to - from) * e;
    static Vector3 lerp(Vector3 a, Vector3 b, float raw, float e) => new Vector3(lerp(a.x, b.x, raw, e), lerp(a.y, b.y, raw, e), lerp(a.z, b.z, raw, e));

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
        => add(gameObject, time, null, (raw, e) => callOnUpdate(lerp(from, to, raw, e)));

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
        => add(gameObject, time, null, (raw, e) => callOnUpdate(lerp(from, to, raw, e)));

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = default;
        return add(gameObject, time, () => from = gameObject.transform.localPosition,
            (raw, e) => gameObject.transform.localPosition = lerp(from, to, raw, e));
    }

    public static LTDescr alphaTK2dSprite(GameObject gameObject, float to, float time)
    {
        float from = 0;
        return add(gameObject, time, () => from = gameObject.GetComponent<tk2dBaseSprite>().color.a, (raw, e) =>
        {
            var sprite = gameObject.GetComponent<tk2dBaseSprite>();
            var c = sprite.color;
            c.a = lerp(from, to, raw, e);
            sprite.color = c;
        });
    }

    static void each(GameObject go, Action<LTDescr> f)
    {
        foreach (var t in tweens.ToArray())
            if (ReferenceEquals(t.go, go)) f(t);
    }

    public static void cancel(GameObject gameObject) => each(gameObject, remove);
    public static void pause(GameObject gameObject) => each(gameObject, t => t.paused = true);
    public static void resume(GameObject gameObject) => each(gameObject, t => t.paused = false);
    public static bool isTweening(GameObject gameObject) => tweens.Exists(t => ReferenceEquals(t.go, gameObject));

    static void remove(LTDescr t) { t.removed = true; tweens.Remove(t); }

    /// <summary>Advances every tween by one frame (Time.deltaTime); called once per frame by the engine loop.</summary>
    public static void update()
    {
        float dt = Time.deltaTime;
        foreach (var t in tweens.ToArray())
        {
            if (t.removed) continue;
            if (t.go == null) { remove(t); continue; }   // destroyed object: dropped, no onComplete
            if (t.paused) continue;
            if (!t.started)
            {
                if (t.delay > 1e-5f) { t.delay -= dt; continue; }
                t.started = true;
                t.begin?.Invoke();
            }
            t.passed += dt;
            float leg = t.time <= 0 || t.passed >= t.time - 1e-6 ? 1f : (float)(t.passed / t.time);
            float raw = t.back ? 1f - leg : leg;
            RatioPassed = raw;
            t.apply(raw, leg >= 1 ? raw : ease(t.ease, raw));
            if (t.removed || leg < 1) continue;
            t.loopsDone++;
            bool forever = t.loopCount < 0 || (t.loopCount == 0 && t.pingPong);
            if (forever || t.loopsDone < t.loopCount)
            {
                t.passed = 0;
                if (t.pingPong) t.back = !t.back;
                continue;
            }
            remove(t);
            RatioPassed = raw;
            t.onComplete?.Invoke();
        }
    }

    static float ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - MathF.Pow(-2 * t + 2, 5) / 2;
            case LeanTweenType.easeInOutExpo:
                return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, -20 * t + 10)) / 2;
            case LeanTweenType.easeOutBack: { const float s = 1.70158f; float u = t - 1; return 1 + (s + 1) * u * u * u + s * u * u; }
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
            case LeanTweenType.easeInSine: return 1 - MathF.Cos(t * MathF.PI / 2);
            default: return t;
        }
    }
}
