using System;
using System.Collections;
using System.Collections.Generic;

namespace com.torvinex.pangolin.iap
{
	/// <summary>
	/// Decodes the in-app purchases listed in a store receipt.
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
			throw new NotImplementedException();
		}
	}
}
