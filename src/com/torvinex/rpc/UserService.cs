using System;
using System.Collections;
using System.Collections.Generic;
using com.torvinex.rpc.userservice;
using raksha;
using UnityEngine;

namespace com.torvinex.rpc
{
	/// <summary>
	/// The login service: sends one user command at a time and waits for its answer. It may send as
	/// soon as the link is up, before any login.
	/// </summary>
	public class UserService : RpcService
	{
		private readonly List<AbstractUserServiceCommand> queued = new List<AbstractUserServiceCommand>();
		private readonly Dictionary<int, AbstractUserServiceCommand> sent = new Dictionary<int, AbstractUserServiceCommand>();

		public override string ServiceName
		{
			get
			{
				return "userservice";
			}
		}

		/// <summary>
		/// Sends the command and ends once its call is finished (or cancelled). Without a connection,
		/// or when the connection is lost, the call fails.
		/// </summary>
		public IEnumerator ExecuteCoroutine(AbstractUserServiceCommand cmd)
		{
			cmd.Service = this;
			cmd.CallStatus = new NetworkCall { Status = NetworkCallStatus.PENDING };

			if (Parent.Config.Mocked) {
				cmd.HandleMocked();
				cmd.CallStatus.Status = NetworkCallStatus.SUCCESS;
				yield break;
			}
			if (!Parent.IsConnecting) {
				cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
				yield break;
			}

			queued.Add(cmd);
			while (cmd.CallStatus.Status == NetworkCallStatus.PENDING || cmd.CallStatus.Status == NetworkCallStatus.REQUESTING) {
				yield return null;
			}
		}

		internal override bool IsAwaitingReply { get { return sent.Count > 0; } }

		internal override void Flush()
		{
			if (!Parent.IsConnected) {
				return;
			}
			foreach (AbstractUserServiceCommand cmd in queued) {
				if (cmd.CallStatus.Status == NetworkCallStatus.Cancelled) {
					continue;
				}
				BaseReq request = new BaseReq();
				cmd.PopulateRequest(request);
				RpcCall call = new RpcCall { code = (int) cmd.RpcType, body = request.ToBytes() };
				int id = Parent.Send(this, new RpcMessage { calls = new[] { call } });
				sent[id] = cmd;
				cmd.CallStatus.Status = NetworkCallStatus.REQUESTING;
			}
			queued.Clear();
		}

		/// <summary>
		/// The command reads the reply's status itself; an error code goes to the services' handler.
		/// </summary>
		internal override void Received(RpcMessage reply, bool accepted)
		{
			AbstractUserServiceCommand cmd;
			if (!sent.TryGetValue(reply.id, out cmd)) {
				return;
			}
			sent.Remove(reply.id);
			if (cmd.CallStatus.Status == NetworkCallStatus.Cancelled) {
				return;
			}

			RpcCall call = reply.calls.Length > 0 ? reply.calls[0] : new RpcCall();
			try {
				if (accepted && call.error == 0) {
					cmd.HandleResponse(ProtoItem.FromBytes<BaseResp>(call.body ?? new byte[0]));
					cmd.CallStatus.Status = NetworkCallStatus.SUCCESS;
				}
				else {
					cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
					if (call.error != 0) {
						Parent.ReceivedUnhandledError(new RpcError { code = call.error });
					}
				}
			}
			catch (Exception e) {
				// A handler that throws ends its own call, not the connection.
				Debug.LogException(e);
				cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
			}
		}

		internal override void ConnectionLost()
		{
			queued.AddRange(sent.Values);
			sent.Clear();
			foreach (AbstractUserServiceCommand cmd in queued) {
				if (cmd.CallStatus.Status != NetworkCallStatus.Cancelled) {
					cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
				}
			}
			queued.Clear();
		}
	}
}
