/*
 * Groups LoadingScreenTemplate items under an id. ReadKey builds the list with ReadObjects, and
 * Write sends it under key 2 whenever it is not null.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LoadingScreenConfig : RakshaItem {
		public string id = string.Empty;
		public LoadingScreenTemplate[] LoadingScreens = new LoadingScreenTemplate[] {};
		
		public LoadingScreenConfig() {
		}
		
		public LoadingScreenConfig(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					LoadingScreens = (LoadingScreenTemplate[])_input.ReadObjects(typeof(LoadingScreenTemplate));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// id is written even when empty; an empty LoadingScreens array is still passed on.
			_output.Write(1, id);
			if(LoadingScreens != null) _output.Write(2, LoadingScreens);
		}
	}
}
