using System.Collections;
using System.Collections.Generic;
using com.torvinex.network.proto;
using raksha;
using UnityEngine;

namespace com.torvinex.rpc
{
	/// <summary>
	/// Holds the registered services, the connection to the gateway and the current login ticket.
	/// Coroutines run on the host object's component; one of them drives the connection once a
	/// frame: it finishes the connect, hands each reply to its service and lets the services send.
	/// </summary>
	public class RpcServices
	{
		public RpcServicesConfig Config { get; private set; }
		public AuthTicket Authentication { get; set; }

		private IRpcServicesHandler handler;
		private GameObject host;
		private readonly List<RpcService> services = new List<RpcService>();
		private RpcConnection connection;
		private int lastMessageId;

		public static RpcServices Create(RpcServicesConfig config, IRpcServicesHandler handler, GameObject host)
		{
			return new RpcServices { Config = config, handler = handler, host = host };
		}

		/// <summary>
		/// True while a connect is in progress or the link is up.
		/// </summary>
		public bool IsConnecting { get { return connection != null; } }

		public bool IsConnected { get { return connection != null && connection.Connected; } }

		/// <summary>
		/// The link is up and a login on it has given a ticket; only then may the services other
		/// than the login service send.
		/// </summary>
		public bool IsSessionOpen { get { return IsConnected && Authentication != null; } }

		public void Register(RpcService service)
		{
			service.Parent = this;
			services.Add(service);
		}

		public Coroutine StartProfiledCoroutine(string name, IEnumerator routine)
		{
			return host.GetComponent<MonoBehaviour>().StartCoroutine(routine);
		}

		/// <summary>
		/// Opens the connection to Config.NetConfig's host; a link still open is dropped first. The
		/// ticket of an earlier login is forgotten, as the session is the connection.
		/// </summary>
		public void Connect()
		{
			if (connection != null) {
				connection.Close();
				connection = null;
				foreach (RpcService service in services) {
					service.ConnectionLost();
				}
			}
			Authentication = null;
			Log("connecting to " + Config.NetConfig.host + ":" + Config.NetConfig.port);
			connection = new RpcConnection(Config.NetConfig);
			StartProfiledCoroutine("RpcConnection", Run(connection));
		}

		/// <summary>
		/// Closes the connection. The grace time is not waited for: what is in flight fails now.
		/// </summary>
		public void Disconnect(float secondsGivenToPause = 0f)
		{
			if (connection == null) {
				return;
			}
			connection.Close();
			connection = null;
			Log("disconnected");
			foreach (RpcService service in services) {
				service.ConnectionLost();
			}
			handler.OnNetworkDisconnected();
		}

		/// <summary>
		/// Sends the message for the service with a new id, which the reply repeats, under the
		/// gateway header the handler fills.
		/// </summary>
		internal int Send(RpcService service, RpcMessage message)
		{
			ClientServerMessageHeader header = new ClientServerMessageHeader();
			handler.PopulateClientServerHeader(header);
			message.id = ++lastMessageId;
			message.service = service.ServiceName;
			message.header = header.ToBytes();
			connection.Send(message);
			return message.id;
		}

		internal void ReceivedUnhandledError(RpcError error)
		{
			handler.ReceivedUnhandledError(error);
		}

		private IEnumerator Run(RpcConnection link)
		{
			List<RpcMessage> received = new List<RpcMessage>();
			bool announced = false;
			while (connection == link) {
				link.Poll(received, services.Exists(s => s.IsAwaitingReply), (int) (Time.unscaledDeltaTime * 1000));
				if (link.Connected && !announced) {
					announced = true;
					Log("connected");
					handler.OnNetworkConnected();
				}
				foreach (RpcMessage reply in received) {
					if (connection != link) {
						break;
					}
					// Every reply's gateway header goes to the handler first: it sets the server
					// time and says whether the reply may be used.
					ServerClientMessageHeader header = ProtoItem.FromBytes<ServerClientMessageHeader>(reply.header ?? new byte[0]);
					bool accepted = handler.ReceiveServerClientHeader(header);
					RpcService service = services.Find(s => s.ServiceName == reply.service);
					if (service != null) {
						service.Received(reply, accepted);
					}
				}
				received.Clear();
				if (connection == link && link.Connected && link.Error == null) {
					foreach (RpcService service in services) {
						service.Flush();
					}
				}
				if (connection == link && link.Error != null) {
					LogError("connection " + link.Error.Value);
					// The handler's answer to an error is to disconnect; if it did not, do it here.
					handler.OnNetworkError(link.Error.Value);
					if (connection == link) {
						Disconnect();
					}
				}
				yield return null;
			}
		}

		private void Log(string message)
		{
			if (Config.NetConfig.logger != null) {
				Config.NetConfig.logger.LogNetwork(message);
			}
		}

		private void LogError(string message)
		{
			if (Config.NetConfig.logger != null) {
				Config.NetConfig.logger.LogNetworkError(message);
			}
		}
	}
}
