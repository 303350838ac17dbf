using UnityEngine;

namespace com.torvinex.unityui
{
	/// <summary>
	/// A full-screen transition that covers the screen while loading. It fades in when shown, stays
	/// while any lock on it is held, and fades out and hides when the last lock is released.
	/// </summary>
	public class SAUITransition : MonoBehaviour
	{
		private enum State
		{
			Hidden,
			FadingIn,
			FadedIn,
			FadingOut,
		}

		public UIAnimSequence TransitionIn;
		public UIAnimSequence TransitionOut;

		private State state = State.Hidden;
		private int locks;

		public bool IsFadingIn
		{
			get { return state == State.FadingIn; }
		}

		public bool IsFadedIn
		{
			get { return state == State.FadedIn; }
		}

		public bool IsHidden
		{
			get { return state == State.Hidden; }
		}

		public SAUITransitionLock Show()
		{
			locks++;
			if (state == State.Hidden || state == State.FadingOut)
			{
				gameObject.SetActive(true);
				state = State.FadingIn;
				if (TransitionIn != null)
				{
					TransitionIn.OnTriggerSequence();
				}
			}
			return new SAUITransitionLock(this);
		}

		internal void Release()
		{
			locks--;
			if (locks == 0)
			{
				state = State.FadingOut;
				if (TransitionOut != null)
				{
					TransitionOut.OnTriggerSequence();
				}
			}
		}

		protected void Update()
		{
			if (state == State.FadingIn && !(TransitionIn != null && TransitionIn.IsPlaying()))
			{
				state = State.FadedIn;
			}
			else if (state == State.FadingOut && !(TransitionOut != null && TransitionOut.IsPlaying()))
			{
				state = State.Hidden;
				gameObject.SetActive(false);
			}
		}
	}
}
