namespace com.torvinex.rpc
{
	/// <summary>
	/// The state of one sent command; the service moves it on, a caller may cancel it.
	/// </summary>
	public class NetworkCall
	{
		public NetworkCallStatus Status { get; set; }

		public void Cancel()
		{
			Status = NetworkCallStatus.Cancelled;
		}
	}
}
