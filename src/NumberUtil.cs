/*
 * Formats bonus values as localized signed percentages and returns null when there is no bonus to
 * show.
 */
using UnityEngine;

public static class NumberUtil
{
	public static string TranBonusPercent(int bonusPercent)
	{
		string result = null;
		if (bonusPercent != 0)
		{
			// With the default format, 15 prints as "+15%" and -5 prints as "-5%".
			result = string.Format(Lang.Tran("percent-bonus-modifier-format", "{0:+0;-0}%"), bonusPercent);
		}
		return result;
	}

	public static string TranMultiplierAsBonusPercent(float keyRechargeMultiplier)
	{
		float bonus = keyRechargeMultiplier - 1f;
		// Multipliers within 1/256 of 1 count as no bonus. A multiplier of 1.25 gives 0.25, which
		// rounds to 25 and shows "+25%". A multiplier of 1.004 passes this test but rounds to 0,
		// so the result is still null.
		bool hasBonus = Mathf.Abs(bonus) > 0.00390625f;
		int bonusPercent = Mathf.RoundToInt(bonus * 100f);
		string result = null;
		if (hasBonus)
		{
			result = NumberUtil.TranBonusPercent(bonusPercent);
		}
		return result;
	}
}
