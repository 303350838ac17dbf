/*
 * A single loading screen: a prefab name under key 1, written only when non-empty.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LoadingScreenTemplate : RakshaItem {
		[DefaultValue("")]
		public string prefab = string.Empty;
		
		public LoadingScreenTemplate() {
		}
		
		public LoadingScreenTemplate(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Any other key is skipped, so prefab stays empty when key 1 is missing.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					prefab = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(prefab)) _output.Write(1, prefab);
		}
	}
}
