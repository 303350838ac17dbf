/*
 * An unlock rule naming another vehicle by id. The vehicle property resolves that id through the
 * player vehicle database in GameConfig and caches the result.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VehicleUnlockRequirementOtherVehicle : RakshaItem {
		[JsonFx.Json.JsonIgnore]
		private VehicleTemplate _vehicle;
		[DefaultValue("")]
		public string vehicle_id = string.Empty;
		
		public VehicleUnlockRequirementOtherVehicle() {
		}
		
		public VehicleUnlockRequirementOtherVehicle(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public VehicleTemplate vehicle {
			get {
				// Looks the vehicle up again when the helper reports the cache out of step with
				// vehicle_id; setting null stores an empty id, which Write omits.
				if (_IsPropertyDirty(_vehicle, vehicle_id)) {
					_vehicle = GetDb<com.torvinex.pangolin.config.GameConfig>().GetPlayerVehicleDatabaseById(vehicle_id);
				}
				return _vehicle;
			}
			set {
				vehicle_id = value == null ? string.Empty : value.id;
				_vehicle = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					vehicle_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(vehicle_id)) _output.Write(1, vehicle_id);
		}
	}
}
