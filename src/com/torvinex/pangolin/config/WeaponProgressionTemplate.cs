/*
 * A named list of WeaponLevelItem entries. Key 1 holds the id, which is always written; key 2
 * holds the array, which is written whenever it is not null, even when empty.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class WeaponProgressionTemplate : RakshaItem {
		public string id = string.Empty;
		public WeaponLevelItem[] weaponLevels = new WeaponLevelItem[] {};
		
		public WeaponProgressionTemplate() {
		}
		
		public WeaponProgressionTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// The whole array is replaced by the nested items read; nothing is appended.
					weaponLevels = (WeaponLevelItem[])_input.ReadObjects(typeof(WeaponLevelItem));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(weaponLevels != null) _output.Write(2, weaponLevels);
		}
	}
}
