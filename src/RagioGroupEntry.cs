/*
 * One choice in a RadioGroup: the button that selects it, the view shown while it is selected, and
 * the string GetValue returns.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RagioGroupEntry
{
	public Button SelectionButton;
	public Transform SelectionView;
	public string Value;
}
