// Stand-in for DOTween's DG.Tweening.TweenExtensions: control of a running tween.
namespace DG.Tweening {
    public static class TweenExtensions {
        /// <summary>Stops the tween for good; with complete it first jumps to its end. Nested tweens are left to their sequence.</summary>
        public static void Kill(this Tween t, bool complete = false) {
            if (t.isSequenced || !t.isActive) {
                return;
            }
            if (complete) {
                t.Goto(t.FullDuration);
            }
            t.Kill();
            DOTween.RemoveActive(t);
        }

        /// <summary>Jumps to the end, firing the callbacks passed on the way and OnComplete.</summary>
        public static void Complete(this Tween t, bool withCallbacks) {
            if (t.isSequenced || !t.isActive) {
                return;
            }
            t.Goto(t.FullDuration);
        }

        public static float Duration(this Tween t, bool includeLoops = true) {
            return includeLoops ? t.FullDuration : t.duration;
        }

        public static bool IsPlaying(this Tween t) {
            return t.isActive && t.isPlaying;
        }
    }
}
