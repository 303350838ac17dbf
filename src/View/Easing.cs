namespace View
{
	/// <summary>
	/// Easing curves as a fraction from 0 to 1 of time elapsed out of duration.
	/// </summary>
	public static class Easing
	{
		public static float OutQuad(float time, float duration)
		{
			float t = time / duration;
			return -t * (t - 2f);
		}
	}
}
