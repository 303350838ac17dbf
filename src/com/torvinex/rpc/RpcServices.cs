using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.rpc
{
	/// <summary>
	/// Holds the registered services, the connection to the gateway and the current login ticket.
	/// Coroutines run on the host object's component.
	/// </summary>
	public class RpcServices
	{
		public RpcServicesConfig Config { get; private set; }
		public AuthTicket Authentication { get; set; }

		private IRpcServicesHandler handler;
		private GameObject host;
		private readonly List<RpcService> services = new List<RpcService>();

		public static RpcServices Create(RpcServicesConfig config, IRpcServicesHandler handler, GameObject host)
		{
			return new RpcServices { Config = config, handler = handler, host = host };
		}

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
		/// Opens the connection to Config.NetConfig's host. Needs the transport.
		/// </summary>
		public void Connect()
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Closes the connection after the given grace time. Needs the transport.
		/// </summary>
		public void Disconnect(float secondsGivenToPause = 0f)
		{
			throw new System.NotImplementedException();
		}
	}
}
