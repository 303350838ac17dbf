/*
 * AppendSequence queues Sequence on the app's sequence runner. Sequence loads the prefab by its
 * resource path and adds it to the root UI. Setup fills in the message and clones the button
 * template once per Button, then OnShown runs. Sequence then yields every frame until the dialog
 * is closed, so whatever runs it waits for the close. Show runs the same sequence at once with no
 * buttons and AutoClose on.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with a row of buttons. With autoClose, tapping the background closes it too.
/// </summary>
public class BasicDialog : BaseDialog
{
	public const string DefaultPrefab = "UIPrefabs/BasicDialog";

	public class Button
	{
		public string Text;
		public bool IsClose;
		public Action Action;
	}

	public class Parameters
	{
		public string Message;
		public bool AutoClose;
		public Button[] Buttons;
		public string Prefab = DefaultPrefab;
		public Action<BasicDialog> OnShown;

		public Parameters(string message, bool autoClose, params Button[] buttons)
		{
			Message = message;
			AutoClose = autoClose;
			Buttons = buttons;
		}
	}

	[SerializeField]
	private Text message;
	[SerializeField]
	private ButtonSymbol buttonTemplate;
	[SerializeField]
	private UnityEngine.UI.Button background;

	public static void AppendSequence(Parameters parameters)
	{
		App.Instance.SequenceRunner.QueueAppend<Parameters>(Sequence, parameters);
	}

	public static void AppendSequence(string message, bool autoClose = true, Button[] buttons = null, string prefab = DefaultPrefab, Action<BasicDialog> onShown = null)
	{
		// Null buttons become an empty array, so Setup's foreach never meets null.
		AppendSequence(new Parameters(message, autoClose, buttons ?? new Button[0]) { Prefab = prefab, OnShown = onShown });
	}

	/// <summary>
	/// Shows the message at once, outside the app's sequence.
	/// </summary>
	public static void Show(IPangolinCoroutineRunner coroutineRunner, string message)
	{
		coroutineRunner.StartProfiledCoroutine("BasicDialog", Sequence(new Parameters(message, true)));
	}

	private static IEnumerator Sequence(Parameters parameters)
	{
		BasicDialog dialog = App.Instance.RootUI.AddDialogPrefab(Resources.Load<BasicDialog>(parameters.Prefab));
		dialog.Setup(parameters);
		if (parameters.OnShown != null)
		{
			parameters.OnShown(dialog);
		}

		while (!dialog.IsClosed)
		{
			yield return null;
		}
	}

	private void Setup(Parameters parameters)
	{
		message.text = parameters.Message;

		// The template itself stays hidden; only its clones, made under the same parent, are
		// shown.
		buttonTemplate.gameObject.SetActive(false);
		foreach (Button button in parameters.Buttons)
		{
			// This local gives each click handler its own Button to capture.
			Button data = button;
			ButtonSymbol symbol = Instantiate(buttonTemplate, buttonTemplate.transform.parent, false);
			symbol.Text = data.Text;
			symbol.SetOnClick(() =>
			{
				// A close button closes the dialog before its action runs, so the action already
				// sees IsClosed as true.
				if (data.IsClose)
				{
					Close();
				}
				if (data.Action != null)
				{
					data.Action();
				}
			});
			symbol.gameObject.SetActive(true);
		}

		if (parameters.AutoClose)
		{
			background.onClick.AddListener(Close);
		}
	}
}
