using UnityEngine;

/// <summary>
/// A short scale pop: PopBegin grows the object to Scale and eases it back over Duration seconds.
/// </summary>
public class Pop : MonoBehaviour
{
	public float Scale = 1.2f;
	public float Duration = 0.25f;

	private float elapsed = -1f;

	public void PopBegin()
	{
		elapsed = 0f;
	}

	void Update()
	{
		if (elapsed < 0f)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / Duration);
		float s = Mathf.Lerp(Scale, 1f, t);
		transform.localScale = new Vector3(s, s, 1f);
		if (t >= 1f)
		{
			elapsed = -1f;
		}
	}
}
