using UnityEngine;

namespace UI
{
	/// <summary>
	/// The star rating shown for an unlocked or ranked-up drone.
	/// </summary>
	public class UnlockedStarSprite : MonoBehaviour
	{
		public void Setup(int stars)
		{
		}
	}
}
