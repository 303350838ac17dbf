using UnityEngine;

namespace UI
{
	/// <summary>
	/// The star rating shown for an unlocked or ranked-up drone.
	/// </summary>
	public class UnlockedStarSprite : MonoBehaviour
	{
		public int Stars { get; private set; }

		public void Setup(int stars)
		{
			Stars = stars;
		}
	}
}
