using System;
using com.torvinex.unityui;
using UnityEngine;

/// <summary>
/// A button with a text label.
/// </summary>
public class ButtonSymbol : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.UI.Button button;
	[SerializeField]
	private UITextSymbol label;

	private string textId;

	/// <summary>
	/// The translation id of the label; setting it shows the translated text.
	/// </summary>
	public string TextId
	{
		get { return textId; }
		set
		{
			textId = value;
			label.Text = Lang.Tran(value);
		}
	}

	public string Text
	{
		get { return label.Text; }
		set { label.Text = value; }
	}

	/// <summary>
	/// The action replaces any earlier one.
	/// </summary>
	public void SetOnClick(Action action)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() => action());
	}
}
