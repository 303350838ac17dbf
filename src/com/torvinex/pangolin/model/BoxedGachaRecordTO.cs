/*
 * A record with no fields: ReadKey passes every key to Skip and Write emits nothing, so any
 * content that is read is dropped.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class BoxedGachaRecordTO : RakshaItem {
		
		public BoxedGachaRecordTO() {
		}
		
		public BoxedGachaRecordTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
		}
	}
}
