using System;

namespace Pangolin.Utility
{
	/// <summary>
	/// Dotted version numbers, compared part by part; a missing or unreadable part counts as 0.
	/// </summary>
	public static class VersionCompare
	{
		public static int[] ParseVersion(string version)
		{
			if (string.IsNullOrEmpty(version)) return new int[0];
			var parts = version.Split('.');
			var parsed = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				int.TryParse(parts[i], out parsed[i]);
			}
			return parsed;
		}

		public static int Compare(string a, string b)
		{
			var left = ParseVersion(a);
			var right = ParseVersion(b);
			for (int i = 0; i < Math.Max(left.Length, right.Length); i++) {
				int l = i < left.Length ? left[i] : 0;
				int r = i < right.Length ? right[i] : 0;
				if (l != r) return l.CompareTo(r);
			}
			return 0;
		}
	}
}
