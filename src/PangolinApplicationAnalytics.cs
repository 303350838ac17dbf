/*
 * Supplies device and locale details to the base analytics class: screen DPI, a fixed app version,
 * whether to send events, and language and region IDs. Language and region are looked up once and
 * cached in fields. Each lookup falls back to another source or to "Unknown", so neither method
 * returns an empty string.
 */
using System;
using SpaceApe.Alliance.Logging;

public class PangolinApplicationAnalytics : BaseApplicationAnalytics
{
	private string regionCached;

	private string languageCached;

	public override float GetScreenDpi()
	{
		return App.DPI;
	}

	public override string GetAppVersion()
	{
		return "1.35.1.5168";
	}

	public override bool ShouldSendAnalytics()
	{
		NetworkManager network = (!(App.Instance != null)) ? null : App.Instance.Network;
		// Only an active game on a disconnected network holds events back. A missing App instance
		// or network manager allows sending.
		return network == null || network.State == NetworkManager.NetworkState.Connected || !App.Instance.IsGameActive;
	}

	public override string GetLanguageID()
	{
		if (string.IsNullOrEmpty(languageCached))
		{
			try
			{
				languageCached = PreciseLocale.GetLanguageID();
			}
			catch (Exception ex)
			{
				Logger.ErrorCh("PreciseLocale", 35, "Precise locale failed to GetLanguageID: ", ex);
			}

			// The system ISO 639-1 key is tried only when the precise locale throws or returns
			// empty.
			if (string.IsNullOrEmpty(languageCached))
			{
				try
				{
					languageCached = LocaleKeyMap.GetSystemIso6391Key(string.Empty);
				}
				catch (Exception ex)
				{
					Logger.ErrorCh("PreciseLocale", 35, "LocaleKeyMap.GetSystemIso6391Key failed:", ex);
				}

				if (string.IsNullOrEmpty(languageCached))
				{
					languageCached = "Unknown";
				}
			}
		}

		return languageCached;
	}

	public override string GetRegion()
	{
		if (string.IsNullOrEmpty(regionCached))
		{
			try
			{
				regionCached = PreciseLocale.GetRegion();
			}
			catch (Exception ex)
			{
				Logger.ErrorCh("PreciseLocale", 35, "Precise locale failed to GetRegion: ", ex);
			}
		}
		if (string.IsNullOrEmpty(regionCached))
		{
			regionCached = "Unknown";
		}

		return regionCached;
	}
}
