// Stand-in for JsonFx's JsonFx.Json.JsonIgnoreAttribute: hands on to Newtonsoft.Json, which the JsonReader/JsonWriter stand-ins tell to skip the member.
using System;

namespace JsonFx.Json {
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonIgnoreAttribute : Attribute {
	}
}
