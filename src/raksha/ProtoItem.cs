using System;

namespace raksha {
	/// <summary>
	/// A message of the tagged binary format: ReadKey reads one field by its key, Write writes
	/// every field that differs from its default.
	/// </summary>
	public class ProtoItem {
		protected virtual void ReadKey(int _key, ProtoInput _input) {
			_input.Skip();
		}

		public virtual void Write(ProtoOutput _output) {
		}

		/// <summary>
		/// Reads fields until the current message ends; omitted fields keep their initializers.
		/// </summary>
		internal void ReadFields(ProtoInput input) {
			int key;
			while ((key = input.ReadFieldHeader()) != 0) {
				ReadKey(key, input);
			}
		}

		public byte[] ToBytes() {
			return ProtoOutput.ToBytes(this);
		}

		public static T FromBytes<T>(byte[] bytes) where T : ProtoItem, new() {
			return ProtoInput.FromBytes<T>(bytes, null);
		}

		public static T FromBytes<T>(byte[] bytes, RakshaRoot root) where T : ProtoItem, new() {
			return ProtoInput.FromBytes<T>(bytes, root);
		}

		/// <summary>
		/// A copy of the same concrete type, made by writing this item and reading it back.
		/// </summary>
		public ProtoItem DeepCopy() {
			ProtoItem copy = (ProtoItem) Activator.CreateInstance(GetType());
			RakshaItem item = this as RakshaItem;
			new ProtoInput(ToBytes(), item == null ? null : item._root).ReadInto(copy);
			return copy;
		}
	}
}
