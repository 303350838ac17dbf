namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// The server's verdict on a purchase: granted, consumed before, or refused.
	/// </summary>
	public enum PurchaseResult
	{
		Accepted,
		AlreadyConsumed,
		NotAccepted,
	}
}
