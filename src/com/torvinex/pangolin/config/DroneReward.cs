/*
 * A Reward that grants a drone: base fields first, then a nested block under key 5 holding
 * Drone_id, which the Drone property resolves through GameConfig's drone lookup and caches in
 * _Drone until _IsPropertyDirty reports the cache stale.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DroneReward : Reward {
		private bool _rwself;
		[JsonFx.Json.JsonIgnore]
		private DroneTemplate _Drone;
		[DefaultValue("")]
		public string Drone_id = string.Empty;
		
		public DroneReward() {
		}
		
		public DroneReward(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public DroneTemplate Drone {
			get {
				if (_IsPropertyDirty(_Drone, Drone_id)) {
					_Drone = GetDb<com.torvinex.pangolin.config.GameConfig>().GetDroneDatabaseById(Drone_id);
				}
				return _Drone;
			}
			set {
				Drone_id = value == null ? string.Empty : value.id;
				_Drone = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						Drone_id = _input.ReadString();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 5) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(Drone_id)) _output.Write(1, Drone_id);
			} else {
				base.Write(_output);
				// The flag is raised around the nested write so a call back into Write emits only
				// Drone_id, then lowered so the next top-level write starts with the base fields.
				_rwself = true;
				_output.Write(5, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
