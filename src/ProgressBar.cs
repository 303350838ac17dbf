using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar showing a value from 0 to 1 as the fill of its image.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	[SerializeField]
	private Image Fill;

	private float _value;

	public float Value
	{
		get { return _value; }
		set
		{
			_value = Mathf.Clamp01(value);
			if (Fill != null)
			{
				Fill.fillAmount = _value;
			}
		}
	}
}
