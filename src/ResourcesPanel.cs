using System;
using UnityEngine;

/// <summary>
/// The bar of currency amounts shown over the menus.
/// </summary>
public class ResourcesPanel : MonoBehaviour
{
	public ResourceSymbol PremiumCurrency;
	public ResourceSymbol SoftCurrency1;
	public ResourceSymbol SoftCurrency2;

	public int PremiumCurrencyAmount
	{
		get { throw new NotImplementedException(); }
	}

	public int SoftCurrency1Amount
	{
		get { throw new NotImplementedException(); }
	}

	public int SoftCurrency2Amount
	{
		get { throw new NotImplementedException(); }
	}

	public int EventCurrency1Amount
	{
		get { throw new NotImplementedException(); }
	}
}
