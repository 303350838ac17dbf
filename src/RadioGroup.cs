/*
 * Makes a single-choice group from serialized entries. Start hooks each entry's button to
 * OnSelectionClick and applies defaultSelection, clamped into range, when it is 0 or more. Select
 * shows only the chosen entry's SelectionView. GetValue returns that entry's Value, or null while
 * nothing has been chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadioGroup : MonoBehaviour
{
	[SerializeField]
	RagioGroupEntry[] entries;

	int selectedEntry = -1;
	public int defaultSelection = -1;

	#region Lifecycle
	void Start()
	{
		for (var i = 0; i < entries.Length; i++)
		{
			// A fresh local on each pass gives every listener its own entry to capture.
			RagioGroupEntry entry = entries[i];
        	entry.SelectionButton.onClick.AddListener(()=> {OnSelectionClick(entry);});
		}

		if (defaultSelection > -1)
		{
			Select(Mathf.Clamp(defaultSelection, 0, entries.Length - 1));
		}
	}
	#endregion

	#region Event Handlers
	void OnSelectionClick(RagioGroupEntry entry)
	{
		int newValue = ArrayUtils.IndexOf<RagioGroupEntry>(entries, entry);
		// Clicking the entry that is already selected changes nothing.
		if (selectedEntry == newValue)
		{
			return;
		}

        Select(newValue);
    }
	#endregion

	public void Select(int index)
	{
		// Out-of-range indices are clamped: with 5 entries, 9 becomes 4 and -1 becomes 0.
		index = Mathf.Clamp(index, 0, entries.Length - 1);
		this.selectedEntry = index;

		for (var i = 0; i < entries.Length; i++)
		{
			RagioGroupEntry entry = entries[i];
			bool selected = i == index;

			if (entry.SelectionView != null)
			{
				entry.SelectionView.gameObject.SetActive(selected);
			}
		}
	}

	public string GetValue()
	{
		if (selectedEntry <= -1)
		{
			return null;
		}
		return entries[selectedEntry].Value;
	}

	public int GetSelectedIndex()
	{
		return selectedEntry;
	}
}
