using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using com.torvinex.network;
using raksha;

namespace com.torvinex.rpc
{
	/// <summary>
	/// The TCP link to the gateway. A frame is a 4-byte big-endian length, then that many bytes: the
	/// raksha form of one RpcMessage; both ways alike. Poll, once a frame, finishes the connect and
	/// collects the frames that have arrived; while the connect or a reply is outstanding it waits
	/// for the socket at most the given time (one frame), so a loopback reply comes on the next frame.
	/// </summary>
	public class RpcConnection
	{
		private readonly TcpClient client = new TcpClient();
		private readonly Task connecting;
		private readonly DateTime deadline;
		private NetworkStream stream;
		private byte[] buffer = new byte[0];

		public bool Connected { get; private set; }

		/// <summary>
		/// Set once the link has failed; it is not used again.
		/// </summary>
		public NetworkErrorType? Error { get; private set; }

		public RpcConnection(NetworkConfiguration config)
		{
			client.NoDelay = true;
			connecting = client.ConnectAsync(config.host, config.port);
			deadline = DateTime.UtcNow.AddMilliseconds(config.connectionTimeout);
		}

		public void Poll(List<RpcMessage> received, bool awaitingReply, int waitMs)
		{
			if (Error != null) {
				return;
			}
			if (!Connected) {
				if (!connecting.IsCompleted) {
					((IAsyncResult) connecting).AsyncWaitHandle.WaitOne(waitMs);
				}
				if (!connecting.IsCompleted) {
					if (DateTime.UtcNow > deadline) {
						Fail(NetworkErrorType.Timeout);
					}
					return;
				}
				if (connecting.IsFaulted || connecting.IsCanceled) {
					Fail(NetworkErrorType.ConnectFailed);
					return;
				}
				stream = client.GetStream();
				Connected = true;
			}

			try {
				Socket socket = client.Client;
				if (awaitingReply && socket.Available == 0) {
					socket.Poll(waitMs * 1000, SelectMode.SelectRead);
				}
				int available = socket.Available;
				if (available == 0) {
					// Readable with nothing to read: the other side has closed.
					if (socket.Poll(0, SelectMode.SelectRead)) {
						Fail(NetworkErrorType.ConnectionLost);
					}
					return;
				}
				byte[] more = new byte[buffer.Length + available];
				Buffer.BlockCopy(buffer, 0, more, 0, buffer.Length);
				int read = stream.Read(more, buffer.Length, available);
				buffer = more;
				if (read < available) {
					Array.Resize(ref buffer, buffer.Length - available + read);
				}
			}
			catch (Exception) {
				Fail(NetworkErrorType.ConnectionLost);
				return;
			}

			int offset = 0;
			while (buffer.Length - offset >= 4) {
				int length = (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
				if (buffer.Length - offset - 4 < length) {
					break;
				}
				byte[] frame = new byte[length];
				Buffer.BlockCopy(buffer, offset + 4, frame, 0, length);
				received.Add(ProtoItem.FromBytes<RpcMessage>(frame));
				offset += 4 + length;
			}
			if (offset > 0) {
				byte[] rest = new byte[buffer.Length - offset];
				Buffer.BlockCopy(buffer, offset, rest, 0, rest.Length);
				buffer = rest;
			}
		}

		public void Send(RpcMessage message)
		{
			try {
				WriteFrame(stream, message);
			}
			catch (Exception) {
				Fail(NetworkErrorType.ConnectionLost);
			}
		}

		public void Close()
		{
			client.Close();
		}

		private void Fail(NetworkErrorType error)
		{
			Error = error;
			client.Close();
		}

		public static void WriteFrame(Stream stream, RpcMessage message)
		{
			byte[] bytes = message.ToBytes();
			byte[] frame = new byte[4 + bytes.Length];
			frame[0] = (byte) (bytes.Length >> 24);
			frame[1] = (byte) (bytes.Length >> 16);
			frame[2] = (byte) (bytes.Length >> 8);
			frame[3] = (byte) bytes.Length;
			Buffer.BlockCopy(bytes, 0, frame, 4, bytes.Length);
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>
		/// Blocks until a whole frame has arrived; null when the stream ends first.
		/// </summary>
		public static RpcMessage ReadFrame(Stream stream)
		{
			byte[] head = ReadFully(stream, 4);
			if (head == null) {
				return null;
			}
			int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
			byte[] bytes = ReadFully(stream, length);
			return bytes == null ? null : ProtoItem.FromBytes<RpcMessage>(bytes);
		}

		private static byte[] ReadFully(Stream stream, int count)
		{
			byte[] bytes = new byte[count];
			int done = 0;
			while (done < count) {
				int n = stream.Read(bytes, done, count - done);
				if (n == 0) {
					return null;
				}
				done += n;
			}
			return bytes;
		}
	}
}
