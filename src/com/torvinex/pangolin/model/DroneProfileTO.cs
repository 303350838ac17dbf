/*
 * Holds a drone's template id and its upgrade items. The upgrades array is read whole from key 2
 * and written whole when it is not null.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class DroneProfileTO : RakshaItem {
		[DefaultValue("")]
		public string Template = string.Empty;
		public UpgradeItem[] Upgrades = new UpgradeItem[] {};
		
		public DroneProfileTO() {
		}
		
		public DroneProfileTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Template = _input.ReadString();
					break;
				case 2:
					// ReadObjects returns an array that is cast to UpgradeItem[]; it replaces the
					// field's initial empty array rather than adding to it.
					Upgrades = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(Template)) _output.Write(1, Template);
			if(Upgrades != null) _output.Write(2, Upgrades);
		}
	}
}
