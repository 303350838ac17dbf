/*
 * Describes a drone: id, name, prefab and explosion prefab names, world size, duration, color
 * sets, upgrade options, weapon hardpoints and an optional charge system, under keys 1 to 10.
 * Arrays are read whole through ReadObjects and replace the initial empty ones; the charge system
 * is a single nested object written with its type encoded.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DroneTemplate : RakshaItem {
		/// <summary>
		/// id carries no DefaultValue and is always written under key 1.
		/// </summary>
		public string id = string.Empty;
		[DefaultValue("")]
		public string name = string.Empty;
		[DefaultValue("")]
		public string prefab = string.Empty;
		[DefaultValue("")]
		public string explosionPrefab = string.Empty;
		[DefaultValue(0f)]
		public float worldSize = 0f;
		[DefaultValue(0f)]
		public float duration = 0f;
		public VehicleColors[] colors = new VehicleColors[] {};
		public UpgradeItem[] upgradeOptions = new UpgradeItem[] {};
		public WeaponHardpointItem[] weaponHardpoints = new WeaponHardpointItem[] {};
		[DefaultValue(null)]
		public DroneChargeSystemItem droneChargeSystem = null;
		
		public DroneTemplate() {
		}
		
		public DroneTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					name = _input.ReadString();
					break;
				case 3:
					prefab = _input.ReadString();
					break;
				case 4:
					explosionPrefab = _input.ReadString();
					break;
				case 5:
					worldSize = _input.ReadFloat();
					break;
				case 6:
					duration = _input.ReadFloat();
					break;
				case 7:
					// ReadObjects returns an array that is cast to the element type passed in, so
					// the type argument and the cast must match.
					colors = (VehicleColors[])_input.ReadObjects(typeof(VehicleColors));
					break;
				case 8:
					upgradeOptions = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
					break;
				case 9:
					weaponHardpoints = (WeaponHardpointItem[])_input.ReadObjects(typeof(WeaponHardpointItem));
					break;
				case 10:
					droneChargeSystem = (DroneChargeSystemItem)_input.ReadObject(typeof(DroneChargeSystemItem));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(name)) _output.Write(2, name);
			if(!string.IsNullOrEmpty(prefab)) _output.Write(3, prefab);
			if(!string.IsNullOrEmpty(explosionPrefab)) _output.Write(4, explosionPrefab);
			if(worldSize != 0f) _output.Write(5, worldSize);
			if(duration != 0f) _output.Write(6, duration);
			// Arrays are skipped only when null; empty ones are still written.
			if(colors != null) _output.Write(7, colors);
			if(upgradeOptions != null) _output.Write(8, upgradeOptions);
			if(weaponHardpoints != null) _output.Write(9, weaponHardpoints);
			// A message without key 10 leaves droneChargeSystem null.
			if(droneChargeSystem != null) _output.Write(10, droneChargeSystem, encodeType:true);
		}
	}
}
