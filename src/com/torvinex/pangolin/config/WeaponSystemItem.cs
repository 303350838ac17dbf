/*
 * Groups a weapon system's hardpoints with two float mount values and an on-hit buff. The buff is
 * kept as onHitBuff_id and resolved through the onHitBuff property. ReadKey and Write map these to
 * keys 1 to 4.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WeaponSystemItem : RakshaItem {
		public WeaponHardpointItem[] weaponHardpoints = new WeaponHardpointItem[] {};
		[DefaultValue(0f)]
		public float MountPosition = 0f;
		[DefaultValue(0f)]
		public float MountDistance = 0f;
		/// <summary>
		/// Cache for onHitBuff, filled from the buff database whenever _IsPropertyDirty flags it
		/// against onHitBuff_id.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private BuffTemplate _onHitBuff;
		[DefaultValue("")]
		public string onHitBuff_id = string.Empty;
		
		public WeaponSystemItem() {
		}
		
		public WeaponSystemItem(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public BuffTemplate onHitBuff {
			get {
				if (_IsPropertyDirty(_onHitBuff, onHitBuff_id)) {
					_onHitBuff = GetDb<com.torvinex.pangolin.config.GameConfig>().GetBuffDatabaseById(onHitBuff_id);
				}
				return _onHitBuff;
			}
			set {
				// Keeps id and cache paired; a null buff leaves an empty id, which Write omits.
				onHitBuff_id = value == null ? string.Empty : value.id;
				_onHitBuff = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					weaponHardpoints = (WeaponHardpointItem[])_input.ReadObjects(typeof(WeaponHardpointItem));
					break;
				case 2:
					MountPosition = _input.ReadFloat();
					break;
				case 3:
					MountDistance = _input.ReadFloat();
					break;
				case 4:
					onHitBuff_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// The hardpoint array is written whenever it is not null, so an empty array is still
			// emitted.
			if(weaponHardpoints != null) _output.Write(1, weaponHardpoints);
			if(MountPosition != 0f) _output.Write(2, MountPosition);
			if(MountDistance != 0f) _output.Write(3, MountDistance);
			if(!string.IsNullOrEmpty(onHitBuff_id)) _output.Write(4, onHitBuff_id);
		}
	}
}
