/*
 * Shows a signed number, plays the child animation sequence on enable, and destroys its own object
 * when that sequence's tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui
{
    public class TextExplosion : MonoBehaviour
    {
        [SerializeField]
        private Text text;
        
        void OnEnable()
        {
            UIAnimSequence animSequence = GetComponentInChildren<UIAnimSequence>();
            animSequence.OnTriggerSequence().OnComplete(() => Destroy(gameObject));
        }

        public void Setup(int increment)
        {
            // The format "+0;-#" gives +5 for 5, -3 for -3 and +0 for 0, since zero uses the first
            // section.
            text.text = increment.ToString("+0;-#");
        }
    }
}
