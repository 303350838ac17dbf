using System;
using System.Collections.Generic;
using raksha;
using com.torvinex.network;
using UnityEngine;

namespace com.torvinex.rpc
{
	/// <summary>
	/// A service whose commands travel in batches: each batch and each request inside it carries a
	/// header the subclass fills, each reply a header it checks. Queued commands go out together,
	/// as one batch, on the next frame the session is open.
	/// </summary>
	public abstract class AbstractRpcService<BatchRequestHeaderType, BatchResponseHeaderType, RequestHeaderType, ResponseHeaderType> : RpcService
		where BatchRequestHeaderType : ProtoItem, new()
		where BatchResponseHeaderType : ProtoItem, new()
		where RequestHeaderType : ProtoItem, new()
		where ResponseHeaderType : ProtoItem, new()
	{
		public static INetworkLoggable NetworkLogger { get; set; }

		private readonly List<IAuditCommand> queued = new List<IAuditCommand>();
		private readonly Dictionary<int, List<IAuditCommand>> sent = new Dictionary<int, List<IAuditCommand>>();

		protected abstract void PopulateBatchRequestHeader(BatchRequestHeaderType header);

		protected abstract bool ReceivedBatchResponseHeader(BatchResponseHeaderType header);

		protected abstract void PopulatePreRequestHeader(RequestHeaderType header, IAuditCommand cmd);

		protected abstract void PopulatePostRequestHeader(RequestHeaderType header, IAuditCommand cmd);

		protected abstract bool ReceivedResponseHeader(ResponseHeaderType header);

		/// <summary>
		/// Adds the command to the next batch.
		/// </summary>
		public virtual void Queue(IAuditCommand cmd)
		{
			cmd.CallStatus = new NetworkCall { Status = NetworkCallStatus.PENDING };
			queued.Add(cmd);
		}

		/// <summary>
		/// Sends the command on its own, at once when the session is open, else with the next batch.
		/// </summary>
		public virtual void Execute(IRpcCommand cmd)
		{
			IAuditCommand audit = (IAuditCommand) cmd;
			audit.CallStatus = new NetworkCall { Status = NetworkCallStatus.PENDING };
			if (Parent.IsSessionOpen) {
				Send(new List<IAuditCommand> { audit });
			}
			else {
				queued.Add(audit);
			}
		}

		internal override bool IsAwaitingReply { get { return sent.Count > 0; } }

		internal override void Flush()
		{
			queued.RemoveAll(cmd => cmd.CallStatus.Status == NetworkCallStatus.Cancelled);
			if (queued.Count == 0 || !Parent.IsSessionOpen) {
				return;
			}
			List<IAuditCommand> batch = new List<IAuditCommand>(queued);
			queued.Clear();
			Send(batch);
		}

		private void Send(List<IAuditCommand> batch)
		{
			BatchRequestHeaderType batchHeader = new BatchRequestHeaderType();
			PopulateBatchRequestHeader(batchHeader);

			RpcCall[] calls = new RpcCall[batch.Count];
			for (int i = 0; i < batch.Count; i++) {
				IAuditCommand cmd = batch[i];
				RequestHeaderType header = new RequestHeaderType();
				PopulatePreRequestHeader(header, cmd);
				byte[] body = cmd.WriteRequest();
				PopulatePostRequestHeader(header, cmd);
				calls[i] = new RpcCall { code = cmd.RpcTypeCode, header = header.ToBytes(), body = body };
				cmd.CallStatus.Status = NetworkCallStatus.REQUESTING;
			}

			int id = Parent.Send(this, new RpcMessage { batchHeader = batchHeader.ToBytes(), calls = calls });
			sent[id] = batch;
			Log(ServiceName + " sent " + string.Join(", ", batch.ConvertAll(cmd => cmd.GetType().Name).ToArray()));
		}

		/// <summary>
		/// The i-th call of the reply answers the i-th command of the batch. A call with an error
		/// code goes to the command's ReceivedError, then, if the command did not handle it, to the
		/// services' handler.
		/// </summary>
		internal override void Received(RpcMessage reply, bool accepted)
		{
			List<IAuditCommand> batch;
			if (!sent.TryGetValue(reply.id, out batch)) {
				return;
			}
			sent.Remove(reply.id);

			accepted = accepted && ReceivedBatchResponseHeader(ProtoItem.FromBytes<BatchResponseHeaderType>(reply.batchHeader ?? new byte[0]));

			for (int i = 0; i < batch.Count; i++) {
				IAuditCommand cmd = batch[i];
				if (cmd.CallStatus.Status == NetworkCallStatus.Cancelled) {
					continue;
				}
				RpcCall call = i < reply.calls.Length ? reply.calls[i] : new RpcCall();
				try {
					if (accepted && call.error == 0 && ReceivedResponseHeader(ProtoItem.FromBytes<ResponseHeaderType>(call.header ?? new byte[0]))) {
						cmd.ReadResponse(call.body);
						cmd.CallStatus.Status = NetworkCallStatus.SUCCESS;
					}
					else {
						RpcError error = new RpcError { code = call.error };
						Log(ServiceName + " " + cmd.GetType().Name + " failed, error " + error.code);
						cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
						if (!cmd.ReceivedError(error) && error.code != 0) {
							Parent.ReceivedUnhandledError(error);
						}
					}
				}
				catch (Exception e) {
					// A handler that throws ends its own call, not the connection.
					Debug.LogException(e);
					cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
				}
			}
		}

		internal override void ConnectionLost()
		{
			foreach (List<IAuditCommand> batch in sent.Values) {
				queued.AddRange(batch);
			}
			sent.Clear();
			foreach (IAuditCommand cmd in queued) {
				if (cmd.CallStatus.Status != NetworkCallStatus.Cancelled) {
					cmd.CallStatus.Status = NetworkCallStatus.FAILURE;
				}
			}
			queued.Clear();
		}

		private static void Log(string message)
		{
			if (NetworkLogger != null) {
				NetworkLogger.LogNetwork(message);
			}
		}
	}
}
