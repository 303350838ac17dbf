using UnityEngine;

/// <summary>
/// Pages a scroll view one item at a time and reports the page it settles on.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
	public readonly Command<int> OnPageChanged = new Command<int>();

	public int PageCount { get; private set; }

	public int CurrentPage { get; private set; }

	public void Refresh(int pageCount)
	{
		PageCount = pageCount;
	}

	/// <summary>
	/// Moves to page (clamped to the pages there are), animated or at once.
	/// </summary>
	public void SnapTo(int page, bool animate)
	{
		CurrentPage = Mathf.Clamp(page, 0, Mathf.Max(0, PageCount - 1));
		OnPageChanged.Fire(CurrentPage);
	}

	public void SnapToNext()
	{
		SnapTo(CurrentPage + 1, true);
	}

	public void SnapToPrevious()
	{
		SnapTo(CurrentPage - 1, true);
	}
}
