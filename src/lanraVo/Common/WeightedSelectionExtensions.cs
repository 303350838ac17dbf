using System;
using System.Collections.Generic;

namespace lanraVo.Common
{
	public static class WeightedSelectionExtensions
	{
		/// <summary>
		/// One item picked at random with chance proportional to its weighting; null when every
		/// weighting is zero or less.
		/// </summary>
		public static T SelectWeighted<T>(this IEnumerable<T> items, Func<T, float> getWeighting) where T : class
		{
			return GameSessionModel.SelectWeighted(items, getWeighting);
		}
	}
}
