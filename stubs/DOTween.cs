// Stand-in for DOTween (DG.Tweening): the fades that src/ starts, moved on by the engine's frames.
using System;
using Stubs;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Graphic target;
        internal float endValue;
        internal float duration;
        internal float delay;
        internal int startFrame;
        internal float? from;
        internal TweenCallback onComplete;

        // After the delay the alpha goes from its value then to endValue over the duration.
        internal void Advance()
        {
            float elapsed = (Engine.Frames - startFrame) * Engine.Step - delay;
            if (elapsed < -0.001f)
            {
                return;
            }
            from ??= target.color.a;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration + 0.001f);
            UnityEngine.Color c = target.color;
            // The alpha moves linearly in this stub, unlike DOTween, whose default ease is
            // OutQuad.
            c.a = t >= 1 ? endValue : from.Value + (endValue - from.Value) * t;
            target.color = c;
            if (t >= 1)
            {
                Engine.Tweens.Remove(this);
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        /// <summary>For Image and Text alike.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            Tweener t = new Tweener { target = target, endValue = endValue, duration = duration, startFrame = Engine.Frames };
            Engine.Tweens.Add(t);
            return t;
        }
    }
}
