using System;
using System.Collections.Generic;

namespace raksha {
	/// <summary>
	/// Holds the loaded databases, one per type; items resolve their *_id references through it.
	/// </summary>
	public class RakshaRoot {
		private readonly Dictionary<Type, RakshaDatabase> _databases = new Dictionary<Type, RakshaDatabase>();

		/// <summary>
		/// The database of type T, or null when none is registered.
		/// </summary>
		public T GetDb<T>() where T : RakshaDatabase {
			RakshaDatabase db;
			_databases.TryGetValue(typeof(T), out db);
			return (T) db;
		}

		/// <summary>
		/// Registers db under its own type, replacing the previous one of that type.
		/// </summary>
		public void SetDb(RakshaDatabase db) {
			_databases[db.GetType()] = db;
		}
	}
}
