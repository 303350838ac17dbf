// Stand-in for DOTween's DG.Tweening.Ease: the eases used, with DOTween's values.
namespace DG.Tweening {
    public enum Ease {
        Linear = 1,
        OutQuad = 6,
        InOutQuad = 7,
        InOutCubic = 10,
        InQuart = 11,
        InExpo = 17,
        /// <summary>Set by SetEase(AnimationCurve).</summary>
        INTERNAL_Custom = 37
    }
}
