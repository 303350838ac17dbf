/*
 * One pickup level's data: a single optional Resource, stored under key 1 with its type encoded
 * and left out when null.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PickupLevelItem : RakshaItem {
		[DefaultValue(null)]
		public Resource resource = null;
		
		public PickupLevelItem() {
		}
		
		public PickupLevelItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					resource = (Resource)_input.ReadObject(typeof(Resource));
					break;
				default:
					// Unknown keys are skipped, so data with extra fields still loads.
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(resource != null) _output.Write(1, resource, encodeType:true);
		}
	}
}
