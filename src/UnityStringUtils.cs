using System.Globalization;
using UnityEngine;

public static class UnityStringUtils
{
	/// <summary>
	/// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#'. Anything else gives white.
	/// </summary>
	public static Color GetColorFromHexString(this string hex)
	{
		if (string.IsNullOrEmpty(hex))
		{
			return Color.white;
		}
		if (hex[0] == '#')
		{
			hex = hex.Substring(1);
		}
		uint value;
		if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
		{
			return Color.white;
		}
		if (hex.Length == 6)
		{
			value = (value << 8) | 0xFF;
		}
		return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
	}

	public static Color32 GetColor32FromHexString(this string hex)
	{
		return GetColorFromHexString(hex);
	}

	/// <summary>
	/// "RRGGBBAA" in upper case, as rich text colour tags take it.
	/// </summary>
	public static string GetHexFromColor(this Color color)
	{
		Color32 c = color;
		return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
	}
}
