using System;
using com.torvinex.pangolin.config;

/// <summary>
/// Offers the player a way to buy what they are short of.
/// </summary>
public static class InsufficentFundsDialog
{
	/// <summary>
	/// Whether the shop has something that covers cost (the shop flow, still to be written).
	/// </summary>
	public static bool CanPromptPurchase(Resource cost)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Shows the purchase offer; onPurchased runs after a purchase, onCancelled when closed without one.
	/// </summary>
	public static void DoPromptPurchase(Resource cost, Action onPurchased, Action onCancelled)
	{
		throw new NotImplementedException();
	}
}
