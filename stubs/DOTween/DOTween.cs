// Stand-in for DOTween (DG.Tweening): tweens that advance each frame by Time.deltaTime after Update
// (OutQuad ease), with the shortcuts and callbacks the game uses.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        internal object target;               // a destroyed UnityEngine.Object target kills the tween (safe mode)
        internal float duration, elapsed;
        internal bool ignoreTimeScale, started, active = true;
        internal Action startup;              // reads the start values on the first update
        internal Action<float> apply;         // sets the value for the eased progress 0..1
        internal TweenCallback onStart, onComplete;
    }

    public class Tweener : Tween { }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween without completing it (OnComplete does not run).</summary>
        public static void Kill(this Tween t) => t.active = false;
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return TweenRunner.Add(new Tweener
            {
                target = target, duration = duration,
                startup = () => from = target.position,
                apply = p => target.position = from + (endValue - from) * p
            });
        }

        /// <summary>Turns the transform to look at towards (world up), by the shortest euler angles.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Vector3 from = default, delta = default;
            return TweenRunner.Add(new Tweener
            {
                target = target, duration = duration,
                startup = () =>
                {
                    from = target.eulerAngles;
                    Vector3 dir = towards - target.position;
                    if (dir.x == 0 && dir.y == 0 && dir.z == 0) return;
                    Vector3 to = Quaternion.LookRotation(dir, Vector3.up).eulerAngles;
                    delta = new Vector3(Wrap(to.x - from.x), Wrap(to.y - from.y), Wrap(to.z - from.z));
                },
                apply = p => target.rotation = Quaternion.Euler(from + delta * p)
            });
        }

        static float Wrap(float a) { a %= 360f; return a > 180f ? a - 360f : a < -180f ? a + 360f : a; }
    }

    public static class DOVirtual
    {
        /// <summary>Tweens a float from..to, handing each value to onVirtualUpdate.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => TweenRunner.Add(new Tweener { duration = duration, apply = p => onVirtualUpdate(from + (to - from) * p) });

        /// <summary>Calls callback after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => TweenRunner.Add(new Tweener { duration = delay, ignoreTimeScale = ignoreTimeScale, onComplete = callback });
    }

    /// <summary>Holds the playing tweens and advances them in Engine.AfterUpdate.</summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static int lastFrame;

        // The frame count going back means Engine.Reset: the old run's tweens are dropped.
        static void CheckReset()
        {
            if (Time.frameCount < lastFrame) tweens.Clear();
            lastFrame = Time.frameCount;
        }

#pragma warning disable CA2255 // the stand-in subscribes when the assembly loads
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() => Engine.AfterUpdate += Tick;
#pragma warning restore CA2255

        internal static T Add<T>(T t) where T : Tween { CheckReset(); tweens.Add(t); return t; }

        static void Tick()
        {
            CheckReset();
            // Tweens added during this tick (e.g. from OnComplete) start next frame.
            for (int i = 0, n = tweens.Count; i < n; i++)
            {
                Tween t = tweens[i];
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.active = false; continue; }
                try
                {
                    if (!t.started)
                    {
                        t.started = true;
                        t.startup?.Invoke();
                        t.onStart?.Invoke();
                        if (!t.active) continue;
                    }
                    t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                    float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                    t.apply?.Invoke(1f - (1f - p) * (1f - p)); // OutQuad
                    if (p >= 1f && t.active)
                    {
                        t.active = false;
                        t.onComplete?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    // Safe mode: a failing tween is killed and reported, the others go on.
                    t.active = false;
                    Debug.LogError("DOTween: a tween was killed after an error: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}
