// Stand-in for JsonFx's JsonFx.Json.JsonWriter: hands on to Newtonsoft.Json.
namespace JsonFx.Json {
	public class JsonWriter {
		public static string Serialize(object value) {
			return Newtonsoft.Json.JsonConvert.SerializeObject(value, JsonFxSettings.Settings);
		}
	}
}
