using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Settings kept on this device in PlayerPrefs: language, registration time, login mode and the
/// switches for outside services and purchase testing.
/// </summary>
public static class DeviceSettings
{
	/// <summary>
	/// A switch stored in PlayerPrefs; reads as its bool value.
	/// </summary>
	public class BoolSetting
	{
		private readonly string key;
		private readonly bool defaultValue;

		public BoolSetting(string key, bool defaultValue)
		{
			this.key = key;
			this.defaultValue = defaultValue;
		}

		public bool Value
		{
			get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
			set { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		}

		public static implicit operator bool(BoolSetting setting)
		{
			return setting.Value;
		}
	}

	private const string LanguageKey = "DeviceSettings.Language";
	private const string RegistrationTimestampKey = "DeviceSettings.RegistrationTimestamp";
	private const string StartModeKey = "DeviceSettings.StartMode";

	public static readonly BoolSetting AppsFlyerEnabled = new BoolSetting("DeviceSettings.AppsFlyerEnabled", true);
	public static readonly BoolSetting KinesisFirehoseEnabled = new BoolSetting("DeviceSettings.KinesisFirehoseEnabled", true);
	public static readonly BoolSetting SimulateAskToBuyInSandbox = new BoolSetting("DeviceSettings.SimulateAskToBuyInSandbox", false);
	public static readonly BoolSetting IAP_ErrorBeforeServerConsumes = new BoolSetting("DeviceSettings.IAP_ErrorBeforeServerConsumes", false);
	public static readonly BoolSetting IAP_ConsumePurchaseAlwaysRetry = new BoolSetting("DeviceSettings.IAP_ConsumePurchaseAlwaysRetry", false);
	public static readonly BoolSetting IAP_ConsumePurchaseRetryOnce = new BoolSetting("DeviceSettings.IAP_ConsumePurchaseRetryOnce", false);

	public static event Action<string> LanguageChanged;

	/// <summary>
	/// The chosen language key, or the system language when none was chosen.
	/// </summary>
	public static string Language
	{
		get { return PlayerPrefs.GetString(LanguageKey, LocaleKeyMap.GetSystemIso6391Key("en")); }
	}

	/// <summary>
	/// Unix ms of the first launch on this device; 0 until set.
	/// </summary>
	public static long RegistrationTimestamp
	{
		get { return long.Parse(PlayerPrefs.GetString(RegistrationTimestampKey, "0"), CultureInfo.InvariantCulture); }
		set { PlayerPrefs.SetString(RegistrationTimestampKey, value.ToString(CultureInfo.InvariantCulture)); }
	}

	public static LoginStartMode StartMode
	{
		get { return (LoginStartMode)PlayerPrefs.GetInt(StartModeKey, (int)LoginStartMode.Online); }
		set { PlayerPrefs.SetInt(StartModeKey, (int)value); }
	}

	/// <summary>
	/// Makes the UI culture follow Language.
	/// </summary>
	public static void UpdateCulture()
	{
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(Language);
	}
}
