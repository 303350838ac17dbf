// Stand-in for JsonFx's JsonFx.Json.JsonReader: hands on to Newtonsoft.Json.
namespace JsonFx.Json {
	public class JsonReader {
		public static T Deserialize<T>(string value) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
		}
	}
}
