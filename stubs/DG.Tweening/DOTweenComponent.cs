// Stand-in for DOTween's hidden updater object: advances the tweens each engine frame by the frame's time.
using UnityEngine;

namespace DG.Tweening {
    internal class DOTweenComponent : MonoBehaviour {
        private void Update() {
            DOTween.Update(Time.deltaTime);
        }
    }
}
