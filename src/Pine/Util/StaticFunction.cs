// Pine framework helpers: colour channel from 0..255, easing between two values by t in 0..1, mail-link escaping.
using System;

namespace Pine.Util
{
    public static class StaticFunction
    {
        public static float GetValueColor(int value)
        {
            return value / 255f;
        }

        public static float EaseInQuad(float from, float to, float t)
        {
            return from + (to - from) * t * t;
        }

        public static float EaseInSine(float from, float to, float t)
        {
            return to - (to - from) * MathF.Cos(t * MathF.PI / 2f);
        }

        public static float EaseOutSine(float from, float to, float t)
        {
            return from + (to - from) * MathF.Sin(t * MathF.PI / 2f);
        }

        public static float EaseInOutSine(float from, float to, float t)
        {
            return from + (to - from) * (1f - MathF.Cos(MathF.PI * t)) / 2f;
        }

        public static float EaseOutQuint(float from, float to, float t)
        {
            float u = t - 1f;
            return from + (to - from) * (u * u * u * u * u + 1f);
        }

        // Subject and body of a mailto: link (spaces as %20, not '+').
        public static string EscapeUrlForMail(string text)
        {
            return Uri.EscapeDataString(text);
        }
    }
}
