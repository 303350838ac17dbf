/*
 * Shows a confirmation dialog loaded from a prefab path, with either a priced resource button or a
 * text button, and a background that cancels. Callers build a Parameters value and queue it with
 * AppendSequence or InsertSequence. The sequence runner later runs Sequence, which instantiates
 * the prefab, calls Setup to wire text and buttons, then yields each frame until the dialog
 * closes. DoConfirm builds the shop variants: a price confirmation, or a plain notice when the
 * player cannot afford the cost.
 */
using com.torvinex.pangolin.config;
using com.torvinex.unityui;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog. Constructed with a message, which buttons to show, callbacks for each button, and debug name.
/// </summary>
public class ConfirmDialog : BaseDialog
{
	/// <summary>
	/// Each constructor sets exactly one of Resource or Button and leaves the other null, and Setup
	/// shows only the button whose value is set.
	/// </summary>
	public struct Parameters
	{
		// Required fields.
		public string Message;
		public string ResourcePath;

		// Optional fields.
		public Resource Resource;   // If null, will not show.
		public string Button;
		public System.Action ConfirmAction;
		public System.Action CancelAction;
		public string DebugName;

		public Parameters(string message, Resource resource, System.Action confirmAction, System.Action cancelAction, string resourcePath = "UIPrefabs/ConfirmDialog", string debugName = "")
		{
			this.Message = message;
			this.ResourcePath = resourcePath;
			this.Resource = resource;
			this.Button = null;
			this.ConfirmAction = confirmAction;
			this.CancelAction = cancelAction;
			this.DebugName = debugName;
		}

		public Parameters(string message, string button, System.Action confirmAction, System.Action cancelAction, string resourcePath = "UIPrefabs/ConfirmDialog", string debugName = "")
		{
			this.Message = message;
			this.ResourcePath = resourcePath;
			this.Resource = null;
			this.Button = button;
			this.ConfirmAction = confirmAction;
			this.CancelAction = cancelAction;
			this.DebugName = debugName;
		}
	}

	// Content
	[SerializeField]
	private Text content;
	[SerializeField]
	private ButtonSymbol resourceButton;
	[SerializeField]
	private ResourceSymbol resourceSymbol;
	[SerializeField]
	private ButtonSymbol textButton;
	[SerializeField]
	private UITextSymbol textSymbol;
	[SerializeField]
	private Button bg;
    public string DebugName;

	private bool canCloseFromEscKey;

	protected override bool CanCloseFromEscKey { get { return canCloseFromEscKey; } }

	private void Setup(Parameters data)
	{
		if (content != null)
		{
			content.text = data.Message;
		}

		if (data.Resource != null)
		{
			// The dialog closes first, then ConfirmAction runs; with a null action the button only
			// closes the dialog.
			resourceButton.SetOnClick(() =>
			{
				Close();
				if (data.ConfirmAction != null)
				{
					data.ConfirmAction();
				}
			});

			resourceSymbol.Set(data.Resource.type, data.Resource.amount);
		}

		if (resourceButton != null)
		{
			// Hidden when no Resource was given, so with the string constructor only the text
			// button shows.
			resourceButton.gameObject.SetActive(data.Resource != null);
		}

		if (data.Button != null && textButton != null)
		{
			textButton.SetOnClick(() =>
			{
				Close();
				if (data.ConfirmAction != null)
				{
					data.ConfirmAction();
				}
			});

			textSymbol.Text = data.Button;
		}

		if (textButton != null)
		{
			textButton.gameObject.SetActive(data.Button != null);
		}

		// This listener is added for every dialog: tapping the background closes it and runs
		// CancelAction if one was given.
		bg.onClick.AddListener(() =>
		{
			Close();
			if (data.CancelAction != null)
			{
				data.CancelAction();
			}
		});

		// Escape may close the dialog only when there is no cancel action, so a dialog with a
		// cancel callback is dismissed only through the background or a confirm button.
		canCloseFromEscKey = data.CancelAction == null;

		DebugName = data.DebugName;
	}

	private static IEnumerator Sequence(Parameters data)
	{
		ConfirmDialog dialogPrefab = Resources.Load<ConfirmDialog>(data.ResourcePath);
		ConfirmDialog dialog = App.Instance.RootUI.AddDialogPrefab(dialogPrefab);
		dialog.Setup(data);

		// Polls once per frame, so this sequence lasts exactly as long as the dialog stays open.
		while (!dialog.IsClosed)
		{
			yield return null;
		}
	}

	public static void AppendSequence(Parameters parameters)
	{
		App.Instance.SequenceRunner.QueueAppend<Parameters>(Sequence, parameters);
	}

	public static void InsertSequence(Parameters parameters)
	{
		// Same as AppendSequence but goes through the runner's InsertAppend instead of
		// QueueAppend.
		App.Instance.SequenceRunner.InsertAppend<Parameters>(Sequence, parameters);
	}

    public static void DoConfirm(Resource cost, System.Action action, System.Action cantAffordAction = null, string itemName = "")
	{
		// Affordable: a Buy prompt with the highlighted item name and the cost on the resource
		// button, whose confirm runs action. Otherwise: an Ok notice whose confirm runs
		// cantAffordAction. Neither variant sets a cancel action, so Escape can close both.
		if (App.Instance.Profile.Resources.CanAfford(cost))
		{
            ConfirmDialog.AppendSequence(new Parameters(
                string.Format(Lang.Tran("shop-confirm-message", "Buy {0}?"), string.Format("<color=#fa9c00>{0}</color>", itemName)),
                cost, action, null, resourcePath: "UIPrefabs/ConfirmDialog"));
		}
		else
		{
            ConfirmDialog.AppendSequence(new ConfirmDialog.Parameters(
                Lang.Tran("shop-cantafford-message", "You can't afford this item!"),
                Lang.Tran("shop-cantafford-button", "Ok"),
                cantAffordAction,
                null, 
                "UIPrefabs/ConfirmDialog"));
		}
	}

	/// <summary>
	/// Takes the price as display text on the text button and skips the affordability check
	/// entirely.
	/// </summary>
	public static void DoConfirm(string cost, System.Action action, System.Action cantAffordAction = null, string itemName = "")
	{
        ConfirmDialog.AppendSequence(new ConfirmDialog.Parameters(
            string.Format(Lang.Tran("shop-confirm-message", "Buy {0}?"), string.Format("<color=#fa9c00>{0}</color>", itemName)), 
            cost, action, null, resourcePath: "UIPrefabs/ConfirmDialog"));
	}
}
