// Stand-in for DOTween's DG.Tweening.Tweener: a tween that drives one value from a start to an end.
namespace DG.Tweening {
    public abstract class Tweener : Tween {
        /// <summary>Sets the value the tween starts from instead of the one read when it starts.</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);

        /// <summary>Makes the tween run from its end value to the current value; jumps there now.</summary>
        internal abstract void SetFrom();
    }
}
