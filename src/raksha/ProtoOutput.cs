using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace raksha {
	/// <summary>
	/// Writes the tagged binary format read by ProtoInput (see there). Arrays are one
	/// length-delimited field: strings and items each length-prefixed inside, ints and longs as
	/// packed varints. A null string, array or item is left out.
	/// </summary>
	public class ProtoOutput {
		private readonly MemoryStream _stream = new MemoryStream();

		internal ProtoOutput() {
		}

		public static byte[] ToBytes(ProtoItem item) {
			ProtoOutput output = new ProtoOutput();
			item.Write(output);
			return output._stream.ToArray();
		}

		public void Write(uint key, string value) {
			if (value == null) return;
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(Encoding.UTF8.GetBytes(value));
		}

		public void Write(uint key, int value) {
			Header(key, ProtoInput.WireVarint);
			Varint((ulong) (long) value);
		}

		public void Write(uint key, uint value) {
			Header(key, ProtoInput.WireVarint);
			Varint(value);
		}

		public void Write(uint key, long value) {
			Header(key, ProtoInput.WireVarint);
			Varint((ulong) value);
		}

		public void Write(uint key, ulong value) {
			Header(key, ProtoInput.WireVarint);
			Varint(value);
		}

		public void Write(uint key, float value) {
			Header(key, ProtoInput.WireFixed32);
			byte[] bytes = new byte[4];
			BinaryPrimitives.WriteSingleLittleEndian(bytes, value);
			_stream.Write(bytes, 0, 4);
		}

		public void Write(uint key, bool value) {
			Header(key, ProtoInput.WireVarint);
			Varint(value ? 1UL : 0UL);
		}

		public void WriteZ(uint key, int value) {
			Header(key, ProtoInput.WireVarint);
			Varint((uint) ((value << 1) ^ (value >> 31)));
		}

		public void WriteZ(uint key, long value) {
			Header(key, ProtoInput.WireVarint);
			Varint((ulong) ((value << 1) ^ (value >> 63)));
		}

		public void Write(uint key, byte[] value) {
			if (value == null) return;
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(value);
		}

		public void Write(uint key, string[] values) {
			if (values == null) return;
			ProtoOutput inner = new ProtoOutput();
			foreach (string value in values) {
				inner.LengthPrefixed(Encoding.UTF8.GetBytes(value ?? string.Empty));
			}
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(inner._stream.ToArray());
		}

		public void Write(uint key, int[] values) {
			if (values == null) return;
			ProtoOutput inner = new ProtoOutput();
			foreach (int value in values) {
				inner.Varint((ulong) (long) value);
			}
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(inner._stream.ToArray());
		}

		public void Write(uint key, long[] values) {
			if (values == null) return;
			ProtoOutput inner = new ProtoOutput();
			foreach (long value in values) {
				inner.Varint((ulong) value);
			}
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(inner._stream.ToArray());
		}

		/// <summary>
		/// Null elements are left out.
		/// </summary>
		public void Write(uint key, ProtoItem[] items) {
			if (items == null) return;
			ProtoOutput inner = new ProtoOutput();
			foreach (ProtoItem item in items) {
				inner.Write(key, item, false);
			}
			Header(key, ProtoInput.WireLength);
			LengthPrefixed(inner._stream.ToArray());
		}

		/// <summary>
		/// Writes item as a length-prefixed nested message; encodeType writes the field header
		/// (key and wire type) first, without it only the body goes out, as array elements do.
		/// </summary>
		public void Write(uint key, ProtoItem item, bool encodeType) {
			if (item == null) return;
			if (encodeType) {
				Header(key, ProtoInput.WireLength);
			}
			LengthPrefixed(ToBytes(item));
		}

		private void Header(uint key, int wireType) {
			Varint(((ulong) key << 3) | (uint) wireType);
		}

		/// <summary>
		/// The bytes as one nested message (its length first), the form ReadAndCreate starts at.
		/// </summary>
		internal static byte[] AsNested(byte[] bytes) {
			ProtoOutput output = new ProtoOutput();
			output.LengthPrefixed(bytes);
			return output._stream.ToArray();
		}

		private void LengthPrefixed(byte[] bytes) {
			Varint((ulong) bytes.Length);
			_stream.Write(bytes, 0, bytes.Length);
		}

		private void Varint(ulong value) {
			while (value >= 0x80) {
				_stream.WriteByte((byte) (value | 0x80));
				value >>= 7;
			}
			_stream.WriteByte((byte) value);
		}
	}
}
