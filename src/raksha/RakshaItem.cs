using System;
using System.Collections.Generic;
using System.Reflection;

namespace raksha {
	/// <summary>
	/// An item that belongs to a RakshaRoot; references to other items are kept as ids and resolved
	/// through the root's databases (the default root when the item has none).
	/// </summary>
	public class RakshaItem : ProtoItem {
		public static RakshaRoot DefaultRoot = new RakshaRoot();

		private static readonly Dictionary<Type, MemberInfo> _idMembers = new Dictionary<Type, MemberInfo>();

		internal RakshaRoot _root;

		public RakshaItem() {
		}

		public RakshaItem(RakshaRoot root) {
			_root = root;
		}

		protected T GetDb<T>() where T : RakshaDatabase {
			return (_root ?? DefaultRoot).GetDb<T>();
		}

		/// <summary>
		/// True when the cached item is missing or its id (field id or Id) differs from the stored id.
		/// </summary>
		protected bool _IsPropertyDirty(object cached, string id) {
			if (cached == null) {
				return true;
			}
			return IdOf(cached) != id;
		}

		/// <summary>
		/// The ids of items, in order; a null array gives an empty one.
		/// </summary>
		protected string[] _GetListIds<T>(T[] items, Func<T, string> getId) {
			if (items == null) {
				return new string[0];
			}
			string[] ids = new string[items.Length];
			for (int i = 0; i < items.Length; i++) {
				ids[i] = items[i] == null ? string.Empty : getId(items[i]);
			}
			return ids;
		}

		private static string IdOf(object item) {
			Type type = item.GetType();
			MemberInfo member;
			lock (_idMembers) {
				if (!_idMembers.TryGetValue(type, out member)) {
					member = (MemberInfo) type.GetField("id") ?? (MemberInfo) type.GetField("Id")
						?? (MemberInfo) type.GetProperty("id") ?? type.GetProperty("Id");
					_idMembers[type] = member;
				}
			}
			FieldInfo field = member as FieldInfo;
			if (field != null) {
				return field.GetValue(item) as string;
			}
			PropertyInfo property = member as PropertyInfo;
			return property == null ? null : property.GetValue(item) as string;
		}
	}
}
