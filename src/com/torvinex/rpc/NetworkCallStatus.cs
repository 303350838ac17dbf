namespace com.torvinex.rpc
{
	/// <summary>
	/// Where a call stands. Scheduled and Running are the other names callers use for PENDING and
	/// REQUESTING.
	/// </summary>
	public enum NetworkCallStatus
	{
		PENDING,
		REQUESTING,
		SUCCESS,
		FAILURE,
		Cancelled,
		Scheduled = PENDING,
		Running = REQUESTING,
	}
}
