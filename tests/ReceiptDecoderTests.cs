/*
 * Builds a receipt in code as BER bytes with the Raw, Tlv and Attribute helpers, base64-encodes it
 * and runs the decoder's coroutine to its end, then checks the purchases it found. A plain order
 * token instead leaves the purchase list null.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using com.torvinex.pangolin.iap;
using Xunit;

namespace Pangolin.Tests {
	public class ReceiptDecoderTests {
		[Fact]
		public void AnAppStoreReceiptGivesEachInAppPurchaseWithItsTransactionIdAndCancellation() {
			byte[] payload = Tlv(0x31, Attribute(2, Raw(0x0c, Utf8("com.example.game"))),
				Attribute(17, Tlv(0x31, Attribute(1703, Raw(0x0c, Utf8("1000001"))), Attribute(1712, Tlv(0x16)))),
				Attribute(17, Tlv(0x31, Attribute(1712, Raw(0x16, Utf8("2020-01-02T03:04:05Z"))), Attribute(1703, Raw(0x0c, Utf8("1000002"))))));
			byte[] signedData = Tlv(0x30, Raw(0x02, 1), Tlv(0x31), Tlv(0x30, Raw(0x06, 0x2a), Tlv(0xa0, Raw(0x04, payload))), Tlv(0x31));
			// The outer container with indefinite lengths, as BER allows.
			byte[] contentInfo = new byte[] { 0x30, 0x80 }.Concat(Raw(0x06, 0x2a)).Concat(new byte[] { 0xa0, 0x80 }).Concat(signedData).Concat(new byte[] { 0, 0, 0, 0 }).ToArray();

			var job = new ReceiptDecoderJob(Convert.ToBase64String(contentInfo));
			Run(job.RunDecode());

			Assert.Equal(new[] { "1000001", "1000002" }, job.iapReceipts.Select(r => r.transactionId));
			Assert.Null(job.iapReceipts[0].cancellationDate);
			Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), job.iapReceipts[1].cancellationDate);
		}

		[Fact]
		public void TheStoreStandInsTokenIsNoReceiptSoNothingIsDecoded() {
			var job = new ReceiptDecoderJob("order-1-0123abcd");
			Run(job.RunDecode());
			Assert.Null(job.iapReceipts);
		}

		private static byte[] Attribute(int type, byte[] value) {
			// An attribute is its type as two bytes, high byte first (1703 gives 0x06, 0xA7), then
			// a fixed 1, then its value wrapped under tag 0x04.
			return Tlv(0x30, Raw(0x02, (byte)(type >> 8), (byte)type), Raw(0x02, 1), Raw(0x04, value));
		}

		private static byte[] Utf8(string s) {
			return Encoding.UTF8.GetBytes(s);
		}

		private static byte[] Raw(int tag, params byte[] content) {
			// Content under 128 bytes takes a single length byte, and longer content takes 0x82
			// followed by two length bytes, so 300 bytes gives 0x82, 0x01, 0x2C.
			byte[] length = content.Length < 0x80 ? new[] { (byte)content.Length } : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
			return new[] { (byte)tag }.Concat(length).Concat(content).ToArray();
		}

		private static byte[] Tlv(int tag, params byte[][] parts) {
			return Raw(tag, parts.SelectMany(p => p).ToArray());
		}

		private static void Run(IEnumerator routine) {
			// Steps the coroutine until it ends and ignores what it yields, so the decode is
			// finished before the asserts run.
			while (routine.MoveNext()) {
			}
		}
	}
}
