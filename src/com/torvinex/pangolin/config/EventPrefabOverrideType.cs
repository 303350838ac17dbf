/*
 * Three event prefab override choices: None, Vehicle or BigVehicle.
 */
namespace com.torvinex.pangolin.config {
	public enum EventPrefabOverrideType {
		None,
		Vehicle,
		BigVehicle
	}
}
