using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar of currency amounts shown over the menus.
/// </summary>
public class ResourcesPanel : MonoBehaviour
{
	public ResourceSymbol PremiumCurrency;
	public ResourceSymbol SoftCurrency1;
	public ResourceSymbol SoftCurrency2;

	/// <summary>
	/// The amounts the bar shows; -1 where it shows none (no such symbol, or a shortened or
	/// capped amount that is not a plain number).
	/// </summary>
	public int PremiumCurrencyAmount
	{
		get { return ShownAmount(PremiumCurrency); }
	}

	public int SoftCurrency1Amount
	{
		get { return ShownAmount(SoftCurrency1); }
	}

	public int SoftCurrency2Amount
	{
		get { return ShownAmount(SoftCurrency2); }
	}

	/// <summary>
	/// The bar has no event currency symbol.
	/// </summary>
	public int EventCurrency1Amount
	{
		get { return -1; }
	}

	/// <summary>
	/// Reads the symbol's amount label (its AmountLabel child), e.g. "1,500" gives 1500.
	/// </summary>
	private static int ShownAmount(ResourceSymbol symbol)
	{
		Transform label = symbol == null ? null : symbol.transform.Find("AmountLabel");
		Text text = label == null ? null : label.GetComponent<Text>();
		int amount;
		if (text != null && int.TryParse(text.text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out amount))
		{
			return amount;
		}
		return -1;
	}
}
