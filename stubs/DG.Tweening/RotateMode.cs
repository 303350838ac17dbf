// Stand-in for DOTween's DG.Tweening.RotateMode.
namespace DG.Tweening {
    public enum RotateMode {
        /// <summary>Turns by the shortest way to the end angles, never more than 180 degrees per axis.</summary>
        Fast
    }
}
