using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace com.torvinex.pangolin.iap
{
	/// <summary>
	/// Decodes the in-app purchases listed in a store receipt: the App Store's base64 PKCS #7
	/// receipt, whose payload is a set of attributes {type, version, value}; each in-app purchase
	/// (type 17) is a set of its own attributes: transaction id (1703), cancellation date (1712).
	/// </summary>
	public class ReceiptDecoderJob
	{
		/// <summary>
		/// One purchase in the receipt.
		/// </summary>
		public class IapReceipt
		{
			public string transactionId;
			public DateTime? cancellationDate;
		}

		private const int InAppPurchaseType = 17;
		private const int TransactionIdType = 1703;
		private const int CancellationDateType = 1712;

		private readonly string receipt;

		/// <summary>
		/// The purchases found; null until decoded or when decoding failed.
		/// </summary>
		public List<IapReceipt> iapReceipts;

		public ReceiptDecoderJob(string receipt)
		{
			this.receipt = receipt;
		}

		public IEnumerator RunDecode()
		{
			try
			{
				// ContentInfo {type, [0] SignedData {version, digests, EncapsulatedContent {type, [0] payload}, ...}}
				Node signedData = Node.Read(Convert.FromBase64String(receipt), 0).Children()[1].Children()[0];
				Node payload = signedData.Children()[2].Children()[1].Children()[0];

				var found = new List<IapReceipt>();
				foreach (Node attribute in Node.Read(payload.Content(), 0).Children())
				{
					List<Node> fields = attribute.Children();
					if (fields[0].Integer() == InAppPurchaseType)
					{
						found.Add(ReadPurchase(fields[2].Content()));
					}
				}
				iapReceipts = found;
			}
			catch (Exception)
			{
				// Not a receipt of this form (or cut short): nothing is known of its purchases.
				iapReceipts = null;
			}
			yield break;
		}

		private static IapReceipt ReadPurchase(byte[] purchase)
		{
			var iapReceipt = new IapReceipt();
			foreach (Node attribute in Node.Read(purchase, 0).Children())
			{
				List<Node> fields = attribute.Children();
				// The value is an octet string holding a string element.
				string value = Encoding.UTF8.GetString(Node.Read(fields[2].Content(), 0).Content());
				switch (fields[0].Integer())
				{
					case TransactionIdType:
						iapReceipt.transactionId = value;
						break;
					case CancellationDateType:
						// Empty when the purchase was never cancelled; else RFC 3339, e.g. 2020-01-02T03:04:05Z.
						if (value.Length > 0)
						{
							iapReceipt.cancellationDate = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
						}
						break;
				}
			}
			return iapReceipt;
		}

		/// <summary>
		/// One ASN.1 element (tag, length, content) of the receipt's BER/DER bytes.
		/// </summary>
		private class Node
		{
			private byte[] data;
			private int tag;
			private int start;
			private int contentEnd;
			public int End { get; private set; }

			public static Node Read(byte[] data, int pos)
			{
				var node = new Node { data = data, tag = data[pos++] };
				int length = data[pos++];
				node.start = pos;
				if (length == 0x80)
				{
					// Indefinite length: the content runs up to an end-of-contents mark (two zero bytes).
					while (data[pos] != 0 || data[pos + 1] != 0)
					{
						pos = Read(data, pos).End;
					}
					node.contentEnd = pos;
					node.End = pos + 2;
					return node;
				}
				if (length > 0x80)
				{
					int count = length & 0x7f;
					length = 0;
					for (int i = 0; i < count; i++)
					{
						length = (length << 8) | data[pos++];
					}
					node.start = pos;
				}
				node.contentEnd = pos + length;
				node.End = node.contentEnd;
				return node;
			}

			public List<Node> Children()
			{
				var children = new List<Node>();
				for (int pos = start; pos < contentEnd; pos = children[children.Count - 1].End)
				{
					children.Add(Read(data, pos));
				}
				return children;
			}

			/// <summary>
			/// The content bytes; a constructed string (BER) joins its pieces.
			/// </summary>
			public byte[] Content()
			{
				if ((tag & 0x20) == 0)
				{
					var bytes = new byte[contentEnd - start];
					Array.Copy(data, start, bytes, 0, bytes.Length);
					return bytes;
				}
				var joined = new List<byte>();
				foreach (Node piece in Children())
				{
					joined.AddRange(piece.Content());
				}
				return joined.ToArray();
			}

			public int Integer()
			{
				int value = 0;
				for (int i = start; i < contentEnd; i++)
				{
					value = (value << 8) | data[i];
				}
				return value;
			}
		}
	}
}
