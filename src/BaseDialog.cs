using System.Collections;
using UnityEngine;

/// <summary>
/// A dialog on the UI root. It is open from the moment it is added; TransitionIn plays at Start,
/// and Close plays TransitionOut, then hides and destroys the dialog.
/// </summary>
public class BaseDialog : MonoBehaviour
{
	public UIAnimSequence TransitionIn;
	public UIAnimSequence TransitionOut;
	public CanvasGroup CanvasGroup;

	private bool transitionInComplete;

	public RootUI RootUI { get; private set; }

	public bool IsClosed { get; private set; }

	public bool IsTransitioning
	{
		get { return IsTransitionActive(); }
	}

	protected virtual bool CanCloseFromEscKey
	{
		get { return false; }
	}

	/// <summary>
	/// The page name reported to analytics when the dialog opens; none when empty.
	/// </summary>
	protected virtual string AppViewName
	{
		get { return null; }
	}

	public void Init(RootUI rootUI)
	{
		RootUI = rootUI;
	}

	protected virtual void Start()
	{
		if (TransitionIn != null)
		{
			TransitionIn.OnTriggerSequence();
		}
		if (!string.IsNullOrEmpty(AppViewName))
		{
			PangolinAnalytics.TrackAppView(AppViewName);
		}
	}

	protected virtual void Update()
	{
		if (!transitionInComplete && !(TransitionIn != null && TransitionIn.IsPlaying()))
		{
			transitionInComplete = true;
			OnTransitionInComplete();
		}

		if (CanCloseFromEscKey && !IsClosed && Input.GetKeyDown(KeyCode.Escape) && RootUI != null && RootUI.Dialogs.CurrentDialog == this)
		{
			Close();
		}
	}

	protected virtual void OnTransitionInComplete()
	{
	}

	protected bool IsTransitionActive()
	{
		return (TransitionIn != null && TransitionIn.IsPlaying()) || (TransitionOut != null && TransitionOut.IsPlaying());
	}

	public virtual void Close()
	{
		if (IsClosed)
		{
			return;
		}
		IsClosed = true;

		if (TransitionOut != null)
		{
			TransitionOut.OnTriggerSequence();
		}
		StartCoroutine(HideAfterTransitionOut());
	}

	private IEnumerator HideAfterTransitionOut()
	{
		while (TransitionOut != null && TransitionOut.IsPlaying())
		{
			yield return null;
		}
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
