using System.Collections;

namespace com.torvinex.unityui
{
	/// <summary>
	/// One hold on a shown transition; the transition fades out once every lock is released.
	/// </summary>
	public class SAUITransitionLock
	{
		private readonly SAUITransition transition;
		private bool released;

		public SAUITransitionLock(SAUITransition transition)
		{
			this.transition = transition;
		}

		public bool FadingIn
		{
			get { return transition.IsFadingIn; }
		}

		public bool FadedIn
		{
			get { return transition.IsFadedIn; }
		}

		/// <summary>
		/// Releasing twice counts once.
		/// </summary>
		public void Release()
		{
			if (!released)
			{
				released = true;
				transition.Release();
			}
		}

		public IEnumerator WaitForFadeOut()
		{
			while (!transition.IsHidden)
			{
				yield return null;
			}
		}
	}
}
