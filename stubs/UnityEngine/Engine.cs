// Stand-in for the Unity engine's player loop: the host drives frames through this class.
using System;

namespace UnityEngine
{
    public static class Engine
    {
        // Raised once a frame after the scripts' Update, for tweens and other per-frame work of the stand-ins.
        public static event Action OnFrame;

        public static void RaiseFrame()
        {
            OnFrame?.Invoke();
        }
    }
}
