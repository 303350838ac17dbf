using System.Globalization;

/// <summary>
/// Number formatting with thousands separators, as shown in the UI.
/// </summary>
public static class StringUtils
{
	public static string AddCommasToInt(int value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string AddCommasToLong(long value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string AddCommasToNumber(int value)
	{
		return AddCommasToInt(value);
	}

	public static string AddCommasToFloat(float value, int decimals)
	{
		return value.ToString("N" + decimals, CultureInfo.InvariantCulture);
	}
}
