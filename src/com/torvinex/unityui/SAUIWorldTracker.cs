using UnityEngine;

namespace com.torvinex.unityui
{
	/// <summary>
	/// UI element that follows a world object on screen until tracking is lost.
	/// </summary>
	public class SAUIWorldTracker : MonoBehaviour
	{
		private Transform Target;
		private Vector2 ScreenOffset;
		private Vector3 WorldOffset;

		public void Track(Transform target, Vector2 screenOffset, Vector3 worldOffset)
		{
			Target = target;
			ScreenOffset = screenOffset;
			WorldOffset = worldOffset;
			UpdateTracking();
		}

		/// <summary>
		/// Stops following; the element stays where it is.
		/// </summary>
		public void LoseTracking()
		{
			Target = null;
		}

		public void UpdateTracking()
		{
			if (Target == null || Camera.main == null)
			{
				return;
			}
			Vector3 screen = Camera.main.WorldToScreenPoint(Target.position + WorldOffset);
			transform.position = new Vector3(screen.x + ScreenOffset.x, screen.y + ScreenOffset.y, transform.position.z);
		}

		protected void LateUpdate()
		{
			UpdateTracking();
		}
	}
}
