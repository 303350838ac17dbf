using System;
using System.Collections.Generic;

public static class UriExtensions
{
	/// <summary>
	/// The query's name=value pairs, unescaped; a name without '=' has an empty value and a later
	/// pair wins over an earlier one of the same name.
	/// </summary>
	public static Dictionary<string, string> ParseQueryString(this Uri uri)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (string pair in uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int separator = pair.IndexOf('=');
			string name = separator < 0 ? pair : pair.Substring(0, separator);
			string value = separator < 0 ? string.Empty : pair.Substring(separator + 1);
			values[Uri.UnescapeDataString(name)] = Uri.UnescapeDataString(value);
		}
		return values;
	}
}
