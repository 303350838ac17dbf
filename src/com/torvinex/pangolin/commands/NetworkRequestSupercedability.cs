namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// How a queued request relates to a newer one: dropped for it, left alone, a barrier the
	/// queue scan stops at, or a reason to drop the newer one.
	/// </summary>
	public enum NetworkRequestSupercedability
	{
		DoesNotSupercede,
		Supercedes,
		CannotGoFurtherBack,
		NewerShouldBeDiscarded,
	}
}
