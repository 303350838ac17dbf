// Stand-in for DOTween's ease evaluation: maps a tween's 0..1 progress through its ease.
using UnityEngine;

namespace DG.Tweening {
    /// <summary>
    /// Values other than the six named eases and the custom curve run linear here, while DOTween
    /// evaluates its full ease set with duration, overshoot and period.
    /// </summary>
    internal static class EaseManager {
        public static float Evaluate(Ease ease, AnimationCurve curve, float t) {
            switch (ease) {
                case Ease.Linear:
                    return t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.InExpo:
                    return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case Ease.INTERNAL_Custom:
                    return curve != null ? curve.Evaluate(t) : t;
                default:
                    return t;
            }
        }
    }
}
