/*
 * One step of a weapon progression. It holds only a weapon id at key 1 and resolves it to a
 * WeaponTemplate through a cached GameConfig lookup. The setter stores the object and its id
 * together, with an empty id for null, and Write does not write an empty id.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WeaponLevelItem : RakshaItem {
		[JsonFx.Json.JsonIgnore]
		private WeaponTemplate _weapon;
		[DefaultValue("")]
		public string weapon_id = string.Empty;
		
		public WeaponLevelItem() {
		}
		
		public WeaponLevelItem(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public WeaponTemplate weapon {
			get {
				if (_IsPropertyDirty(_weapon, weapon_id)) {
					_weapon = GetDb<com.torvinex.pangolin.config.GameConfig>().GetWeaponDatabaseById(weapon_id);
				}
				return _weapon;
			}
			set {
				weapon_id = value == null ? string.Empty : value.id;
				_weapon = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					weapon_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(weapon_id)) _output.Write(1, weapon_id);
		}
	}
}
