using System.Globalization;

/// <summary>
/// The device's language and region, as the system culture gives them.
/// </summary>
public static class PreciseLocale
{
	public static string GetLanguageID()
	{
		return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
	}

	public static string GetRegion()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
