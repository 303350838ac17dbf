// Stand-in for JsonFx's serialization rules, handed on to Newtonsoft.Json: public fields and
// properties, members marked [JsonIgnore] left out, and a "$type" member (the type's full name)
// picking the subtype of a polymorphic value.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json {
	internal static class JsonFxSettings {
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
			ContractResolver = new Resolver(),
			TypeNameHandling = TypeNameHandling.Auto,
			SerializationBinder = new Binder()
		};

		private class Resolver : DefaultContractResolver {
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				if (member.IsDefined(typeof(JsonIgnoreAttribute), true)) {
					property.Ignored = true;
				}
				return property;
			}
		}

		/// <summary>
		/// Finds a "$type" name among the loaded assemblies, so the data need not name one.
		/// </summary>
		private class Binder : ISerializationBinder {
			public Type BindToType(string assemblyName, string typeName) {
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
					Type type = assembly.GetType(typeName);
					if (type != null) {
						return type;
					}
				}
				throw new JsonSerializationException("Unknown type " + typeName);
			}

			public void BindToName(Type serializedType, out string assemblyName, out string typeName) {
				assemblyName = null;
				typeName = serializedType.FullName;
			}
		}
	}
}
