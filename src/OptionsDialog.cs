/*
 * Options screen that edits control sensitivity, music and sound settings kept through
 * PlayerPrefKeys, switches between tabbed sections, and offers bug reports, an iPhone purchase
 * restore and account recovery by code. Start loads the saved values into the controls, wires each
 * tab button, decides from the profile's stats whether the bug button appears, then waits for the
 * dialog transition before opening the first tab. Recovery runs as a coroutine that listens to the
 * network's recover-login event while its request is running and shows the result in the output
 * text. Bug reports leave the game as a mailto link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.torvinex.logger.logstash;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

public class OptionsDialog : BaseDialog
{
	/// <summary>
	/// Inspector-editable form of a stat condition, converted field by field in Start to the config
	/// StatCondition type.
	/// </summary>
	[Serializable]
	public class StatCondition
	{
		public StatScopeType Scope;

		public StatType Stat;

		public EqualityType Test;

		public long Amount;
	}

	[Serializable]
	public class ToggleOption
	{
		public Button Button;

		public GameObject Root;
	}

	public Slider ControlSlider;

	public Toggle MusicToggle;

	public Toggle SoundToggle;

	public GameObject BugButton;

	public GameObject RestorePurchasesButton;

	public InputField RecoveryCodeInput;

	public Text RecoveryCodeOutput;

	/// <summary>
	/// Keeps a second recovery from starting while one is running.
	/// </summary>
	private bool recoveryInProgress;

	public PlayerStats.TestTypes TestType;

	public StatCondition[] BugStatConditions;

	public UIAnimSequence CharacterAnim;

	public List<ToggleOption> ToggleOptions;

	public ToggleOption ActiveToggle { get; private set; }

	protected override void Start()
	{
		base.Start();
		// The stored sensitivity is a 0 to 1 fraction spread over the slider range. With min 0.5,
		// max 2.5 and a stored 0.25, the slider shows 1.0. SliderValueChanged maps it back the
		// other way.
		this.ControlSlider.value = this.ControlSlider.minValue + PlayerPrefKeys.ControlSensitivityValue * (this.ControlSlider.maxValue - this.ControlSlider.minValue);
		this.MusicToggle.isOn = PlayerPrefKeys.MusicEnabledValue;
		this.SoundToggle.isOn = PlayerPrefKeys.SoundEnabledValue;
		foreach (ToggleOption toggle in this.ToggleOptions)
		{
			// Each click listener captures its own toggle.
			ToggleOption thisToggle = toggle;
			thisToggle.Root.SetActive(false);
			thisToggle.Button.onClick.AddListener(delegate
			{
				this.SetActivetoggle(thisToggle);
			});
		}
		com.torvinex.pangolin.config.StatCondition[] bugConditions = Array.ConvertAll(this.BugStatConditions, (StatCondition s) => new com.torvinex.pangolin.config.StatCondition
		{
			Scope = s.Scope,
			Stat = s.Stat,
			Amount = s.Amount,
			Test = s.Test
		});
		// The bug button is shown only when the profile's stats pass the conditions under
		// TestType.
		bool showBugButton = App.Instance.Profile.Stats.CheckConditions(bugConditions, this.TestType);
		this.BugButton.gameObject.SetActive(showBugButton);
		this.RestorePurchasesButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
		this.RecoveryCodeInput.characterLimit = GameConfigHandler.Instance.Data.GlobalConfig.RecoveryCodeFieldMaxCharacters;
		base.StartCoroutine(this.OnStart());
	}

	private IEnumerator OnStart()
	{
		while (base.IsTransitionActive())
		{
			yield return null;
		}
		// The first tab opens only after the transition ends, so ToggleOptions needs at least one
		// entry.
		this.SetActivetoggle(this.ToggleOptions[0]);
		yield break;
	}

	private void SetActivetoggle(ToggleOption thisToggle)
	{
		// Selecting the current tab does nothing. Otherwise the old tab's content is hidden and
		// its button is re-enabled, and the new tab's button is disabled so it can't be
		// reselected.
		if (this.ActiveToggle != thisToggle)
		{
			if (this.ActiveToggle != null)
			{
				this.ActiveToggle.Root.SetActive(false);
				this.ActiveToggle.Button.interactable = true;
			}
			this.ActiveToggle = thisToggle;
			this.ActiveToggle.Root.SetActive(true);
			this.ActiveToggle.Button.interactable = false;
			this.CharacterAnim.OnTriggerSequence();
		}
	}

	public void SliderValueChanged(float value)
	{
		PlayerPrefKeys.ControlSensitivityValue = (value - this.ControlSlider.minValue) / (this.ControlSlider.maxValue - this.ControlSlider.minValue);
	}

	public void MusicToggleChanged(bool value)
	{
		PlayerPrefKeys.MusicEnabledValue = value;
		// On iPhone the setting is also passed to the SAStereo instance when one exists.
		// Elsewhere, turning music off stops it, and turning it on does not start music here.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (SAStereoNS.SAStereo.Instance != null)
			{
				SAStereoNS.SAStereo.Instance.SetOn(value);
			}
		}
		else if (!value)
		{
			App.Instance.Sound.StopMusic();
		}
	}

	public void SoundToggleChanged(bool value)
	{
		PlayerPrefKeys.SoundEnabledValue = value;
		if (!value)
		{
		}
	}

	public void ReportBug()
	{
		PlayerProfile profile = App.Instance.Profile;
		LogstashLogger.Instance.SendWithStandardFields("bug report");
		// The bracketed placeholders in the subject and body templates are filled from the
		// supplied values.
		string subject = Lang.Tran("bug-report-subject2", "Clide", profile.GetServerOrLocalClide(), "Bug Report: [Clide]");
		string key = "bug-report-body2";
		Dictionary<string, string> bodyValues = new Dictionary<string, string>();
		bodyValues.Add("Name", profile.Name);
		bodyValues.Add("ServerClide", profile.ServerClide);
		bodyValues.Add("LocalClide", profile.LocalClide);
		bodyValues.Add("DeviceModel", SystemInfo.deviceModel);
		bodyValues.Add("AppVersion", "1.35.1.5168");
		bodyValues.Add("Language", DeviceSettings.Language);
		bodyValues.Add("LeagueTier", profile.LeagueTier.ToString());
		string body = Lang.Tran(key, bodyValues, "Hi!\nWhile playing the game, I found the following bug:\n\n\n\nSincerely,\n[Name].\n\nPlease do not write below this line\n________________________________________________________________________\nClide: [ServerClide] [LocalClide]\nDevice: [DeviceModel]\nVersion: [AppVersion]\nLanguage: [Language]\nLeague: [LeagueTier]\n");
		OptionsDialog.SendMail(subject, body);
	}

	public void EnterRecoveryCode()
	{
		// Recovery needs the feature flag, no recovery already running and a non-empty input, and
		// it begins only after the player confirms.
		if (!FeatureFlags.RecoveryCodes)
		{
			return;
		}
		if (!this.recoveryInProgress && !(this.RecoveryCodeInput == null) && !string.IsNullOrEmpty(this.RecoveryCodeInput.text))
		{
			ConfirmDialog.AppendSequence(new ConfirmDialog.Parameters(Lang.Tran("help-recoverycodesconfirm", "Recover your account to this device.\n\nNo other device will be able to access the recovered account.\n\nThe account on this device will be removed."), Lang.Tran("CallToAction_OK", "OK"), delegate
			{
				// The code is read from the input when the confirm callback runs, not when the
				// confirmation opened.
				base.StartCoroutine(this.RecoverAccount(this.RecoveryCodeInput.text));
			}, null, "UIPrefabs/RecoveryCodeConfirm"));
		}
	}

	public void RestorePurchases()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			PangolinIAP.RestorePurchases();
		}
	}

	private IEnumerator RecoverAccount(string recoveryCode)
	{
		this.recoveryInProgress = true;
		// The handler is attached before the request so it is in place when the network reports
		// the result.
		App.Instance.Network.OnRecoverLogin += this.OnRecoverLogin;
		this.RecoveryCodeOutput.color = Color.white;
		this.RecoveryCodeOutput.text = Lang.Tran("help-recoverycodesprogress", "Recovering account...");
		yield return App.Instance.Network.RecoverAccount(recoveryCode);
		App.Instance.Network.OnRecoverLogin -= this.OnRecoverLogin;
		this.recoveryInProgress = false;
		yield break;
	}

	public override void Close()
	{
		base.Close();
		// Detaching on close keeps a late recovery result from writing into this dialog's text.
		App.Instance.Network.OnRecoverLogin -= this.OnRecoverLogin;
	}

	private void OnRecoverLogin(string recoveredCinta)
	{
		// A null or empty CINTA means the recovery failed.
		if (string.IsNullOrEmpty(recoveredCinta))
		{
			this.RecoveryCodeOutput.color = Color.red;
			this.RecoveryCodeOutput.text = Lang.Tran("help-recoverycodeserror", "Recovery failed.");
		}
		else
		{
			this.RecoveryCodeOutput.color = Color.white;
			this.RecoveryCodeOutput.text = Lang.Tran("help-recoverycodessuccess", "Recovery success.");
		}
	}

	public static void SendMail(string subject, string body)
	{
		string mailtoUrl = "mailto:" + OptionsDialog.To() + "?" + OptionsDialog.URLPart("subject=", subject) + OptionsDialog.URLPart("&body=", body);
		Debug.Log(mailtoUrl);
		Application.OpenURL(mailtoUrl);
	}

	private static string To()
	{
		return "support@game-help.example";
	}

	private static string URLPart(string prefix, string body)
	{
		if (string.IsNullOrEmpty(body))
		{
			return string.Empty;
		}
		// EscapeURL encodes spaces as "+", so they are rewritten as "%20" for the mailto link.
		// Empty values add nothing to the link.
		return prefix + WWW.EscapeURL(body).Replace("+", "%20");
	}

	/// <summary>
	/// Lets the Escape key close this dialog.
	/// </summary>
	protected override bool CanCloseFromEscKey
	{
		get
		{
			return true;
		}
	}
}
