// Small working replacement of the LeanTween tween library: only the members the scripts call.
// Tweens advance with scaled time from the Update of a hidden DontDestroyOnLoad GameObject, and a
// tween whose target object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal bool hasTarget;
    internal float duration, passed;
    internal Action<float> apply;
    internal Func<float, float> ease = t => t;
    internal Action onComplete;
    internal Action<float> onUpdate;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setEaseOutExpo() => Ease(t => t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t));
    public LTDescr setEaseInExpo() => Ease(t => t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f));
    public LTDescr setEaseInSine() => Ease(t => 1f - Mathf.Cos(t * Mathf.PI / 2f));
    public LTDescr setEaseInOutSine() => Ease(t => -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f);
    public LTDescr setEaseOutQuint() => Ease(t => 1f - Mathf.Pow(1f - t, 5f));
    public LTDescr setEaseInCubic() => Ease(t => t * t * t);
    public LTDescr setEaseInOutCubic() => Ease(t => t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f);

    private LTDescr Ease(Func<float, float> ease) { this.ease = ease; return this; }
}

public class LeanTween : MonoBehaviour
{
    private static LeanTween runner;
    private readonly List<LTDescr> tweens = new List<LTDescr>();

    private static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (runner == null)
        {
            GameObject holder = new GameObject("~LeanTween");
            DontDestroyOnLoad(holder);
            runner = holder.AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { target = target, hasTarget = target != null, duration = time, apply = apply };
        // The list grows without bound here, while LeanTween itself keeps a fixed pool of tween
        // slots, sized by LeanTween.init, and logs an error when they run out.
        runner.tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.hasTarget && tween.target == null) { tweens.Remove(tween); continue; }
            tween.passed += Time.deltaTime;
            float ratio = tween.duration <= 0f ? 1f : Mathf.Min(tween.passed / tween.duration, 1f);
            tween.apply(tween.ease(ratio));
            if (ratio < 1f) continue;
            tweens.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }

    private static float Lerp(float from, float to, float t) => from + (to - from) * t;

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time) =>
        Add(gameObject, time, t => callOnUpdate(new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t))));

    public static LTDescr value(float from, float to, float time)
    {
        LTDescr tween = null;
        tween = Add(null, time, t => tween.onUpdate?.Invoke(Lerp(from, to, t)));
        return tween;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Add(gameObject, time, t => gameObject.transform.localScale = from + (to - from) * t);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        float from = gameObject.transform.localScale.y;
        return Add(gameObject, time, t =>
        {
            Vector3 s = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(s.x, Lerp(from, to, t), s.z);
        });
    }

    internal static LTDescr move(Transform transform, Vector3 to, float time)
    {
        Vector3 from = transform.position;
        return Add(transform.gameObject, time, t => transform.position = from + (to - from) * t);
    }

    internal static LTDescr moveLocalY(Transform transform, float to, float time)
    {
        float from = transform.localPosition.y;
        return Add(transform.gameObject, time, t =>
        {
            Vector3 p = transform.localPosition;
            transform.localPosition = new Vector3(p.x, Lerp(from, to, t), p.z);
        });
    }

    internal static LTDescr rotateZ(Transform transform, float to, float time)
    {
        float from = transform.localEulerAngles.z;
        return Add(transform.gameObject, time, t =>
        {
            Vector3 e = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(e.x, e.y, Lerp(from, to, t));
        });
    }
}

public static class LeanTweenExtensions
{
    public static LTDescr LeanMove(this Transform transform, Vector3 to, float time) => LeanTween.move(transform, to, time);
    public static LTDescr LeanMoveLocalY(this Transform transform, float to, float time) => LeanTween.moveLocalY(transform, to, time);
    public static LTDescr LeanRotateZ(this Transform transform, float to, float time) => LeanTween.rotateZ(transform, to, time);
}
