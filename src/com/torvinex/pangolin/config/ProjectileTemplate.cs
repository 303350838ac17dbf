using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class ProjectileTemplate : RakshaItem {
		public string id = string.Empty;
		
		public ProjectileTemplate() {
		}
		
		public ProjectileTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
		}
	}
}
