// Stand-in for DOTween's DG.Tweening.LoopType.
namespace DG.Tweening {
    public enum LoopType {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Every other loop runs backwards.</summary>
        Yoyo
    }
}
