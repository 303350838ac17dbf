// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: tweens of engine component properties.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    /// <summary>
    /// Each shortcut here is a ValueTweener targeting the component. Unlike DOTween, the snapping,
    /// elasticity and randomness arguments are ignored.
    /// </summary>
    public static class ShortcutExtensions {
        private static readonly Func<Vector3, Vector3, float, Vector3> Lerp3 = (a, b, t) => a + (b - a) * t;
        private static readonly Func<float, float, float, float> Lerp1 = (a, b, t) => a + (b - a) * t;

        /// <summary>
        /// snapping has no effect in this stub, unlike DOTween, which rounds the tweened values to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            return Shortcut(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp3);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false) {
            return Shortcut(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration, Lerp3);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            return Shortcut(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp3);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return Shortcut(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration, LerpAngles);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return Shortcut(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, LerpAngles);
        }

        /// <summary>Swings towards punch and back, vibrato times, dying away to the start value.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
            // elasticity is ignored here. In DOTween it sets how far, from 0 to 1, the swing goes
            // back past the start value.
            return Shortcut(target, () => target.localPosition, v => target.localPosition = v, punch, duration, Punch(punch, vibrato));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
            return Shortcut(target, () => target.localScale, v => target.localScale = v, punch, duration, Punch(punch, vibrato));
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
            return Shortcut(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), punch, duration, Punch(punch, vibrato));
        }

        /// <summary>Moves to random offsets up to strength, vibrato times, dying away to the start value.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) {
            // randomness is ignored. DOTween uses it to limit the angle by which each new shake
            // direction turns; here each offset is drawn fully at random.
            return Shortcut(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration, Shake(strength, vibrato));
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) {
            return Shortcut(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration, Shake(strength, vibrato));
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f) {
            return Shortcut(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), Vector3.zero, duration, Shake(strength, vibrato));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
            return Shortcut(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp1);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
            return Shortcut(target, () => target.color, v => target.color = v, endValue, duration, DOTween.LerpColor);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
            return Shortcut(target, () => target.color, v => target.color = v, endValue, duration, DOTween.LerpColor);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) {
            return Shortcut(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, Lerp1);
        }

        /// <summary>Completes the playing tweens made by these shortcuts on target; returns how many.</summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) {
            // withCallbacks is ignored. Completing runs Goto, so callbacks a sequence passes on
            // the way always fire, whereas DOTween skips them unless withCallbacks is true.
            return DOTween.Complete(target);
        }

        private static Tweener Shortcut<T>(Component target, Core.DOGetter<T> getter, Core.DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) {
            ValueTweener<T> tween = DOTween.Play(new ValueTweener<T>(getter, setter, endValue, duration, lerp));
            tween.target = target;
            return tween;
        }

        /// <summary>Turns each axis the shortest way, so no axis turns more than 180 degrees.</summary>
        private static Vector3 LerpAngles(Vector3 a, Vector3 b, float t) {
            return new Vector3(a.x + DeltaAngle(a.x, b.x) * t, a.y + DeltaAngle(a.y, b.y) * t, a.z + DeltaAngle(a.z, b.z) * t);
        }

        private static float DeltaAngle(float from, float to) {
            float d = (to - from) % 360f;
            if (d > 180f) {
                d -= 360f;
            } else if (d < -180f) {
                d += 360f;
            }
            return d;
        }

        private static Func<Vector3, Vector3, float, Vector3> Punch(Vector3 punch, int vibrato) {
            return (start, end, t) => start + punch * (Mathf.Sin(t * Mathf.PI * Mathf.Max(1, vibrato)) * (1f - t));
        }

        private static Func<Vector3, Vector3, float, Vector3> Shake(float strength, int vibrato) {
            Vector3 offset = Vector3.zero;
            int step = -1;
            return (start, end, t) => {
                int s = Mathf.FloorToInt(t * Mathf.Max(1, vibrato));
                if (s != step) {
                    step = s;
                    offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f) * strength;
                }
                return t >= 1f ? start : start + offset * (1f - t);
            };
        }
    }
}
