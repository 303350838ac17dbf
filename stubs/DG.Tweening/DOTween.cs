// Stand-in for DOTween's DG.Tweening.DOTween: creates tweens and advances them once a frame over engine time.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening {
    public static class DOTween {
        private static readonly List<Tween> Active = new List<Tween>();
        private static DOTweenComponent _updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            return Play(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) {
            return Play(new ValueTweener<long>(getter, setter, endValue, duration, (a, b, t) => (long)System.Math.Round(a + (b - a) * (double)t)));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) {
            return Play(new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        /// <summary>Tweens only the alpha of a colour.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) {
            Color end = getter();
            end.a = endValue;
            return Play(new ValueTweener<Color>(getter, setter, end, duration, LerpColor));
        }

        public static Sequence Sequence() {
            return Play(new Sequence());
        }

        internal static Color LerpColor(Color a, Color b, float t) {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>Starts playing the new tween from the next frame, on the hidden updater object.</summary>
        internal static T Play<T>(T tween) where T : Tween {
            if (_updater == null) {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                _updater = go.AddComponent<DOTweenComponent>();
            }
            Active.Add(tween);
            return tween;
        }

        internal static void RemoveActive(Tween tween) {
            Active.Remove(tween);
        }

        /// <summary>Completes (with callbacks) every playing tween whose target is target; returns how many.</summary>
        internal static int Complete(object target) {
            int count = 0;
            foreach (Tween tween in Active.ToArray()) {
                if (tween.isActive && !tween.isComplete && Equals(tween.target, target)) {
                    tween.Goto(tween.FullDuration);
                    count++;
                }
            }
            return count;
        }

        /// <summary>Kills every playing tween whose target is target; returns how many.</summary>
        public static int Kill(object target) {
            int count = 0;
            foreach (Tween tween in Active.ToArray()) {
                if (tween.isActive && Equals(tween.target, target)) {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Like DOTween's default safe mode: a tween whose target was destroyed is killed, and one that
        /// throws (in a setter or callback) is logged and killed instead of stopping the others.
        /// </summary>
        internal static void Update(float deltaTime) {
            foreach (Tween tween in Active.ToArray()) {
                Object target = tween.target as Object;
                if (!ReferenceEquals(target, null) && target == null) {
                    tween.Kill();
                    continue;
                }
                try {
                    tween.Update(deltaTime);
                } catch (System.Exception e) {
                    Debug.LogWarning("DOTween: a tween error was caught and the tween killed: " + e);
                    tween.Kill();
                }
            }
            Active.RemoveAll(t => !t.isActive);
        }
    }
}
