/*
 * One stage of a destruction template: a prefab name plus a minimum and a maximum health
 * threshold, each optional on the wire.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DestructionLevelItem : RakshaItem {
		[DefaultValue("")]
		public string prefab = string.Empty;
		[DefaultValue(0f)]
		public float minHealthThreshold = 0f;
		[DefaultValue(0f)]
		public float maxHealthThreshold = 0f;
		
		public DestructionLevelItem() {
		}
		
		public DestructionLevelItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					prefab = _input.ReadString();
					break;
				case 2:
					minHealthThreshold = _input.ReadFloat();
					break;
				case 3:
					maxHealthThreshold = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// An empty prefab and zero thresholds are left out by Write and read back as those
			// same defaults.
			if(!string.IsNullOrEmpty(prefab)) _output.Write(1, prefab);
			if(minHealthThreshold != 0f) _output.Write(2, minHealthThreshold);
			if(maxHealthThreshold != 0f) _output.Write(3, maxHealthThreshold);
		}
	}
}
