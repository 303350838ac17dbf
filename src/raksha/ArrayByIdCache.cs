using System;
using System.Collections.Generic;

namespace raksha {
	/// <summary>
	/// Items of one table by id, built for one array; IsValidFor tells whether the table still
	/// holds that array.
	/// </summary>
	public class ArrayByIdCache {
		private readonly Array _array;
		private readonly int _length;
		private readonly Dictionary<string, object> _byId;

		public ArrayByIdCache(Array array, int length) {
			_array = array;
			_length = length;
			_byId = new Dictionary<string, object>(length);
		}

		public bool IsValidFor(Array array) {
			return ReferenceEquals(array, _array) && array.Length == _length;
		}

		public object this[string id] {
			set { _byId[id] = value; }
		}

		public bool TryGetValue(string id, out object value) {
			return _byId.TryGetValue(id, out value);
		}
	}
}
