using com.torvinex.network;
using com.torvinex.network.proto;

namespace com.torvinex.rpc
{
	/// <summary>
	/// The game's side of RpcServices: connection events, the gateway headers and the errors no
	/// command handled.
	/// </summary>
	public interface IRpcServicesHandler
	{
		void OnNetworkConnected();
		void OnNetworkDisconnected();
		void OnNetworkError(NetworkErrorType errorType);
		void PopulateClientServerHeader(ClientServerMessageHeader header);
		bool ReceiveServerClientHeader(ServerClientMessageHeader header);
		void ReceivedUnhandledError(RpcError err);
	}
}
