// Stand-in for DOTween's core (DG.Tweening: Tween, Tweener, Ease, LoopType), written from the game's calls: tweens run on the engine's frame loop, ease to their end value, then call back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, OutSine, OutBack }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    // The running part shared by DOTween's Tweener and LeanTween's LTDescr.
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal object target;
        internal float duration, delay, position;
        internal int loops = 1;
        internal bool yoyo, unscaled, started;
        internal Func<float, float> ease;
        internal Action startup, complete;
        internal Action<float> apply;

        internal static T Start<T, V>(T tween, object target, Func<V> get, Action<V> set, V end, float duration, Func<V, V, float, V> lerp) where T : Tween
        {
            V from = default(V);
            tween.target = target;
            tween.duration = duration;
            tween.startup = () => from = get();
            tween.apply = e => set(lerp(from, end, e));
            running.Add(tween);
            Engine.OnFrame -= Frame;
            Engine.OnFrame += Frame;
            return tween;
        }

        // Kills the tweens of a target; with complete, each first jumps to its end and calls back.
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in running.ToArray())
            {
                if (tween.target != target || !running.Contains(tween)) continue;
                count++;
                if (!complete) running.Remove(tween);
                else
                {
                    if (!tween.started) tween.startup();
                    tween.Finish();
                }
            }
            return count;
        }

        static void Frame()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!running.Contains(tween)) continue;
                try
                {
                    tween.Step();
                }
                catch (Exception e)
                {
                    running.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }

        void Step()
        {
            if (target is UnityEngine.Object o && o == null)
            {
                running.Remove(this);
                return;
            }
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            // The update a tween starts on (its delay over) sets its start values; time counts from the next.
            if (!started)
            {
                delay -= dt;
                if (delay > 0f) return;
                started = true;
                startup();
                dt = 0f;
            }
            position += dt;
            int loop = duration > 0f ? (int)(position / duration) : int.MaxValue;
            if (loops >= 0 && loop >= loops)
            {
                Finish();
                return;
            }
            float t = duration > 0f ? (position - loop * duration) / duration : 1f;
            if (yoyo && loop % 2 == 1) t = 1f - t;
            apply(ease(t));
        }

        // The end value of the last loop (the start again after an even number of yoyo loops), then the callback.
        void Finish()
        {
            running.Remove(this);
            apply(yoyo && loops % 2 == 0 ? 0f : 1f);
            complete?.Invoke();
        }

        internal static float Lerp(float a, float b, float e) => e == 1f ? b : a + (b - a) * e;
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float e) => new Vector2(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e));
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e) => new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
        internal static Color Lerp(Color a, Color b, float e) => new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));

        // Euler angles along the shorter way round, ending on the exact end angles.
        internal static Vector3 LerpAngles(Vector3 a, Vector3 b, float e) => e == 1f ? b : new Vector3(LerpAngle(a.x, b.x, e), LerpAngle(a.y, b.y, e), LerpAngle(a.z, b.z, e));

        static float LerpAngle(float a, float b, float e) => a + (((b - a) % 360f + 540f) % 360f - 180f) * e;
    }

    public sealed class Tweener : Tween
    {
        internal Tweener()
        {
            ease = Easing.OutQuad;
            // The game's DOTween settings: time-scale independent (its dialogs and countdowns tween while Time.timeScale is 0, none calls SetUpdate).
            unscaled = true;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = Easing.Of(ease);
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // loops -1: for ever.
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            complete = () => action?.Invoke();
            return this;
        }
    }

    // The ordinary easing formulas, t and the result from 0 to 1.
    internal static class Easing
    {
        public static float Linear(float t) => t;
        public static float InQuad(float t) => t * t;
        public static float OutQuad(float t) => 1f - (1f - t) * (1f - t);
        public static float InOutQuad(float t) => t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2) / 2f;
        public static float OutCubic(float t) => 1f - Pow(1f - t, 3);
        public static float InOutCubic(float t) => t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3) / 2f;
        public static float InQuart(float t) => t * t * t * t;
        public static float OutQuart(float t) => 1f - Pow(1f - t, 4);
        public static float InOutQuart(float t) => t < 0.5f ? 8f * t * t * t * t : 1f - Pow(-2f * t + 2f, 4) / 2f;
        public static float OutSine(float t) => (float)Math.Sin(t * Math.PI / 2);
        public static float InOutSine(float t) => (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
        public static float OutBack(float t) => 1f + 2.70158f * Pow(t - 1f, 3) + 1.70158f * Pow(t - 1f, 2);

        static float Pow(float x, int n) => (float)Math.Pow(x, n);

        public static Func<float, float> Of(Ease ease)
        {
            switch (ease)
            {
                case Ease.InQuad: return InQuad;
                case Ease.OutQuad: return OutQuad;
                case Ease.InOutQuad: return InOutQuad;
                case Ease.OutCubic: return OutCubic;
                case Ease.InOutCubic: return InOutCubic;
                case Ease.InQuart: return InQuart;
                case Ease.OutQuart: return OutQuart;
                case Ease.InOutQuart: return InOutQuart;
                case Ease.OutSine: return OutSine;
                case Ease.OutBack: return OutBack;
                default: return Linear;
            }
        }
    }
}
