// Stand-in for the LeanTween tween kit: scale and move tweens of a RectTransform with easing, ping-pong and loops.
using UnityEngine;

public enum LeanTweenType
{
    notUsed,
    linear,
    easeOutQuad,
    easeInQuad,
    easeInOutQuad,
    easeOutBack
}

/// <summary>One running tween; its setters return it so calls can be chained.</summary>
public class LTDescr
{
    const float BackOvershoot = 1.70158f;
    // Frame times add up with float error; a run this close to its end counts as ended.
    const float Epsilon = 1e-4f;

    readonly Transform target;
    readonly bool scaling;
    readonly Vector3 from, to;
    readonly float time;
    LeanTweenType ease = LeanTweenType.linear;
    bool pingPong, backward;
    int loops = 1, runsDone;
    float passed;

    internal LTDescr(Transform target, bool scaling, Vector3 to, float time)
    {
        this.target = target;
        this.scaling = scaling;
        this.to = to;
        this.time = time;
        if (target != null)
            from = scaling ? target.localScale : target.localPosition;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    /// <summary>Goes to the target and back, without end.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    /// <summary>Plays the run loopCount times, each from the start value.</summary>
    public LTDescr setLoopCount(int loopCount)
    {
        loops = loopCount;
        return this;
    }

    /// <summary>Advances the tween by this frame's scaled time; false once it has ended.</summary>
    internal bool Step()
    {
        if (target == null)
            return false;
        if (time <= Epsilon)
        {
            Apply(to);
            return false;
        }
        passed += Time.deltaTime;
        while (passed >= time - Epsilon)
        {
            passed = Mathf.Max(passed - time, 0);
            if (pingPong)
                backward = !backward;
            else if (++runsDone >= loops)
            {
                Apply(to);
                return false;
            }
        }
        float t = passed / time;
        Apply(from + (to - from) * Ease(ease, backward ? 1 - t : t));
        return true;
    }

    void Apply(Vector3 value)
    {
        if (scaling)
            target.localScale = value;
        else
            target.localPosition = value;
    }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad:
                return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeInQuad:
                return t * t;
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case LeanTweenType.easeOutBack:
                float u = t - 1;
                return u * u * ((BackOvershoot + 1) * u + BackOvershoot) + 1;
            default:
                return t;
        }
    }
}

public class LeanTween
{
    /// <summary>Tweens localScale from its value now to the target over time seconds.</summary>
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return Begin(new LTDescr(rectTrans, true, to, time));
    }

    /// <summary>Tweens localPosition from its value now to the target over time seconds.</summary>
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return Begin(new LTDescr(rectTrans, false, to, time));
    }

    static LTDescr Begin(LTDescr tween)
    {
        KitRunner.EachFrame(tween.Step);
        return tween;
    }
}
