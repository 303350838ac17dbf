using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counting a number up or down on a label over time.
/// </summary>
public static class TextTweenExtensions
{
	public static Tweener DoCountText(this Text label, long from, long to, float duration, string format)
	{
		long value = from;
		label.text = string.Format(format, value);
		return DOTween.To(() => value, v => { value = v; label.text = string.Format(format, v); }, to, duration);
	}

	/// <summary>
	/// With shorten the number is comma-shortened as ScoreTracker shows scores; a progress image is
	/// filled to value / cap when the cap is not -1.
	/// </summary>
	public static Tweener DoCountScore(this Text label, long from, long to, float duration, string format, bool shorten, Image progress, int cap)
	{
		long value = from;
		TweenCallback show = () => {
			label.text = string.Format(format, shorten ? ScoreTracker.GetCommaShortenedScore(value) : value.ToString());
			if (progress != null && cap > 0) {
				progress.fillAmount = Mathf.Clamp01((float)value / cap);
			}
		};
		show();
		return DOTween.To(() => value, v => { value = v; show(); }, to, duration);
	}
}
