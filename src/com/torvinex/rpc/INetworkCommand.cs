namespace com.torvinex.rpc
{
	/// <summary>
	/// A command sent over the network; CallStatus stays null until a service takes it.
	/// </summary>
	public interface INetworkCommand
	{
		NetworkCall CallStatus { get; }
	}
}
