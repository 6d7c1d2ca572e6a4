// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType), written from the game's calls: tweens on a GameObject run on the frame loop (DOTween's stand-in runner), ease to their end value and call back; cancel stops them.
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Eight ease types are declared here, while LeanTween's own enum has many more (easeInQuad,
/// easeInOutCubic, easeOutElastic and others), so code that names one of those will not compile
/// against this stub.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad, easeInOutQuad, easeOutSine, easeInOutSine, easeInQuart, easeOutQuart, easeOutBack }

public sealed class LTDescr : Tween
{
    Action<float> onUpdateFloat;
    Action<Color> onUpdateColor;

    internal LTDescr()
    {
        ease = Easing.Linear;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        switch (easeType)
        {
            case LeanTweenType.easeOutQuad: ease = Easing.OutQuad; break;
            case LeanTweenType.easeInOutQuad: ease = Easing.InOutQuad; break;
            case LeanTweenType.easeOutSine: ease = Easing.OutSine; break;
            case LeanTweenType.easeInOutSine: ease = Easing.InOutSine; break;
            case LeanTweenType.easeInQuart: ease = Easing.InQuart; break;
            case LeanTweenType.easeOutQuart: ease = Easing.OutQuart; break;
            case LeanTweenType.easeOutBack: ease = Easing.OutBack; break;
            default: ease = Easing.Linear; break;
        }
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        complete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color> onUpdate)
    {
        onUpdateColor = onUpdate;
        return this;
    }

    // true: the tween runs on real time, whatever Time.timeScale is.
    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        unscaled = useEstimatedTime;
        return this;
    }

    internal static LTDescr Float(GameObject gameObject, Func<float> get, Action<float> set, float to, float time)
    {
        LTDescr d = new LTDescr();
        return Start(d, gameObject, get, v => { set?.Invoke(v); d.onUpdateFloat?.Invoke(v); }, to, time, Lerp);
    }

    internal static LTDescr Vector(GameObject gameObject, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
        => Start(new LTDescr(), gameObject, get, set, to, time, Lerp);

    internal static LTDescr ColorValue(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = new LTDescr();
        return Start(d, gameObject, () => from, v => d.onUpdateColor?.Invoke(v), to, time, Lerp);
    }
}

public static class LeanTween
{
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
        => LTDescr.Float(gameObject, () => from, null, to, time);

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
        => LTDescr.Float(gameObject, () => from, callOnUpdate, to, time);

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
        => LTDescr.ColorValue(gameObject, from, to, time);

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
        => LTDescr.Float(canvasGroup.gameObject, () => canvasGroup.alpha, v => canvasGroup.alpha = v, to, time);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return LTDescr.Vector(gameObject, () => t.localPosition, v => t.localPosition = v, to, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return LTDescr.Float(gameObject, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), to, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return LTDescr.Float(gameObject, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), to, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return LTDescr.Vector(gameObject, () => t.localScale, v => t.localScale = v, to, time);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return LTDescr.Float(gameObject, () => t.localScale.x, v => t.localScale = new Vector3(v, t.localScale.y, t.localScale.z), to, time);
    }

    // Stops the tweens of a GameObject without calling their completion.
    public static void cancel(GameObject gameObject) => Tween.Kill(gameObject, false);
}
