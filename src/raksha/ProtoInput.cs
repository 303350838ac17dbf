using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace raksha {
	/// <summary>
	/// Reads the tagged binary format that ProtoOutput writes. A field is a varint header
	/// (key &lt;&lt; 3 | wire type) and a value: varint (ints, enums, bools; zigzag for the Z
	/// forms), 4 bytes little-endian (float), or a varint length and that many bytes (strings,
	/// nested items, arrays). A nested message or an array ends where its length says.
	/// </summary>
	public class ProtoInput {
		internal const int WireVarint = 0;
		internal const int WireFixed64 = 1;
		internal const int WireLength = 2;
		internal const int WireFixed32 = 5;

		private static readonly Dictionary<Type, Func<ProtoInput, ProtoItem>> _factories = new Dictionary<Type, Func<ProtoInput, ProtoItem>>();

		private readonly byte[] _buffer;
		private readonly RakshaRoot _root;
		private readonly Stack<int> _limits = new Stack<int>();
		private int _pos;
		private int _limit;
		private int _wireType;

		internal ProtoInput(byte[] buffer, RakshaRoot root) {
			_buffer = buffer;
			_root = root;
			_limit = buffer.Length;
		}

		/// <summary>
		/// A DerivedRakshaItem type is created through its ReadAndCreate, as ReadObject(Type) does, so
		/// the subtype written is the one read back.
		/// </summary>
		public static T FromBytes<T>(byte[] bytes, RakshaRoot root) where T : ProtoItem, new() {
			Func<ProtoInput, ProtoItem> factory = FactoryOf(typeof(T));
			if (factory != null) {
				return (T) factory(new ProtoInput(ProtoOutput.AsNested(bytes), root));
			}
			T item = new T();
			new ProtoInput(bytes, root).ReadInto(item);
			return item;
		}

		/// <summary>
		/// Reads the whole buffer as the fields of item.
		/// </summary>
		internal void ReadInto(ProtoItem item) {
			Attach(item);
			item.ReadFields(this);
		}

		/// <summary>
		/// The key of the next field, or 0 at the end of the current message.
		/// </summary>
		public int ReadFieldHeader() {
			if (_pos >= _limit) {
				return 0;
			}
			ulong header = ReadVarint();
			_wireType = (int) (header & 7);
			return (int) (header >> 3);
		}

		/// <summary>
		/// Passes over the value of the field whose header was read last.
		/// </summary>
		public void Skip() {
			switch (_wireType) {
				case WireVarint:
					ReadVarint();
					break;
				case WireFixed64:
					_pos += 8;
					break;
				case WireLength:
					int length = (int) ReadVarint();
					_pos += length;
					break;
				case WireFixed32:
					_pos += 4;
					break;
				default:
					throw new InvalidDataException("raksha: unknown wire type " + _wireType);
			}
		}

		public uint ReadUint() {
			return (uint) ReadVarint();
		}

		public int ReadInt() {
			return (int) ReadVarint();
		}

		public int ReadIntZ() {
			uint v = (uint) ReadVarint();
			return (int) (v >> 1) ^ -(int) (v & 1);
		}

		public long ReadLong() {
			return (long) ReadVarint();
		}

		public long ReadLongZ() {
			ulong v = ReadVarint();
			return (long) (v >> 1) ^ -(long) (v & 1);
		}

		public ulong ReadUlong() {
			return ReadVarint();
		}

		public float ReadFloat() {
			float value = BinaryPrimitives.ReadSingleLittleEndian(new ReadOnlySpan<byte>(_buffer, _pos, 4));
			_pos += 4;
			return value;
		}

		public bool ReadBool() {
			return ReadVarint() != 0;
		}

		public string ReadString() {
			int length = (int) ReadVarint();
			string value = Encoding.UTF8.GetString(_buffer, _pos, length);
			_pos += length;
			return value;
		}

		public byte[] ReadBytes() {
			int length = (int) ReadVarint();
			byte[] value = new byte[length];
			Array.Copy(_buffer, _pos, value, 0, length);
			_pos += length;
			return value;
		}

		public string[] ReadStrings() {
			List<string> values = new List<string>();
			Open();
			while (_pos < _limit) {
				values.Add(ReadString());
			}
			Close();
			return values.ToArray();
		}

		public int[] ReadInts() {
			List<int> values = new List<int>();
			Open();
			while (_pos < _limit) {
				values.Add(ReadInt());
			}
			Close();
			return values.ToArray();
		}

		public long[] ReadLongs() {
			List<long> values = new List<long>();
			Open();
			while (_pos < _limit) {
				values.Add(ReadLong());
			}
			Close();
			return values.ToArray();
		}

		/// <summary>
		/// Reads a nested message into item (used by the subtypes for their own nested block).
		/// </summary>
		public void ReadObject(ProtoItem item) {
			Open();
			Attach(item);
			item.ReadFields(this);
			Close();
		}

		/// <summary>
		/// Reads a nested message as a new item of type; a DerivedRakshaItem type is created through
		/// its ReadAndCreate so the subtype is kept.
		/// </summary>
		public ProtoItem ReadObject(Type type) {
			Func<ProtoInput, ProtoItem> factory = FactoryOf(type);
			if (factory != null) {
				return factory(this);
			}
			ProtoItem item = (ProtoItem) Activator.CreateInstance(type);
			ReadObject(item);
			return item;
		}

		public ProtoItem[] ReadObjects(Type type) {
			return ReadObjects(type, FactoryOf(type));
		}

		/// <summary>
		/// Reads an array of nested messages; factory, when given, reads each element (it starts at
		/// the element's length, as ReadObject(item) does).
		/// </summary>
		public ProtoItem[] ReadObjects(Type type, Func<ProtoInput, ProtoItem> factory) {
			List<ProtoItem> items = new List<ProtoItem>();
			Open();
			while (_pos < _limit) {
				if (factory != null) {
					items.Add(factory(this));
				} else {
					ProtoItem item = (ProtoItem) Activator.CreateInstance(type);
					ReadObject(item);
					items.Add(item);
				}
			}
			Close();
			ProtoItem[] array = (ProtoItem[]) Array.CreateInstance(type, items.Count);
			items.CopyTo(array);
			return array;
		}

		/// <summary>
		/// Enters the nested message that starts here, so ReadFieldHeader gives 0 at its end; the
		/// returned position goes to RestoreCheckpoint, which leaves it and rewinds.
		/// </summary>
		public int StartCheckPoint() {
			int position = _pos;
			Open();
			return position;
		}

		public void RestoreCheckpoint(int position) {
			_limit = _limits.Pop();
			_pos = position;
		}

		private void Open() {
			int length = (int) ReadVarint();
			_limits.Push(_limit);
			_limit = _pos + length;
		}

		private void Close() {
			_pos = _limit;
			_limit = _limits.Pop();
		}

		private void Attach(ProtoItem item) {
			RakshaItem rakshaItem = item as RakshaItem;
			if (rakshaItem != null && rakshaItem._root == null) {
				rakshaItem._root = _root;
			}
		}

		private ulong ReadVarint() {
			ulong value = 0;
			int shift = 0;
			byte b;
			do {
				b = _buffer[_pos++];
				value |= (ulong) (b & 0x7f) << shift;
				shift += 7;
			} while ((b & 0x80) != 0);
			return value;
		}

		private static Func<ProtoInput, ProtoItem> FactoryOf(Type type) {
			Func<ProtoInput, ProtoItem> factory;
			lock (_factories) {
				if (!_factories.TryGetValue(type, out factory)) {
					MethodInfo method = typeof(DerivedRakshaItem).IsAssignableFrom(type)
						? type.GetMethod("ReadAndCreate", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly, null, new[] { typeof(ProtoInput) }, null)
						: null;
					if (method != null) {
						factory = input => (ProtoItem) method.Invoke(null, new object[] { input });
					}
					_factories[type] = factory;
				}
			}
			return factory;
		}
	}
}
