/*
 * A livery and specular pair of strings, each stored only when non-empty; a missing key leaves the
 * field as the empty string.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VehicleColors : RakshaItem {
		[DefaultValue("")]
		public string Livery = string.Empty;
		[DefaultValue("")]
		public string Specular = string.Empty;
		
		public VehicleColors() {
		}
		
		public VehicleColors(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Livery = _input.ReadString();
					break;
				case 2:
					Specular = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// No id is written, so an entry with both strings empty writes nothing.
			if(!string.IsNullOrEmpty(Livery)) _output.Write(1, Livery);
			if(!string.IsNullOrEmpty(Specular)) _output.Write(2, Specular);
		}
	}
}
